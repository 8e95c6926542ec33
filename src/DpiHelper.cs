/*
 * Computes a window's horizontal DPI scale relative to the 96 DPI baseline, from either a Control
 * or a raw handle, by briefly acquiring a Graphics and a device context and releasing both before
 * returning.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QUASAREL
{
    public class DpiHelper
    {
        /// <summary>
        /// 获取当前Dpi缩放比例
        /// </summary>
        public static float GetControlDpi(Control control)
        {
            IntPtr dc = IntPtr.Zero;
            Graphics g = null;
            ControlHelper.GetWindowClientGraphics(control.Handle, out g, out dc);
            // For example 144 DPI gives 1.5 and 96 DPI gives 1.0.
            float dpi = g.DpiX / 96f;
            g.Dispose();
            NativeMethods.ReleaseDC(control.Handle, dc);
            return dpi;
        }

        public static float GetControlDpi(IntPtr hWnd)
        {
            IntPtr dc = IntPtr.Zero;
            Graphics g = null;
            ControlHelper.GetWindowClientGraphics(hWnd, out g, out dc);
            float dpi = g.DpiX / 96f;
            g.Dispose();
            NativeMethods.ReleaseDC(hWnd, dc);
            return dpi;
        }
    }
}
