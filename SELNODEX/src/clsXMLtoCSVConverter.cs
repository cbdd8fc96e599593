/*
 * Declares a dispatch-only COM interface plus a delegate type taking an object array.
 */
using System.Runtime.InteropServices;


namespace SELNODEX
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPopulateWindow_F1
    {
        void PopulateWindow(string item);
    }
    public delegate void MethodCallInvoker(object[] o);
}
