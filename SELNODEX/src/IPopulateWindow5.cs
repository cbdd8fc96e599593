/*
 * Declares a dispatch-only COM interface matching the other PopulateWindow interfaces' shape.
 */
using System.Runtime.InteropServices;

namespace SELNODEX
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPopulateWindow5
    {
        void PopulateWindow(string item);
    }
}
