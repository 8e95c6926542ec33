using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QUASAREL.Tests
{
    /// <summary>
    /// A shown Form for the real controls, and the input the window procedure would hand them.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        protected readonly Form form = new Form() { ClientSize = new Size(400, 300) };

        protected FormTest()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Calls one of the control's protected input handlers, as the window procedure would.
        /// </summary>
        protected static void Raise(Control control, string handler, EventArgs e)
        {
            MethodInfo method = control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            method.Invoke(control, new object[] { e });
        }

        protected static MouseEventArgs Mouse(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        /// <summary>
        /// A left press and release at one point.
        /// </summary>
        protected static void Click(Control control, int x, int y)
        {
            Raise(control, "OnMouseDown", Mouse(x, y));
            Raise(control, "OnMouseUp", Mouse(x, y));
        }

        /// <summary>
        /// Pumps the message loop for the given time, so the shared animation timer ticks.
        /// </summary>
        protected static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }
    }
}
