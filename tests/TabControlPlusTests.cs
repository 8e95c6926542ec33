using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace QUASAREL.Tests
{
    /// <summary>
    /// A 300x200 TabControlPlus with six 100-wide pages on a top bar: tabs start at x 2 and are
    /// 100 apart plus a 2 pixel gap, 30 high from y 2; each close button sits at the tab's right.
    /// </summary>
    public class TabControlPlusTests : FormTest
    {
        private readonly TabControlPlus tabs = new TabControlPlus() { Size = new Size(300, 200) };

        public TabControlPlusTests()
        {
            form.Controls.Add(tabs);
            for (int i = 0; i < 6; i++)
            {
                tabs.TabPages.Add(new TabPagePlus() { Text = "Page " + i });
            }
        }

        private static Point Centre(RectangleF rect)
        {
            // Clicking the centre keeps the point inside the rectangle after it is rounded to
            // whole pixels.
            return Point.Round(new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
        }

        private Point TabAt(int index)
        {
            // The point is 20 pixels into the tab and at y 15, midway down the 30-high row that
            // starts at 2.
            return new Point((int)tabs.TabPages[index].P_Rect.X + 20, 15);
        }

        [Fact]
        public void TabClick_ShowsItsPage()
        {
            TabPagePlus clicked = null;
            tabs.TabItemContentClickedAfter += (sender, e) => clicked = e.TabPage;

            // A mouse-down by itself is enough to select a tab.
            Raise(tabs, "OnMouseDown", Mouse(TabAt(1).X, TabAt(1).Y));
            Assert.Same(tabs.TabPages[1], clicked);
            Assert.Equal(1, tabs.SelectedIndex);
            Assert.True(tabs.TabPages[1].Visible);
            Assert.False(tabs.TabPages[0].Visible);
            Assert.Equal(tabs.ContentDisplayRectangle, tabs.TabPages[1].Bounds);

            // Cancelling the before event leaves the selection where it was.
            tabs.TabItemContentClickedBefore += (sender, e) => e.Cancel = true;
            Raise(tabs, "OnMouseDown", Mouse(TabAt(0).X, TabAt(0).Y));
            Assert.Equal(1, tabs.SelectedIndex);
        }

        [Fact]
        public void CloseButton_RemovesThePageUnlessCancelled()
        {
            TabPagePlus first = tabs.TabPages[0];
            bool cancel = true;
            tabs.TabItemCloseClickedBefore += (sender, e) => e.Cancel = cancel;
            Point close = Centre(first.CloseButton_C_Rect);

            // The handler cancels this close, so all six pages remain.
            Click(tabs, close.X, close.Y);
            Assert.Equal(6, tabs.TabCount);

            cancel = false;
            Click(tabs, close.X, close.Y);
            Assert.Equal(5, tabs.TabCount);
            // A closed page is detached from the control.
            Assert.Null(first.Parent);
            // The page in the closed one's place is shown.
            Assert.Equal("Page 1", tabs.SelectedTab.Text);
            Assert.True(tabs.SelectedTab.Visible);
        }

        [Fact]
        public void NavigationButtons_ScrollTheStrip()
        {
            Point next = Centre(tabs.NavigationNextButton.C_Rect);
            Point prev = Centre(tabs.NavigationPrevButton.C_Rect);
            // Six tabs of 100 plus their gaps do not fit in 300, so the strip has navigation
            // buttons.
            Assert.True(tabs.JudgePointNavigationButton(next));
            float start = tabs.TabPages[0].P_Rect.X;

            Click(tabs, next.X, next.Y);
            // One tab further: the second tab now starts where the first did.
            Assert.Equal(start, tabs.TabPages[1].P_Rect.X);

            // More clicks than there are tabs: scrolling stops once the last tab clears the next
            // button.
            for (int i = 0; i < 10; i++) { Click(tabs, next.X, next.Y); }
            Assert.True(tabs.TabPages[5].P_Rect.Right <= next.X);

            // Going back far enough returns the first tab to its starting place.
            for (int i = 0; i < 10; i++) { Click(tabs, prev.X, prev.Y); }
            Assert.Equal(start, tabs.TabPages[0].P_Rect.X);
        }

        [Fact]
        public void DraggingATabOntoAnother_SwapsThem()
        {
            TabPagePlus first = tabs.TabPages[0], second = tabs.TabPages[1];
            int swapped = 0;
            first.TabItemInterchanged += (sender, e) => swapped++;

            Raise(tabs, "OnMouseDown", Mouse(TabAt(0).X, TabAt(0).Y));
            // A press on one tab and a release on another swap the two, with no moves in between.
            Raise(tabs, "OnMouseUp", Mouse(TabAt(1).X, TabAt(1).Y));
            Assert.Same(second, tabs.TabPages[0]);
            Assert.Same(first, tabs.TabPages[1]);
            Assert.Equal(1, swapped);

            first.TabItemInterchanging += (sender, e) => e.Cancel = true;
            // The first page now sits at index 1, so this drags it again, and its handler cancels
            // the swap.
            Raise(tabs, "OnMouseDown", Mouse(TabAt(1).X, TabAt(1).Y));
            Raise(tabs, "OnMouseUp", Mouse(TabAt(0).X, TabAt(0).Y));
            Assert.Same(first, tabs.TabPages[1]);
        }

        [Fact]
        public void TabBar_WorksOnEachSide()
        {
            foreach (TabControlPlusTabBarAlignments side in new[] { TabControlPlusTabBarAlignments.Bottom, TabControlPlusTabBarAlignments.Left, TabControlPlusTabBarAlignments.Right, TabControlPlusTabBarAlignments.Top })
            {
                tabs.TabBarAlignment = side;
                foreach (bool vertical in new[] { false, true })
                {
                    tabs.TabItemVerticalLayout = vertical;
                    RectangleF tab = tabs.TabPages[1].P_Rect;
                    Rectangle content = tabs.ContentDisplayRectangle;
                    // The tab lies beside the content on the bar's side.
                    Assert.True(side == TabControlPlusTabBarAlignments.Top ? tab.Bottom <= content.Top
                        : side == TabControlPlusTabBarAlignments.Bottom ? tab.Top >= content.Bottom
                        : side == TabControlPlusTabBarAlignments.Left ? tab.Right <= content.Left
                        : tab.Left >= content.Right, side + " " + vertical);
                    // Ten pixels inside the tab's corner is a point on the tab whichever side the
                    // bar is on.
                    Raise(tabs, "OnMouseDown", Mouse((int)tab.X + 10, (int)tab.Y + 10));
                    Assert.Equal(1, tabs.SelectedIndex);
                    // Going back to page 0 makes the next click a real change of selection.
                    tabs.SelectedIndex = 0;
                }
            }
        }

        [Fact]
        public void SideBar_KeepsTabsOffTheButtonRow()
        {
            // A left bar without vertical layout stacks the tabs; the global buttons take the
            // bottom row even when the navigation buttons are hidden.
            tabs.TabBarAlignment = TabControlPlusTabBarAlignments.Left;
            tabs.NavigationVisible = false;
            tabs.GlobalCustomButttons.Add(new TabControlPlusGlobalCustomButtton());
            RectangleF button = tabs.GlobalCustomButttons[0].M_Rect;
            // The point is on the button row, which no tab reaches.
            Assert.False(tabs.JudgePointInItem(new Point(20, (int)button.Y + 2)));
        }
    }
}
