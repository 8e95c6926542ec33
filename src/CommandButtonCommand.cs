/*
 * CommandButtonCommand is one entry of a CommandButton. It holds a command key, text, Enabled and
 * Visible flags, a Tag, a back-reference Owner, and internal Rect and Text_Size layout values.
 * Changing Text or Visible asks the owner to redo its bounds, Enabled only repaints it, and
 * Command and Tag notify nobody. CommandButtonCommandCollection is the owner's list. Every add,
 * insert or replace sets the item's Owner and rejects items that already have one, and every
 * removal clears it. After each change the collection calls the owner's InitializeRectangle and
 * Invalidate, and after removals and replacements it also reassigns SelectedCommand.
 * CommandButtonSelectingEventArgs pairs the command being left with the one being chosen, plus the
 * inherited Cancel flag.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace QUASAREL
{
    #region[CommandButtonCommand]

    /// <summary>
    /// 编辑选项
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class CommandButtonCommand
    {
        //属性
        private string command = "";
        private string text = "";
        private bool enabled = true;
        private bool visible = true;
        private object tag = null;
        private CommandButton owner = null;
        /// <summary>
        /// 按钮命令（必须唯一，可用于索引）
        /// </summary>
        [Description("按钮命令（必须唯一，可用于索引）")]
        [Category("杂项")]
        [PropertyOrder(-200)]
        [DefaultValue("")]
        public string Command
        {
            get { return command; }
            set
            {
                // Changing the key does not notify the owner.
                if (command == value) return;
                command = value;
            }
        }
        /// <summary>
        /// 按钮文本
        /// </summary>
        [Description("按钮文本")]
        [PropertyOrder(-198)]
        [DefaultValue("")]
        public string Text
        {
            get { return text; }
            set
            {
                if (text == value) return;
                text = value;
                // Text can change an entry's size, so the owner's bounds are redone, not just
                // repainted.
                InitializeInvalidate();
            }
        }
        /// <summary>
        /// 按钮启用状态
        /// </summary>
        [Description("按钮启用状态")]
        [PropertyOrder(-196)]
        [DefaultValue(true)]
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value) return;
                enabled = value;
                // Enabled does not affect layout, so a repaint is enough.
                Invalidate();
            }
        }
        /// <summary>
        /// 按钮是否显示
        /// </summary>
        [Description("按钮是否显示")]
        [PropertyOrder(-194)]
        [DefaultValue(true)]
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                // Showing or hiding an entry changes layout, like Text.
                InitializeInvalidate();
            }
        }
        /// <summary>
        /// 获取或设置自定义数据
        /// </summary>
        [Description("自定义数据")]
        [Category("杂项")]
        [PropertyOrder(-188)]
        [DefaultValue(null)]
        [Bindable(true)]
        [Localizable(false)]
        [TypeConverter(typeof(StringConverter))]
        public virtual object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        /// <summary>
        /// 获取选项所属的父控件
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommandButton Owner
        {
            get { return owner; }
            // Assigned by the collection when the item is added and cleared when it is removed.
            // Outside the assembly only subclasses can set it.
            protected internal set { owner = value; }
        }
        /// <summary>
        /// 命令矩形
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Rectangle Rect
        {
            get;
            set;
        }

        /// <summary>
        /// 命令文本
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Size Text_Size
        {
            get;
            set;
        }

        // 方法
        private void Invalidate()
        {
            // If the owner's Commands no longer holds this command, the stale back-reference is
            // dropped and nothing is repainted.
            if (owner != null)
            {
                if (owner.Commands.Contains(this))
                {
                    owner.Invalidate();
                }
                else
                {
                    owner = null;
                }
            }
        }
        private void InitializeInvalidate()
        {
            if (owner != null)
            {
                if (owner.Commands.Contains(this))
                {
                    // Requests the owner's current location with width and height each one larger,
                    // so its bounds handling runs again. The size it finally keeps is up to the
                    // owner.
                    owner.SetBounds(owner.Location.X, owner.Location.Y, owner.Width + 1, owner.Height + 1);
                }
                else
                {
                    owner = null;
                }
            }
        }
        // 复制一份自身具有相同属性的对象。
        public virtual CommandButtonCommand Copy()
        {
            // Owner, Rect and Text_Size are not copied, so the copy starts ownerless and can be
            // added to any collection. Its setters notify nobody.
            CommandButtonCommand info = new CommandButtonCommand();
            info.Command = this.Command;
            info.Text = this.Text;
            info.Enabled = this.Enabled;
            info.Visible = this.Visible;
            info.Tag = this.Tag;
            return info;
        }
    }
    #endregion

    #region[CommandButtonCommandCollection]

    /// <summary>
    /// 编辑选项集合
    /// </summary>
    [EditorAttribute(typeof(QUASAREL.Design.CollectionTextHelpEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class CommandButtonCommandCollection : IList
    {
        /// <summary>
        /// May be null. Every notification below is guarded for that case.
        /// </summary>
        private CommandButton owner;
        private ArrayList commandButtonCommandList = new ArrayList();

        internal CommandButtonCommandCollection(CommandButton owner)
        {
            this.owner = owner;
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates a snapshot array, so changing the collection during a foreach neither
            // throws nor affects the items being iterated.
            CommandButtonCommand[] StrArr = new CommandButtonCommand[commandButtonCommandList.Count];
            for (int i = 0; i < StrArr.Length; i++)
            {
                StrArr[i] = (CommandButtonCommand)commandButtonCommandList[i];
            }
            return StrArr.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            // The target needs room for Count items starting at index; otherwise SetValue throws
            // partway through.
            for (int i = 0; i < Count; i++)
            {
                array.SetValue(commandButtonCommandList[i], i + index);
            }
        }

        public int Count
        {
            get { return commandButtonCommandList.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public int Add(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (!(value is CommandButtonCommand))
            {
                throw new ArgumentException("CommandButtonCommand");
            }
            // Non-null values of the wrong type are rejected above, so the cast cannot fail.
            return Add((CommandButtonCommand)value);
        }

        public int Add(CommandButtonCommand item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Any item that already has an Owner is rejected, including one already in this list,
            // so the same item can never appear twice.
            if (item.Owner != null)
            {
                throw new ArgumentException("CommandButtonCommand选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
            }
            // When this collection has no owner the item's Owner stays null, so it could later be
            // added elsewhere.
            item.Owner = owner;
            commandButtonCommandList.Add(item);
            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
            // The new item is always appended, so its index is the last one.
            return Count - 1;
        }

        public void Clear()
        {
            // Owners are released first so the removed items can be added to another collection.
            for (int i = 0; i < commandButtonCommandList.Count; i++)
            {
                ((CommandButtonCommand)commandButtonCommandList[i]).Owner = null;
            }
            commandButtonCommandList.Clear();
            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
                // Self-assignment re-runs the owner's SelectedCommand setter against the emptied
                // list.
                owner.SelectedCommand = owner.SelectedCommand;
            }
        }

        public bool Contains(object value)
        {
            // Called directly, a null argument throws. Through IList, the explicit version below
            // returns false for null or for any non-command.
            if (value == null) throw new ArgumentNullException("value");
            return IndexOf(value) != -1;
        }
        bool IList.Contains(object item)
        {
            if (item is CommandButtonCommand)
            {
                return Contains((CommandButtonCommand)item);
            }
            return false;
        }
        /// <summary>
        /// ArrayList.IndexOf matches by Equals, which for CommandButtonCommand itself is reference
        /// identity.
        /// </summary>
        public int IndexOf(object item)
        {
            if (item is CommandButtonCommand)
            {
                return commandButtonCommandList.IndexOf(item);
            }
            return -1;
        }

        public void Insert(int index, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (!(value is CommandButtonCommand))
            {
                throw new ArgumentException("类型应该为 " + "CommandButtonCommand");
            }
            CommandButtonCommand MenuInfoItem = (CommandButtonCommand)value;
            if (MenuInfoItem.Owner != null)
            {
                throw new ArgumentException("CommandButtonCommand选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
            }
            // An index past the end appends. A negative index puts the item first, so -3 on a
            // list of 2 gives [new, a, b].
            if (index > Count) { index = Count; }
            if (index < 0) { index = 0; }
            // The list is rebuilt in a new ArrayList rather than using ArrayList.Insert, with the
            // new item placed between the two copied ranges.
            ArrayList newList = new ArrayList();
            // 插入index之前的所有元素
            for (int i = 0; i < index; i++)
            {
                newList.Add(commandButtonCommandList[i]);
            }
            MenuInfoItem.Owner = owner;
            newList.Add(value);
            // 插入index之后的所有元素
            for (int i = index; i < Count; i++)
            {
                newList.Add(commandButtonCommandList[i]);
            }
            // Count in both loops still reads the old list, because the swap happens only here.
            // Inserting at 1 into [a,b] gives [a,new,b].
            commandButtonCommandList = newList;
            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public void Remove(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (!(value is CommandButtonCommand))
            {
                throw new ArgumentException("CommandButtonCommand");
            }
            Remove((CommandButtonCommand)value);
        }

        public void Remove(CommandButtonCommand item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // An item of another list keeps its Owner.
            if (commandButtonCommandList.Contains(item))
            {
                item.Owner = null;
            }
            // Removing an absent item changes nothing in the list, but the owner is still re-laid
            // out and its selection reassigned.
            commandButtonCommandList.Remove(item);
            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
                owner.SelectedCommand = owner.SelectedCommand;
            }
        }

        public void RemoveAt(int index)
        {
            ((CommandButtonCommand)commandButtonCommandList[index]).Owner = null;
            // An out-of-range index throws at the cast above, before anything changes.
            commandButtonCommandList.RemoveAt(index);
            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
                owner.SelectedCommand = owner.SelectedCommand;
            }
        }

        public CommandButtonCommand this[int index]
        {
            get
            {
                return (CommandButtonCommand)commandButtonCommandList[index];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Reassigning the item already at this index throws too, because its Owner is set.
                if (value.Owner != null)
                {
                    throw new ArgumentException("CommandButtonCommand选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
                }
                ((CommandButtonCommand)commandButtonCommandList[index]).Owner = null;
                // The replaced item has just lost its Owner, so it can be reused elsewhere.
                value.Owner = owner;
                commandButtonCommandList[index] = value;
                if (owner != null)
                {
                    owner.InitializeRectangle();
                    owner.Invalidate();
                    owner.SelectedCommand = owner.SelectedCommand;
                }
            }
        }

        object IList.this[int index]
        {
            get
            {
                // Returns the stored item as object without a type check. Every setter only stores
                // CommandButtonCommand instances.
                return commandButtonCommandList[index];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (!(value is CommandButtonCommand))
                {
                    throw new ArgumentException("CommandButtonCommand");
                }
                if (((CommandButtonCommand)value).Owner != null)
                {
                    throw new ArgumentException("CommandButtonCommand选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
                }
                ((CommandButtonCommand)commandButtonCommandList[index]).Owner = null;
                ((CommandButtonCommand)value).Owner = owner;
                commandButtonCommandList[index] = value;
                if (owner != null)
                {
                    owner.InitializeRectangle();
                    owner.Invalidate();
                    owner.SelectedCommand = owner.SelectedCommand;
                }
            }
        }
    }
    #endregion

    #region[CommandButtonSelectingEventArgs]

    /// <summary>
    /// 选项被选中之前触发的事件参数
    /// </summary>
    public class CommandButtonSelectingEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Fixed at construction, so handlers can read the pair but not change it.
        /// </summary>
        private readonly CommandButtonCommand deSelectCommand;
        private readonly CommandButtonCommand selectCommand;

        public CommandButtonCommand DeSelectCommand
        {
            get { return this.deSelectCommand; }
        }

        public CommandButtonCommand SelectCommand
        {
            get { return this.selectCommand; }
        }

        /// <summary>
        /// Cancel comes from CancelEventArgs and starts false.
        /// </summary>
        public CommandButtonSelectingEventArgs(CommandButtonCommand deSelectCommand, CommandButtonCommand selectCommand)
        {
            this.deSelectCommand = deSelectCommand;
            this.selectCommand = selectCommand;
        }
    }

    #endregion
}
