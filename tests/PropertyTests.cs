using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using Xunit;

namespace QUASAREL.Tests
{
    /// <summary>
    /// The designer-facing parts the controls rest on: value-type converters and property order.
    /// </summary>
    public class PropertyTests
    {
        [Fact]
        public void ValueTypes_ReadWriteAndSerialiseTheirTwoParts()
        {
            TypeConverter margin = TypeDescriptor.GetConverter(typeof(LRMargin));
            // Text is two comma-separated parts in invariant format.
            Assert.Equal(new LRMargin(4, -1), margin.ConvertFromInvariantString("4, -1"));
            // The one-value constructor fills both parts.
            Assert.Equal("-1, -1", margin.ConvertToInvariantString(new LRMargin(-1)));
            // The InstanceDescriptor is what a designer turns into a constructor call; invoking it
            // has to give back an equal value.
            InstanceDescriptor descriptor = (InstanceDescriptor)margin.ConvertTo(new LRMargin(2, 3), typeof(InstanceDescriptor));
            Assert.Equal(new LRMargin(2, 3), descriptor.Invoke());

            TypeConverter point = TypeDescriptor.GetConverter(typeof(PointFR));
            Assert.Equal(new PointFR(1.5f, 2f), point.ConvertFromInvariantString("1.5, 2"));
            // Builds the value from its named parts.
            Assert.Equal(new TBMargin(5, 6), TypeDescriptor.GetConverter(typeof(TBMargin)).CreateInstance(new Hashtable { { "Top", 5 }, { "Bottom", 6 } }));
            // The two parts are listed Left before Right.
            Assert.Equal(new[] { "Left", "Right" }, TypeDescriptor.GetConverter(typeof(LRPadding)).GetProperties(new LRPadding(1, 2)).Cast<PropertyDescriptor>().Select(p => p.Name));
            // A single part is not enough and throws.
            Assert.Throws<System.ArgumentException>(() => margin.ConvertFromInvariantString("4"));
        }

        [Fact]
        public void AlphaColorEditor_PaintsBothHalvesInsideTheValueBox()
        {
            using (WaterRipples ripples = new WaterRipples())
            using (Bitmap bitmap = new Bitmap(100, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(ripples)["ValueColor"].GetEditor(typeof(UITypeEditor));
                graphics.Clear(Color.White);
                // The grid's value box seldom starts at x 0: the opaque colour fills its left
                // half and the colour with its alpha the right half.
                editor.PaintValue(new PaintValueEventArgs(null, Color.FromArgb(128, Color.Red), graphics, new Rectangle(60, 0, 20, 20)));
                // x 65 is in the left half of the 60 to 80 box.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(65, 10).ToArgb());
                // Red at alpha 128 over white: 255 * 127 / 255 = 127 for green and blue.
                Assert.Equal(Color.FromArgb(255, 127, 127).ToArgb(), bitmap.GetPixel(76, 10).ToArgb());
                // Outside the box nothing is painted.
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(15, 10).ToArgb());
            }
        }

        [Fact]
        public void PropertyOrderConverter_ListsPropertiesByTheirOrder()
        {
            using (WaterRipples ripples = new WaterRipples())
            {
                // Only the first four names are checked.
                string[] names = TypeDescriptor.GetConverter(ripples).GetProperties(ripples).Cast<PropertyDescriptor>().Select(p => p.Name).Take(4).ToArray();
                Assert.Equal(new[] { "AnimationEnabled", "Style", "BorderThickness", "BorderColor" }, names);
            }
        }
    }
}
