using System;

namespace QUASAREL.Design
{
    /// <summary>
    /// 多滑块集合编辑器：编辑滑块的副本，确定后替换集合中的滑块 (集合按值重新排序)
    /// </summary>
    public class MultidropSlideLumpCollectionEditor : CollectionHelpEditor
    {
        public MultidropSlideLumpCollectionEditor() : base(typeof(MultidropSlideLumpCollection))
        {
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(MultidropSlideLump);
        }

        /// <summary>
        /// Owned lumps cannot be added twice, so the editor works on copies until it is closed.
        /// </summary>
        protected override object[] GetItems(object editValue)
        {
            return Array.ConvertAll(base.GetItems(editValue), item => (object)((MultidropSlideLump)item).Copy());
        }
    }
}
