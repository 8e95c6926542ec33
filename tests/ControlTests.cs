using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace QUASAREL.Tests
{
    /// <summary>
    /// The first five controls, each on a shown Form and driven through its own input handlers.
    /// </summary>
    public class ControlTests : FormTest
    {
        [Fact]
        public void AngleLabel_RotationResizesAroundItsCentre()
        {
            AngleLabel label = new AngleLabel() { Text = "AngleLabel" };
            form.Controls.Add(label);
            label.Location = new Point(100, 100);
            Size flat = label.Size;
            // Integer halving can drop a pixel, which is why the centre checks allow ±1.
            Point centre = new Point(label.Left + label.Width / 2, label.Top + label.Height / 2);
            int changed = 0;
            label.AngleChanged += (sender, e) => changed++;

            // A quarter turn swaps width and height: a 100×23 label becomes 23×100.
            label.Angle = 90;

            Assert.Equal(1, changed);
            Assert.Equal(new Size(flat.Height, flat.Width), label.Size);
            Assert.InRange(label.Left + label.Width / 2 - centre.X, -1, 1);
            Assert.InRange(label.Top + label.Height / 2 - centre.Y, -1, 1);
            // The failed set leaves Angle at 90.
            Assert.Throws<ArgumentOutOfRangeException>(() => label.Angle = 361);
            Assert.Equal(90, label.Angle);
        }

        [Fact]
        public void IntAngle_DragTurnsThePointerAndStopsAtTheSeam()
        {
            // The 60×60 dial has its centre at (30, 30). (50, 30) lies 20 px to the right, which
            // is 0 degrees.
            IntAngle dial = new IntAngle() { Size = new Size(60, 60) };
            form.Controls.Add(dial);

            // Angles run clockwise from the x axis: grabbing at 0 degrees and moving below the
            // centre turns the pointer to 90.
            Raise(dial, "OnMouseDown", Mouse(50, 30));
            Raise(dial, "OnMouseMove", Mouse(30, 50));
            Assert.Equal(90, dial.Angle);

            // Back through 0 into the last quadrant pins the value at 0 instead of wrapping.
            Raise(dial, "OnMouseMove", Mouse(50, 29));
            // Moving further into the last quadrant stays pinned at 0.
            Raise(dial, "OnMouseMove", Mouse(50, 25));
            Assert.Equal(0, dial.Angle);
            Raise(dial, "OnMouseUp", Mouse(50, 25));

            // With looping allowed, the point straight above the centre reads 270 from a 0-degree
            // grab.
            dial.AllowLoopChanged = true;
            Raise(dial, "OnMouseDown", Mouse(50, 30));
            Raise(dial, "OnMouseMove", Mouse(30, 10));
            Assert.Equal(270, dial.Angle);
        }

        [Fact]
        public void ButtonPlus_ClickRaisesClickAndTheRippleEnds()
        {
            ButtonPlus button = new ButtonPlus() { Text = "OK", DialogResult = DialogResult.OK };
            form.Controls.Add(button);
            int clicks = 0, paints = 0;
            button.Click += (sender, e) => clicks++;
            button.Invalidated += (sender, e) => paints++;

            Click(button, 10, 10);
            Assert.Equal(1, clicks);
            // The button's DialogResult is passed to the form on click.
            Assert.Equal(DialogResult.OK, form.DialogResult);

            // Released outside the button: no click.
            Raise(button, "OnMouseDown", Mouse(10, 10));
            // (500, 10) is far outside the button, so the release does not count as a click.
            Raise(button, "OnMouseUp", Mouse(500, 10));
            Assert.Equal(1, clicks);

            // The shared timer drives the 250 ms ripple, which then stops itself.
            Pump(600);
            Assert.True(paints > 5, "ripple frames: " + paints);
            int settled = paints;
            // Once the ripple has ended, further pumping brings no more invalidations.
            Pump(200);
            Assert.Equal(settled, paints);
        }

        [Fact]
        public void ButtonPlus_IconComesFromTheImageListOrIsSetDirectly()
        {
            ButtonPlus button = new ButtonPlus();
            ImageList images = new ImageList();
            Bitmap first = new Bitmap(16, 16), direct = new Bitmap(8, 8);
            images.Images.Add("first", first);
            images.Images.Add("second", new Bitmap(16, 16));
            button.ImageList = images;

            button.IcoKey = "first";
            Assert.NotNull(button.Ico);
            // Key and index exclude each other: choosing by index clears the key to "".
            button.IcoIndex = 1;
            Assert.Equal("", button.IcoKey);
            Assert.NotNull(button.Ico);

            button.Ico = direct;
            Assert.Same(direct, button.Ico);
            // A directly set icon resets the index to -1.
            Assert.Equal(-1, button.IcoIndex);
            button.Ico = null;
            Assert.Null(button.Ico);

            // A disposed list is let go, and so is the icon it gave.
            ImageList disposed = new ImageList();
            disposed.Images.Add(new Bitmap(16, 16));
            button.ImageList = disposed;
            button.IcoIndex = 0;
            disposed.Dispose();
            Assert.Null(button.ImageList);
            Assert.Null(button.Ico);
        }

        [Fact]
        public void ToggleButton_ClickToggles()
        {
            ToggleButton toggle = new ToggleButton();
            form.Controls.Add(toggle);
            int changed = 0;
            toggle.CheckedChanged += (sender, e) => changed++;

            Click(toggle, 5, 5);
            Assert.True(toggle.Checked);
            Click(toggle, 5, 5);
            Assert.False(toggle.Checked);
            Assert.Equal(2, changed);

            // With AutoCheck off, a click no longer changes Checked.
            toggle.AutoCheck = false;
            Click(toggle, 5, 5);
            Assert.False(toggle.Checked);
        }

        [Fact]
        public void WaterRipples_AnimatesOnlyWhileEnabled()
        {
            WaterRipples ripples = new WaterRipples() { Value = 50 };
            form.Controls.Add(ripples);
            int frames = 0;
            ripples.Invalidated += (sender, e) => frames++;

            // The first pump lets the initial paint settle, so only animation frames are counted
            // afterwards.
            Pump(100);
            ripples.AnimationEnabled = true;
            frames = 0;
            Pump(500);
            Assert.True(frames >= 2, "wave frames: " + frames);

            ripples.AnimationEnabled = false;
            frames = 0;
            Pump(300);
            Assert.Equal(0, frames);
        }
    }
}
