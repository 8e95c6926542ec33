using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUASAREL.Design;
using Xunit;

namespace QUASAREL.Tests
{
    /// <summary>
    /// A MultidropSlide over 0-100 with lumps at 10, 30 and 70 (locked), and an AnomalyButton.
    /// </summary>
    public class MultidropSlideTests : FormTest
    {
        private readonly MultidropSlide slide = new MultidropSlide() { Size = new Size(300, 90) };
        private readonly MultidropSlideLump low = new MultidropSlideLump() { Title = "Low", SelfValue = 10 };
        private readonly MultidropSlideLump middle = new MultidropSlideLump() { Title = "Middle", SelfValue = 30 };
        private readonly MultidropSlideLump locked = new MultidropSlideLump() { Title = "Locked", SelfValue = 70, LumpLocked = true };

        public MultidropSlideTests()
        {
            form.Controls.Add(slide);
            // The lumps are added out of order; the collection keeps them ascending by value.
            slide.Items.Add(locked);
            slide.Items.Add(middle);
            slide.Items.Add(low);
        }

        /// <summary>
        /// Drags a lump to the point that stands for the value.
        /// </summary>
        private void Drag(MultidropSlideLump lump, double value)
        {
            // Presses on the lump's centre, rounded to whole pixels.
            Point from = Point.Round(new PointF(lump.LumpRect.X + lump.LumpRect.Width / 2, lump.LumpRect.Y + lump.LumpRect.Height / 2));
            Raise(slide, "OnMouseDown", Mouse(from.X, from.Y));
            // The track runs from 7 to 293 in a 300 wide control at 96 DPI.
            int x = (int)System.Math.Round(7 + value / 100 * (300 - 14));
            // For 50, x is 7 + 0.5 * 286 = 150.
            Raise(slide, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, from.Y, 0));
            Raise(slide, "OnMouseUp", Mouse(x, from.Y));
        }

        [Fact]
        public void DraggingALump_PushesUnlockedNeighboursUpToALockedOne()
        {
            Assert.Equal(new[] { low, middle, locked }, slide.Items.Cast<MultidropSlideLump>());
            int changes = 0;
            slide.ValueChanged += (sender, e) => changes++;

            Drag(low, 50);
            // Compared to whole units, because the drag goes through rounded pixels.
            Assert.Equal(50, low.SelfValue, 0);
            // Middle, at 30, was pushed up to 50 along with low.
            Assert.Equal(low.SelfValue, middle.SelfValue);
            Assert.Equal(2, changes);

            // The top one of two lumps at the same value is grabbed.
            Drag(middle, 90);
            // Middle stops at the locked lump's 70, and low stays where it was.
            Assert.Equal(70, middle.SelfValue);
            Assert.Equal(50, low.SelfValue, 0);

            Drag(locked, 20);
            // A locked lump does not move when dragged.
            Assert.Equal(70, locked.SelfValue);

            slide.MaxValue = 60;
            // Lowering MaxValue pulls the lumps above it, locked ones too, down to 60.
            Assert.Equal(new[] { 50d, 60d, 60d }, slide.Items.Cast<MultidropSlideLump>().Select(l => l.SelfValue));
        }

        [Fact]
        public void ValueFormat_GivesTheValueTipText()
        {
            int width = middle.TipValueRect.Width;
            // The handler wraps the default text, so the tip text grows by the title and the
            // suffix.
            slide.ValueFormat += (sender, e) => e.ValueFormat = e.Lump.Title + ": " + e.ValueFormat + " percent";
            // A one pixel resize lays the lumps out again, so the tip is measured with the new
            // text.
            slide.Width = 301;
            Assert.True(middle.TipValueRect.Width > width + 40);
        }

        [Fact]
        public void LumpCollectionEditor_ReplacesTheLumpsWithItsEditedCopies()
        {
            // The dialog is accepted with its OK button, which commits the edited copies.
            EditorService service = new EditorService(slide, "Items", dialog: dialog =>
            {
                // The dialog is shown so its buttons are live before the click.
                dialog.Show();
                // The OK button is found by its DialogResult, or else by its text.
                dialog.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK || b.Text == "OK").PerformClick();
                return DialogResult.OK;
            });
            service.Edit();
            Assert.Equal(3, slide.Items.Count);
            // The lumps now held are copies, so the original low lump is gone.
            Assert.DoesNotContain(low, slide.Items.Cast<MultidropSlideLump>());
            // The copies keep the titles and their order.
            Assert.Equal(new[] { "Low", "Middle", "Locked" }, slide.Items.Cast<MultidropSlideLump>().Select(l => l.Title));
        }

        [Fact]
        public void AnomalyButton_ClicksOnlyInsideItsOutline()
        {
            AnomalyButton button = new AnomalyButton() { Size = new Size(100, 60) };
            form.Controls.Add(button);
            int clicks = 0;
            button.Click += (sender, e) => clicks++;

            Click(button, 50, 30);
            // Three in from the corner is outside the outline, so this press adds no click.
            Click(button, 3, 3);
            Assert.Equal(1, clicks);
            Assert.False(button.Region.IsVisible(3, 3));

            // At scale 1.5, 100 becomes 150 and 30.25 becomes 45.375; converting back divides by
            // 1.5 and gives the same string.
            PointF[] scaled = AnomalyButton.UnScaleStrConvertToScaleArr("0,30;50,0;100,30.25", 1.5f);
            Assert.Equal(new PointF(150, 45.375f), scaled[2]);
            Assert.Equal("0,30;50,0;100,30.25", AnomalyButton.ScaleArrConvertToUnScaleStr(scaled, 1.5f));
        }

        [Fact]
        public void AnomalyButtonEditors_SetTheirPropertiesFromTheirDropDowns()
        {
            AnomalyButton button = new AnomalyButton() { Size = new Size(200, 60) };
            form.Controls.Add(button);

            // The ShapeItems drop-down is an AnomalyButtonMoveEditorForm; its right anchor moves
            // the shape against the right edge of the 200 wide button.
            new EditorService(button, "ShapeItems", c => ((AnomalyButtonMoveEditorForm)c).Anchor_Right_Btn.PerformClick()).Edit();
            using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.AddClosedCurve(AnomalyButton.UnScaleStrConvertToScaleArr(button.ShapeItems, 1));
                // The outline is rebuilt at scale 1 and its right edge checked to one decimal.
                Assert.Equal(200, path.GetBounds().Right, 1);
            }

            new EditorService(button, "FocusGradualLocation", c => ((AnomalyButtonMoveEditorForm)c).Anchor_LeftTop_Btn.PerformClick()).Edit();
            Assert.Equal(new PointFR(20, 20), button.FocusGradualLocation);

            // The radius drop-down's first child is a TrackBar, whose value the editor returns.
            new EditorService(button, "FocusGradualRadius", c => ((TrackBar)c.Controls[0]).Value = 35).Edit();
            Assert.Equal(35, button.FocusGradualRadius);
        }
    }
}
