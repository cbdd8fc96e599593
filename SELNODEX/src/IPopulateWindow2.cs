/*
 * Declares a late-bound COM interface with IPopulateWindow's single string method.
 */
using System.Runtime.InteropServices;

namespace SELNODEX
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPopulateWindow2
    {
        void PopulateWindow(string item);
    }
}
