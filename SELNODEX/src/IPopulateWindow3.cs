/*
 * Declares another IDispatch-only COM interface with one PopulateWindow(string) member.
 */
using System.Runtime.InteropServices;

namespace SELNODEX
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPopulateWindow3
    {
        void PopulateWindow(string item);
    }
}
