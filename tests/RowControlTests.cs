using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QUASAREL.Tests
{
    /// <summary>
    /// Procedure, CommandButton and BreadcrumbBar: rows of items painted and hit-tested by the
    /// control that owns them.
    /// </summary>
    public class RowControlTests : FormTest
    {
        private static Point Centre(RectangleF rect)
        {
            // The centre of a float rectangle, rounded to the nearest pixel.
            return Point.Round(new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
        }

        [Fact]
        public void Procedure_PaintsReachedStepsAndShowsTips()
        {
            Procedure procedure = new Procedure() { Size = new Size(300, 30) };
            form.Controls.Add(procedure);
            for (int i = 0; i < 3; i++)
            {
                procedure.Items.Add(new ProcedureItem() { Text = "Step " + i, TipText = "Tip " + i });
            }
            procedure.ReachedBackColor = Color.Red;
            procedure.PendingBackColor = Color.Blue;
            // With ActiveIndex 1, steps 0 and 1 are reached and step 2 is pending.
            procedure.ActiveIndex = 1;

            using (Bitmap bitmap = new Bitmap(300, 30))
            {
                procedure.DrawToBitmap(bitmap, new Rectangle(0, 0, 300, 30));
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(120, 3).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(220, 3).ToArgb());
            }

            // Mono's ToolTip keeps the tip it shows in its private tooltip_window.
            Control tip = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(procedure.toolTip);
            Raise(procedure, "OnMouseMove", Mouse(250, 15));
            Assert.True(tip.Visible);
            Assert.Equal("Tip 2", tip.Text);
            // A tip under the pointer would take the mouse from the control and hide itself again.
            Assert.False(tip.Bounds.Contains(procedure.PointToScreen(new Point(250, 15))));
            Raise(procedure, "OnMouseMove", Mouse(150, 15));
            Assert.Equal("Tip 1", tip.Text);
            // An empty tip text shows no tip for that step.
            procedure.Items[0].TipText = "";
            Raise(procedure, "OnMouseMove", Mouse(50, 15));
            Assert.False(tip.Visible);
            Raise(procedure, "OnMouseMove", Mouse(250, 15));
            // Leaving the control hides a tip that is showing.
            Raise(procedure, "OnMouseLeave", EventArgs.Empty);
            Assert.False(tip.Visible);

            // Removing steps lowers ActiveIndex to the last one left.
            procedure.Items.RemoveAt(2);
            procedure.Items.RemoveAt(1);
            Assert.Equal(0, procedure.ActiveIndex);
        }

        [Fact]
        public void CommandButton_ClickSelectsAndTheSizeFollowsTheCommands()
        {
            CommandButton buttons = new CommandButton();
            form.Controls.Add(buttons);
            CommandButtonCommand first = new CommandButtonCommand() { Text = "First" }, second = new CommandButtonCommand() { Text = "Second" };
            buttons.Commands.Add(first);
            int oneWide = buttons.Width;
            buttons.Commands.Add(second);
            // The width follows the right edge of the last command, plus one.
            Assert.Equal(second.Rect.Right + 1, buttons.Width);
            Assert.True(buttons.Width > oneWide);
            buttons.SelectedCommand = first;

            bool cancel = true;
            // The handler reads cancel when it runs, so changing it later changes later clicks.
            buttons.Selecting += (sender, e) => e.Cancel = cancel;
            Click(buttons, Centre(second.Rect).X, Centre(second.Rect).Y);
            Assert.Same(first, buttons.SelectedCommand);
            cancel = false;
            Click(buttons, Centre(second.Rect).X, Centre(second.Rect).Y);
            Assert.Same(second, buttons.SelectedCommand);

            // A command change re-measures without growing the control each time.
            int width = buttons.Width, height = buttons.Height;
            second.Enabled = false;
            second.Text = "Second";
            first.Text = "First";
            Assert.Equal(new Size(width, height), buttons.Size);
            // Hiding the selected command drops it once the list changes.
            second.Visible = false;
            // A hidden command takes no width.
            Assert.Equal(oneWide, buttons.Width);
            buttons.Commands.Remove(first);
            // The selected command was hidden, so removing another one still drops the selection.
            Assert.Null(buttons.SelectedCommand);
            // A negative index inserts first.
            CommandButtonCommand third = new CommandButtonCommand() { Text = "Third" };
            // Insert with -1 puts the command at the front.
            buttons.Commands.Insert(-1, third);
            Assert.Same(third, buttons.Commands[0]);
        }

        [Fact]
        public void BreadcrumbBar_ClickSelectsBetweenTheEvents()
        {
            BreadcrumbBar bar = new BreadcrumbBar() { Size = new Size(300, 28) };
            form.Controls.Add(bar);
            BreadcrumbBarItem home = new BreadcrumbBarItem() { Text = "Home" }, docs = new BreadcrumbBarItem() { Text = "Docs", BackEnterColor = Color.Red };
            bar.Items.Add(home);
            bar.Items.Add(docs);
            string order = "";
            // ItemOperating sees no selection yet; ItemOperated sees the item already selected.
            bar.ItemOperating += (sender, e) => order += "operating " + (bar.SelectedItem == null) + ";";
            bar.ItemOperated += (sender, e) => order += "operated " + (bar.SelectedItem == e.Item) + ";";

            Click(bar, Centre(docs.BackRectF).X, Centre(docs.BackRectF).Y);
            Assert.Same(docs, bar.SelectedItem);
            Assert.Equal("operating True;operated True;", order);

            // Hover colours follow the mouse, the item's own before the bar's.
            Raise(bar, "OnMouseMove", Mouse(Centre(home.BackRectF).X, 5));
            // Clears the selection so the selected colour cannot hide the hover colour.
            bar.SelectedItem = null;
            Raise(bar, "OnMouseMove", Mouse(Centre(docs.BackRectF).X, 5));
            using (Bitmap bitmap = new Bitmap(300, 28))
            {
                bar.DrawToBitmap(bitmap, new Rectangle(0, 0, 300, 28));
                // Docs uses its own BackEnterColor, and home is back to normal since the mouse
                // left it.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel((int)docs.BackRectF.X + 2, 3).ToArgb());
                Assert.Equal(bar.BackNormalColor.ToArgb(), bitmap.GetPixel((int)home.BackRectF.X + 2, 3).ToArgb());
            }

            // Added after the first handler; this one sets Cancel, so the click does not select.
            bar.ItemOperating += (sender, e) => e.Cancel = true;
            Click(bar, Centre(home.BackRectF).X, Centre(home.BackRectF).Y);
            Assert.Null(bar.SelectedItem);
        }
    }
}
