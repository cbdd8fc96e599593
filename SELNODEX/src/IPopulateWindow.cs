/*
 * Declares a dispatch-only COM interface with one string-taking method, called by name.
 */
using System.Runtime.InteropServices;

namespace SELNODEX
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPopulateWindow
    {
        void PopulateWindow(string item);
    }
}
