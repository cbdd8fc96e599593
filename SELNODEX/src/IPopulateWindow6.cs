/*
 * Declares a late-bound COM interface with one method taking a string.
 */
using System.Runtime.InteropServices;

namespace SELNODEX
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPopulateWindow6
    {
        void PopulateWindow(string item);
    }
}
