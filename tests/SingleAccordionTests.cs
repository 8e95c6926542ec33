using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QUASAREL.Tests
{
    /// <summary>
    /// A 200x200 SingleAccordion: a label (rows 1-31), category A with three children (31-71),
    /// category B with two (71-111), then five loose content rows of 30 from 111.
    /// </summary>
    public class SingleAccordionTests : FormTest
    {
        /// <summary>
        /// The header and row heights in the class summary all assume this 200x200 size.
        /// </summary>
        private readonly SingleAccordion accordion = new SingleAccordion() { Size = new Size(200, 200) };
        private readonly SingleAccordionCategoryNode categoryA = new SingleAccordionCategoryNode() { Text = "A" };
        private readonly SingleAccordionCategoryNode categoryB = new SingleAccordionCategoryNode() { Text = "B" };
        private readonly SingleAccordionContentNode item1 = new SingleAccordionContentNode() { Text = "Item 1" };

        public SingleAccordionTests()
        {
            form.Controls.Add(accordion);
            accordion.Nodes.Add(new SingleAccordionLabelNode() { Text = "Label" });
            // Each category gets children before it joins the control, so the layout sees them as
            // soon as it is added.
            for (int i = 0; i < 3; i++) { categoryA.Childrens.Add(new SingleAccordionContentNode() { Text = "A" + i }); }
            for (int i = 0; i < 2; i++) { categoryB.Childrens.Add(new SingleAccordionContentNode() { Text = "B" + i }); }
            accordion.Nodes.Add(categoryA);
            accordion.Nodes.Add(categoryB);
            accordion.Nodes.Add(item1);
            for (int i = 2; i <= 5; i++) { accordion.Nodes.Add(new SingleAccordionContentNode() { Text = "Item " + i }); }
        }

        [Fact]
        public void CategoryClick_FoldsAndUnfoldsWithAnimation()
        {
            SingleAccordionNode clicked = null;
            accordion.NodeClick += (sender, e) => clicked = e.Node;

            // A y of 50 falls in category A's header, which spans 31 to 71 while everything is
            // collapsed.
            Click(accordion, 50, 50);
            Assert.Same(categoryA, clicked);
            Assert.Equal(SingleAccordionNodeECAnimationStatuss.Expanding, categoryA.ECAnimationStatus);
            Assert.True(categoryA.Expand);
            Pump(100);
            // Part way through the animation the container is open but not yet at its full 90.
            Assert.InRange(categoryA.ContainerRect.Height, 1, 89);
            Pump(400);
            Assert.Equal(SingleAccordionNodeECAnimationStatuss.Expanded, categoryA.ECAnimationStatus);
            // The full height is three children of 30 rows each.
            Assert.Equal(90, categoryA.ContainerRect.Height);
            // Category B is pushed down by exactly the open container's height.
            Assert.Equal(71 + 90, categoryB.Rect.Y);

            Click(accordion, 50, 50);
            Assert.False(categoryA.Expand);
            Pump(500);
            Assert.Equal(SingleAccordionNodeECAnimationStatuss.Collapseed, categoryA.ECAnimationStatus);
            Assert.Equal(71, categoryB.Rect.Y);
        }

        [Fact]
        public void ContentClick_SelectsTheRow()
        {
            int changed = 0;
            accordion.SelectedNodeChanged += (sender, e) => changed++;

            Click(accordion, 50, 120);
            Assert.Same(item1, accordion.SelectedNode);

            // The expansion applies at once here, so the click that follows can hit a child
            // without pumping.
            accordion.ExpandCollapse(categoryA, true, false);
            // Once open, the children start at 71, so child 0 spans 71-101 and a y of 116 lands in
            // child 1.
            Click(accordion, 50, 71 + 45);
            Assert.Same(categoryA.Childrens[1], accordion.SelectedNode);
            Assert.Equal(2, changed);

            // A selected row that leaves the control is no longer selected.
            categoryA.Childrens.Remove(categoryA.Childrens[1]);
            Assert.Null(accordion.SelectedNode);
            // Removing the selected row counts as a third selection change.
            Assert.Equal(3, changed);
        }

        [Fact]
        public void Hover_SlidesTheRowInAndOut()
        {
            // A y of 120 is inside item 1, which spans 111 to 141.
            Raise(accordion, "OnMouseMove", Mouse(50, 120));
            Assert.Equal(SingleAccordionNodeMouseAnimationStatuss.MouseEntering, item1.MouseAnimationStatus);
            Pump(300);
            Assert.Equal(SingleAccordionNodeMouseAnimationStatuss.MouseEnter, item1.MouseAnimationStatus);

            // A y of 10 is on the label, so item 1 starts to leave.
            Raise(accordion, "OnMouseMove", Mouse(50, 10));
            Assert.Equal(SingleAccordionNodeMouseAnimationStatuss.MouseLeaveing, item1.MouseAnimationStatus);
            Pump(300);
            Assert.Equal(SingleAccordionNodeMouseAnimationStatuss.MouseLeave, item1.MouseAnimationStatus);
        }

        [Fact]
        public void WheelAndSlider_ScrollWithinTheContent()
        {
            // Half the smaller row height per notch; the content is 260 high in a 198 display.
            Raise(accordion, "OnMouseWheel", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 50, 50, -120));
            // The smaller row height is 30, so one notch moves the content by 15.
            Assert.Equal(-15, accordion.GetScrollY());
            // Ten more notches would pass the end, so the offset stops at the limit.
            for (int i = 0; i < 10; i++)
            {
                Raise(accordion, "OnMouseWheel", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 50, 50, -120));
            }
            // The content is 30 + 40 + 40 + 5 * 30 = 260 high, so the offset can go no lower than
            // -62.
            Assert.Equal(198 - 260, accordion.GetScrollY());

            // Scrolling back one notch moves the slider off the bottom before it is dragged.
            Raise(accordion, "OnMouseWheel", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 50, 50, 120));
            Rectangle slide = accordion.ScrollStyle.SlideRect;
            Raise(accordion, "OnMouseDown", Mouse(slide.X + 1, slide.Y + 5));
            // Dragging 200 up overshoots the top, so the offset stops at 0.
            Raise(accordion, "OnMouseMove", Mouse(slide.X + 1, slide.Y - 200));
            Raise(accordion, "OnMouseUp", Mouse(slide.X + 1, slide.Y - 200));
            Assert.Equal(0, accordion.GetScrollY());
        }

        [Fact]
        public void Multiple_KeepsOneOrManyCategoriesOpen()
        {
            accordion.Multiple = false;
            accordion.ExpandCollapse(categoryA, true, false);
            // With A open, B's header spans 161 to 201, and 181 falls inside it.
            Click(accordion, 50, 71 + 90 + 20);
            Pump(500);
            // When only one category may be open, opening B closes A.
            Assert.Equal(new[] { categoryB }, accordion.FindExpand());

            accordion.Multiple = true;
            accordion.ExpandCollapse(categoryA, true, false);
            accordion.ExpandCollapse(categoryB, true, false);
            Assert.Equal(new[] { categoryA, categoryB }, accordion.FindExpand());
        }

        [Fact]
        public void NodeCollectionEditor_RenamesALabelAndLoadsAgainAfterOk()
        {
            Form form = null;
            EditorService service = new EditorService(accordion, "Nodes", dialog: dialog =>
            {
                form = dialog;
                // The dialog is shown so its tree and grid hold live nodes before anything is read
                // from them.
                dialog.Show();
                TreeView tree = dialog.Controls.OfType<TreeView>().Single();
                PropertyGrid grid = dialog.Controls.OfType<PropertyGrid>().Single();
                tree.SelectedNode = tree.Nodes[0];
                // The grid sets the label's Text, then raises PropertyValueChanged for its row.
                GridItem root = grid.SelectedGridItem;
                // Walking up from the selected row reaches the grid's top so every row can be
                // searched.
                while (root.Parent != null) { root = root.Parent; }
                IEnumerable<GridItem> Rows(GridItem item) => new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Rows));
                GridItem text = Rows(root).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == "Text");
                // Setting the value through the descriptor raises no event of its own.
                text.PropertyDescriptor.SetValue(grid.SelectedObject, "Renamed");
                // The grid's protected handler is invoked directly so the dialog sees the change
                // as if made by hand.
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new PropertyValueChangedEventArgs(text, "Label") });
                Assert.Equal("Renamed", tree.Nodes[0].Text);
                dialog.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                return DialogResult.OK;
            });
            service.Edit();
            Assert.Equal("Renamed", accordion.Nodes[0].Text);
            // Category A's three children are kept when the edit is applied.
            Assert.Equal(3, ((SingleAccordionCategoryNode)accordion.Nodes[1]).Childrens.Count);

            // The designer shows the same form again for the next edit.
            form.GetType().GetProperty("EditValue").SetValue(form, accordion.Nodes);
            // The 8 root nodes are the label, two categories and five loose rows.
            Assert.Equal(8, form.Controls.OfType<TreeView>().Single().Nodes.Count);
        }

        [Fact]
        public void Nodes_RepaintRelayoutAndCopy()
        {
            int paints = 0;
            accordion.Invalidated += (sender, e) => paints++;
            categoryA.Childrens[0].Text = "changed";
            Assert.Equal(1, paints);

            int below = accordion.Nodes[4].Rect.Y;
            // A top margin of 10 moves every later row down by 10.
            item1.TBMargin = new TBMargin(10, 0);
            Assert.Equal(below + 10, accordion.Nodes[4].Rect.Y);

            // A copy made with false leaves out the children and belongs to no control.
            SingleAccordionCategoryNode copy = (SingleAccordionCategoryNode)categoryA.Copy(false);
            Assert.Equal("A", copy.Text);
            Assert.Empty(copy.Childrens);
            Assert.Null(copy.Owner);
            // A copy made with true holds new children, none of them parented to category A.
            Assert.Equal(3, ((SingleAccordionCategoryNode)categoryA.Copy(true)).Childrens.Cast<SingleAccordionContentNode>().Count(n => n.Parent != categoryA));
        }
    }
}
