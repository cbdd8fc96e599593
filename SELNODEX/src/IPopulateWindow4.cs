/*
 * Declares a COM interface, bound by name, with one string method.
 */
using System.Runtime.InteropServices;

namespace SELNODEX
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPopulateWindow4
    {
        void PopulateWindow(string item);
    }
}
