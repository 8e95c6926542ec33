using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace QUASAREL
{
    /// <summary>
    /// 手风琴菜单节点集合基类
    /// </summary>
    public abstract class SingleAccordionNodeCollectionBase<T> : IList where T : SingleAccordionNode
    {
        /// <summary>
        /// The list changes only through Insert, Remove and Clear. So every node in it has been
        /// through Attach, and every node taken out has been through Detach.
        /// </summary>
        private readonly List<T> nodes = new List<T>();

        /// <summary>
        /// 集合所属的控件 (没有时为 null)
        /// </summary>
        protected abstract SingleAccordion Owner { get; }

        /// <summary>
        /// 节点加入集合时设置其所属关系
        /// </summary>
        protected abstract void Attach(T node);

        /// <summary>
        /// 节点离开集合时解除其所属关系
        /// </summary>
        protected abstract void Detach(T node);

        public T this[int index]
        {
            get { return nodes[index]; }
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public int Add(T node)
        {
            Insert(nodes.Count, node);
            // Insert appended the node at the end, so it sits at Count - 1.
            return nodes.Count - 1;
        }

        public void Insert(int index, T node)
        {
            // Only null is rejected, and a node already in the list is inserted again. A bad index
            // throws from List.Insert before Attach runs, so nothing changes.
            if (node == null) { throw new ArgumentNullException("node"); }
            nodes.Insert(index, node);
            Attach(node);
            Changed();
        }

        public void Remove(T node)
        {
            // A node that is not in the list is ignored: there is no Detach and no layout.
            if (nodes.Remove(node))
            {
                Detach(node);
                Changed();
            }
        }

        public void RemoveAt(int index)
        {
            Remove(nodes[index]);
        }

        public void Clear()
        {
            foreach (T node in nodes)
            {
                Detach(node);
            }
            nodes.Clear();
            // This runs even when the list was already empty.
            Changed();
        }

        public int IndexOf(T node)
        {
            return nodes.IndexOf(node);
        }

        public bool Contains(T node)
        {
            return nodes.Contains(node);
        }

        /// <summary>
        /// Enumerates a snapshot, so the collection may change inside a foreach.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return nodes.ToArray().GetEnumerator();
        }

        /// <summary>
        /// Rows moved: the control drops a selected node that left, lays out again and repaints.
        /// </summary>
        private void Changed()
        {
            SingleAccordion owner = Owner;
            if (owner != null)
            {
                owner.SelectedNode = owner.SelectedNode;
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        #region IList 成员

        object IList.this[int index]
        {
            get { return nodes[index]; }
            set
            {
                // Replacing removes the old node first. So a value of the wrong type throws after
                // the old node is already out, and layout runs twice on success.
                RemoveAt(index);
                Insert(index, (T)value);
            }
        }

        /// <summary>
        /// A value of another type throws InvalidCastException. Null passes the cast and is then
        /// rejected by Insert.
        /// </summary>
        int IList.Add(object value) { return Add((T)value); }
        void IList.Insert(int index, object value) { Insert(index, (T)value); }
        /// <summary>
        /// Values of another type are ignored, not thrown on.
        /// </summary>
        void IList.Remove(object value) { if (value is T) { Remove((T)value); } }
        int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }
        bool IList.Contains(object value) { return value is T && Contains((T)value); }
        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)nodes).CopyTo(array, index); }

        #endregion
    }

    /// <summary>
    /// 手风琴菜单节点集合 (SingleAccordionCategoryNode、SingleAccordionLabelNode、SingleAccordionContentNode)
    /// </summary>
    [Editor(typeof(Design.SingleAccordionNodeCollectionEditor), typeof(UITypeEditor))]
    public class SingleAccordionNodeCollection : SingleAccordionNodeCollectionBase<SingleAccordionNode>
    {
        private readonly SingleAccordion owner;

        /// <summary>
        /// Owner may be null, and Changed then skips layout and repaint.
        /// </summary>
        public SingleAccordionNodeCollection(SingleAccordion owner)
        {
            this.owner = owner;
        }

        protected override SingleAccordion Owner
        {
            get { return owner; }
        }

        protected override void Attach(SingleAccordionNode node)
        {
            SetOwner(node, owner);
        }

        protected override void Detach(SingleAccordionNode node)
        {
            SetOwner(node, null);
        }

        /// <summary>
        /// A category's children repaint through their own owner field, so it follows the
        /// category's.
        /// </summary>
        private static void SetOwner(SingleAccordionNode node, SingleAccordion owner)
        {
            node.Owner = owner;
            SingleAccordionCategoryNode category_node = node as SingleAccordionCategoryNode;
            if (category_node != null)
            {
                // One level is enough, because content nodes hold no children.
                foreach (SingleAccordionContentNode content_node in category_node.Childrens)
                {
                    content_node.Owner = owner;
                }
            }
        }
    }

    /// <summary>
    /// 类别节点的子节点集合 (SingleAccordionContentNode)
    /// </summary>
    public class SingleAccordionContentNodeCollection : SingleAccordionNodeCollectionBase<SingleAccordionContentNode>
    {
        private readonly SingleAccordionCategoryNode parent;

        public SingleAccordionContentNodeCollection(SingleAccordionCategoryNode parent)
        {
            this.parent = parent;
        }

        protected override SingleAccordion Owner
        {
            // This follows the category's current owner. It is null while the category is in no
            // control, and Changed then does nothing.
            get { return parent.Owner; }
        }

        protected override void Attach(SingleAccordionContentNode node)
        {
            node.Parent = parent;
            // The node takes the category's owner at add time. When the category is moved later,
            // SetOwner in the outer collection updates it.
            node.Owner = parent.Owner;
        }

        protected override void Detach(SingleAccordionContentNode node)
        {
            node.Parent = null;
            node.Owner = null;
        }
    }
}
