using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace QUASAREL.Tests
{
    /// <summary>
    /// TrackBarPlus, Meter and ImageSlide, each painted and driven through its own code.
    /// </summary>
    public class GaugeTests : FormTest
    {
        [Fact]
        public void TrackBarPlus_DragSetsTheValueAndKeepsItsThickness()
        {
            TrackBarPlus bar = new TrackBarPlus() { Size = new Size(216, 80) };
            form.Controls.Add(bar);
            // The 80 height asked for is dropped; the bar keeps its 30 thickness.
            Assert.Equal(new Size(216, 30), bar.Size);
            int changes = 0;
            bar.ValueChanged += (sender, e) => changes++;

            // The thumb's centre runs from 8 to 208 over 0 to 100.
            Raise(bar, "OnMouseDown", Mouse(58, 15));
            // The press at 58 gave (58 - 8) / 200 * 100 = 25; this move at 108 gives 50.
            Raise(bar, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 108, 15, 0));
            // Past the end of the track, the value is held at 100.
            Raise(bar, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 400, 15, 0));
            Raise(bar, "OnMouseUp", Mouse(400, 15));
            Assert.Equal(100, bar.Value);
            // There were three changes: 25, 50 and 100. The release at the held maximum adds none.
            Assert.Equal(3, changes);

            bar.Orientation = TrackBarPlusOrientations.VerticalLeft;
            // Changing the orientation swaps width and height.
            Assert.Equal(new Size(30, 216), bar.Size);
            // Vertically the value rises upward: (208 - 158) / 200 * 100 = 25.
            Raise(bar, "OnMouseDown", Mouse(15, 158));
            Raise(bar, "OnMouseUp", Mouse(15, 158));
            Assert.Equal(25, bar.Value);
        }

        [Fact]
        public void TrackBarPlus_PaintsTheFilledTrackWithItsGradualColours()
        {
            TrackBarPlus bar = new TrackBarPlus() { Size = new Size(216, 30), Value = 100, Style = TrackBarPlusStyles.Square };
            form.Controls.Add(bar);
            bar.GradualColors.Add(new TrackBarPlusGradualColor() { Position = 0, Color = Color.Red });
            bar.GradualColors.Add(new TrackBarPlusGradualColor() { Position = 1, Color = Color.Blue });
            using (Bitmap bitmap = new Bitmap(216, 30))
            {
                bar.DrawToBitmap(bitmap, new Rectangle(0, 0, 216, 30));
                // With Value 100 the fill spans the track: x 12 is near the red end, x 190 near
                // the blue end.
                Color left = bitmap.GetPixel(12, 15), right = bitmap.GetPixel(190, 15);
                Assert.True(left.R > 200 && left.B < 60, "left " + left);
                Assert.True(right.B > 200 && right.R < 60, "right " + right);
            }
        }

        [Fact]
        public void Meter_FollowsItsValueAlongTheColouredArc()
        {
            Meter meter = new Meter() { Size = new Size(120, 120) };
            form.Controls.Add(meter);
            meter.GradualColors.Add(new MeterGradualColor() { Position = 0, Color = Color.FromArgb(0, 200, 0) });
            meter.GradualColors.Add(new MeterGradualColor() { Position = 1, Color = Color.FromArgb(200, 0, 0) });

            meter.Value = 50;
            // 50 gives 270 degrees and 100 gives 405, so 2.7 degrees per unit from 135 at 0.
            Assert.Equal(270f, meter.NeedleAngle);
            meter.Value = 150;
            // Values above 100 are held at 100.
            Assert.Equal(100, meter.Value);
            Assert.Equal(405f, meter.NeedleAngle);
            // Halfway between (0, 200, 0) and (200, 0, 0) is (100, 100, 0).
            Assert.Equal(Color.FromArgb(100, 100, 0), meter.GetArcColor(0.5f));
        }

        [Fact]
        public void ImageSlide_MarkersSwitchTheImage()
        {
            ImageSlide slide = new ImageSlide() { Size = new Size(240, 160) };
            form.Controls.Add(slide);
            Color[] colours = { Color.Red, Color.Green, Color.Blue };
            Image[] images = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                images[i] = new Bitmap(10, 10);
                using (Graphics g = Graphics.FromImage(images[i])) g.Clear(colours[i]);
            }
            slide.Images = images;
            Assert.Equal(0, slide.Index);

            Rectangle marker = slide.GetLegendRectangle(2);
            Click(slide, marker.X + marker.Width / 2, marker.Y + marker.Height / 2);
            Assert.Equal(2, slide.Index);
            using (Bitmap bitmap = new Bitmap(240, 160))
            {
                slide.DrawToBitmap(bitmap, new Rectangle(0, 0, 240, 160));
                // A point inside the image area shows the third image's blue.
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(60, 40).ToArgb());
            }
        }
    }
}
