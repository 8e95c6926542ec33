using System.Drawing;

namespace QUASAREL
{
    /// <summary>
    /// SingleAccordionNodeCollectionEditor 按钮的图片。按钮上同时显示文字，这里的图片只是在代码中画出的空白占位图
    /// </summary>
    internal static class SingleAccordionResources
    {
        /// <summary>
        /// Each read builds a new 16x16 bitmap, so two reads never return the same object, and
        /// whoever reads a property owns the image it gets and must dispose it.
        /// </summary>
        internal static Image SingleAccordionNodeCollectionEditorForm_btnExpand { get { return Blank(); } }
        internal static Image SingleAccordionNodeCollectionEditorForm_btnCollapse { get { return Blank(); } }
        internal static Image SingleAccordionNodeCollectionEditorForm_moveUpButton { get { return Blank(); } }
        internal static Image SingleAccordionNodeCollectionEditorForm_moveDownButton { get { return Blank(); } }
        internal static Image SingleAccordionNodeCollectionEditorForm_btnDelete { get { return Blank(); } }
        internal static Image SingleAccordionNodeCollectionEditorForm_btnAddRootLabel { get { return Blank(); } }
        internal static Image SingleAccordionNodeCollectionEditorForm_btnAddRootCategory { get { return Blank(); } }
        internal static Image SingleAccordionNodeCollectionEditorForm_btnAddRootContent { get { return Blank(); } }
        internal static Image SingleAccordionNodeCollectionEditorForm_btnAddChildContent { get { return Blank(); } }

        /// <summary>
        /// All nine properties share this helper, so every button gets an image of the same size.
        /// </summary>
        private static Image Blank()
        {
            return new Bitmap(16, 16);
        }
    }
}
