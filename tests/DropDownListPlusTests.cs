using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace QUASAREL.Tests
{
    /// <summary>
    /// A DropDownListPlus bound to ten items, the second disabled; its list is driven through the
    /// list's own input handlers.
    /// </summary>
    public class DropDownListPlusTests : FormTest
    {
        private readonly DropDownListPlus list = new DropDownListPlus() { Size = new Size(200, 30) };
        private readonly DropDownListPlusItemCollection items = new DropDownListPlusItemCollection();

        public DropDownListPlusTests()
        {
            form.Controls.Add(list);
            for (int i = 0; i < 10; i++)
            {
                // Item 1 is the only disabled entry, which the tests rely on when they click it.
                items.Add(new DropDownListPlusItem() { Text = "Item " + i, Enabled = i != 1 });
            }
            list.BindItemsSource(items);
        }

        private static Point Centre(Rectangle rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        private void ClickEntry(int index)
        {
            // Clicks the centre of the entry's rectangle so the hit lands inside that row whatever
            // its height.
            Point point = Centre(list.popupList.GetItemRectangle(index));
            Click(list.popupList, point.X, point.Y);
        }

        [Fact]
        public void SingleSelect_PicksAnEntryAndCloses()
        {
            int changed = 0;
            list.SelectedItemsChanged += (sender, e) => changed++;
            Point button = Centre(list.dropDownButtonRect);

            Click(list, button.X, button.Y);
            Assert.True(list.DroppedDown);
            // A disabled entry takes no selection and leaves the list open.
            ClickEntry(1);
            Assert.Empty(list.SelectedItems);
            Assert.True(list.DroppedDown);

            ClickEntry(2);
            Assert.Equal(new[] { items[2] }, list.SelectedItems);
            Assert.False(list.DroppedDown);
            // Only the click on item 2 counted: the click on the disabled entry raised no change.
            Assert.Equal(1, changed);

            // Only the button opens the list, unless DropDownFullArea is set.
            Click(list, 10, 15);
            Assert.False(list.DroppedDown);
            list.DropDownButton.DropDownFullArea = true;
            Click(list, 10, 15);
            Assert.True(list.DroppedDown);
        }

        [Fact]
        public void MultiSelect_TogglesEntriesAndTheClearMarksRemoveThem()
        {
            list.MultiSelect = true;
            list.ClearButton.Visible = true;
            list.ContentItemsStyle.ItemClearVisible = true;
            list.ShowDropDown();

            ClickEntry(0);
            ClickEntry(3);
            ClickEntry(4);
            ClickEntry(3);
            Assert.True(list.DroppedDown);
            // Item 3 was clicked twice, so it was toggled off again; 0 and 4 stay, in the order
            // they were picked.
            Assert.Equal(new[] { items[0], items[4] }, list.SelectedItems);

            // The first clear mark belongs to the first selected item, items[0].
            Point mark = Centre(list.selectedItemClearRects[0]);
            Click(list, mark.X, mark.Y);
            Assert.Equal(new[] { items[4] }, list.SelectedItems);

            Point clear = Centre(list.clearButtonRect);
            Click(list, clear.X, clear.Y);
            Assert.Empty(list.SelectedItems);
        }

        [Fact]
        public void LongList_ScrollsByWheelAndSlide()
        {
            list.ListItemsStyle.MaxHeight = 100;
            list.ShowDropDown();
            DropDownListPlusPopupList popup = list.popupList;

            // A delta of -120 is one wheel notch down, which scrolls by one 30 high item.
            Raise(popup, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 50, -120));
            Assert.Equal(30, popup.scrollY);
            // Items are laid out from the top of the view, less the scroll offset.
            Assert.Equal(popup.viewRect.Y - 30, popup.GetItemRectangle(0).Y);

            Point slide = Centre(popup.scrollSlideRect);
            Raise(popup, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, slide.X, slide.Y, 0));
            // The drag runs well past the end, so scrolling stops where the last of the ten 30
            // high items meets the view's bottom.
            Raise(popup, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, slide.X, slide.Y + 500, 0));
            Raise(popup, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, slide.X, slide.Y + 500, 0));
            Assert.Equal(10 * 30 - popup.viewRect.Height, popup.scrollY);
            Assert.Equal(popup.viewRect.Bottom, popup.GetItemRectangle(9).Bottom);

            // MaxHeight 0 gives back the automatic height, room for all ten here.
            list.ListItemsStyle.MaxHeight = 0;
            // Recomputes the popup's rectangles so the new MaxHeight is used before the height is
            // measured.
            popup.InitializeRectangle();
            Assert.Equal(10 * 30, popup.viewRect.Height);
        }

        [Fact]
        public void EmptyList_ShowsItsTip()
        {
            list.BindItemsSource(new DropDownListPlusItemCollection());
            list.ListItemsStyle.NullItemsTipBackColor = Color.Red;
            list.ShowDropDown();

            using (Bitmap bitmap = new Bitmap(list.popupList.Width, list.popupList.Height))
            {
                list.popupList.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                Rectangle view = list.popupList.viewRect;
                // A point 12 in from the left at mid height lies on the tip's background.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(view.X + 12, view.Y + view.Height / 2).ToArgb());
                // An empty list still gets a view one item high.
                Assert.Equal(30, view.Height);
            }
        }

        [Fact]
        public void BoundCollection_IsChangedOnlyByRebinding()
        {
            Assert.Same(items[3], items.Find(3));
            // Add throws while the collection is bound; once another collection is bound, it takes
            // items again, giving 10 + 1 = 11.
            Assert.Throws<Exception>(() => items.Add(new DropDownListPlusItem()));

            list.BindItemsSource(new DropDownListPlusItemCollection());
            items.Add(new DropDownListPlusItem());
            Assert.Equal(11, items.Count);
        }
    }
}
