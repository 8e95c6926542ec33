/*
 * Holds the data for one thumb of a multi-thumb slider control: its key, title, value, lock state
 * and optional colours, plus layout geometry kept for the owning MultidropSlide. Until Owner is
 * set, every setter only stores its value. Once the thumb is owned, appearance setters ask the
 * owner to repaint, and value changes go through one of two paths. ChangeSelfValue clamps the new
 * value to the owner's range and between the neighbouring thumbs. ChangeInfluencedValue instead
 * pushes the unlocked neighbours along with it, stopping at the first locked one. Both paths
 * recompute this thumb's rectangle, raise the owner's ValueChanged and repaint, and they rely on
 * owner.Items being in ascending value order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace QUASAREL
{
    /// <summary>
    /// 多向滑块滑块
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class MultidropSlideLump
    {
        #region [ 成员 ]

        /// <summary>
        /// Uniqueness is not checked here; any string is stored as given, and changing it never
        /// triggers a repaint.
        /// </summary>
        private string key = "";
        /// <summary>
        ///  滑块Key（必须唯一，可用于索引）
        /// </summary>
        [Category("杂项_滑块")]
        [Description("滑块Key（必须唯一，可用于索引）")]
        [PropertyOrder(-200)]
        [DefaultValue("")]
        public string Key
        {
            set
            {
                // Skipping equal values means assigning the same key again does nothing.
                if (key == value) return;
                key = value;
            }
            get
            {
                return key;
            }
        }

        private string title = "";
        /// <summary>
        /// 滑块标题
        /// </summary>
        [Category("杂项_滑块")]
        [Description("滑块标题")]
        [PropertyOrder(-199)]
        [DefaultValue("")]
        public string Title
        {
            set
            {
                if (title == value) return;
                title = value;
                // A thumb that is not yet attached to a control has nothing to redraw, so it only
                // stores the value.
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
            get
            {
                return title;
            }
        }

        /// <summary>
        /// Raw backing value shared by SelfValue, InfluencedValue and OnlySetValue; it is clamped
        /// only when a change goes through an owned thumb.
        /// </summary>
        private double selfValue = 0d;
        /// <summary>
        /// 修改滑块值（只修改自己值和触发自己事件，不影响其他滑块值）
        /// </summary>
        [Category("杂项_滑块")]
        [Description("修改滑块值（只修改自己值和触发自己事件，不影响其他滑块值）")]
        [PropertyOrder(-198)]
        [DefaultValue(0d)]
        public double SelfValue
        {
            set
            {
                // This compares against the unclamped request, so a value that would clamp back to
                // the current one still reaches ChangeSelfValue, which then returns false.
                if (selfValue == value) return;
                if (owner == null)
                {
                    // With no owner there is no range or neighbours to clamp against, so any
                    // double is kept as is (for example 500 with a later range of 0 to 100).
                    selfValue = value;
                }
                else
                {
                    // Passing true lets the property change a locked thumb; only calls that pass
                    // false honour LumpLocked.
                    ChangeSelfValue(value, true);
                }
            }
            get
            {
                return selfValue;
            }
        }

        /// <summary>
        /// 修改滑块值（修改自己值和触发自己事件，同时影响其他滑块值，直到遇到已锁滑块才终止影响）
        /// </summary>
        [Category("杂项_滑块")]
        [Description("修改滑块值（修改自己值和触发自己事件，同时影响其他滑块值，直到遇到已锁滑块才终止影响）")]
        [PropertyOrder(-196)]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double InfluencedValue { set { if (selfValue == value) return; if (owner == null) { selfValue = value; } else { ChangeInfluencedValue(value, true); } } get { return selfValue; } }

        /// <summary>
        /// Color.Empty is the default and means "no colour of its own", per the description; the
        /// same applies to every Color property below.
        /// </summary>
        private Color lumpActivateColor = Color.Empty;
        /// <summary>
        /// 滑块激活的虚线框颜色（空值通用通用配置）
        /// </summary>
        [Category("杂项_滑块")]
        [Description("滑块激活的虚线框颜色（空值通用通用配置）")]
        [PropertyOrder(-194)]
        [DefaultValue(typeof(Color), "")]
        public Color LumpActivateColor
        {
            get { return lumpActivateColor; }
            set
            {
                if (lumpActivateColor == value) return;
                lumpActivateColor = value;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }

        private Color lumpBorderColor = Color.Empty;
        /// <summary>
        /// 滑块边框颜色（空值通用通用配置）
        /// </summary>
        [Category("杂项_滑块")]
        [Description("滑块边框颜色（空值通用通用配置）")]
        [PropertyOrder(-193)]
        [DefaultValue(typeof(Color), "")]
        public Color LumpBorderColor
        {
            get { return lumpBorderColor; }
            set
            {
                if (lumpBorderColor == value) return;
                lumpBorderColor = value;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }

        private Color lumpBackColor = Color.Empty;
        /// <summary>
        /// 滑块颜色（空值通用通用配置）
        /// </summary>
        [Category("杂项_滑块")]
        [Description("滑块颜色（空值通用通用配置）")]
        [PropertyOrder(-192)]
        [DefaultValue(typeof(Color), "")]
        public Color LumpBackColor
        {
            get { return lumpBackColor; }
            set
            {
                if (lumpBackColor == value) return;
                lumpBackColor = value;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }

        private bool lumpLocked = false;
        /// <summary>
        /// 滑块是否已锁定
        /// </summary>
        [Category("杂项_滑块锁")]
        [Description("滑块是否已锁定")]
        [PropertyOrder(-180)]
        [DefaultValue(false)]
        public bool LumpLocked
        {
            get { return lumpLocked; }
            set
            {
                // Locking only affects later ChangeSelfValue or ChangeInfluencedValue calls made
                // with ignoreLocked false, and it stops other thumbs' influenced moves at this
                // one; here it only triggers a repaint.
                if (lumpLocked == value) return;
                lumpLocked = value;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }

        private Color lumpLockColor = Color.Empty;
        /// <summary>
        ///  滑块锁颜色（空值通用通用配置）
        /// </summary>
        [Category("杂项_滑块锁")]
        [Description(" 滑块锁颜色（空值通用通用配置）")]
        [PropertyOrder(-178)]
        [DefaultValue(typeof(Color), "")]
        public Color LumpLockColor
        {
            get { return lumpLockColor; }
            set
            {
                if (lumpLockColor == value) return;
                lumpLockColor = value;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }

        private Color tipTitleBackColor = Color.Empty;
        /// <summary>
        /// 提示标题背景颜色（空值通用通用配置）
        /// </summary>
        [Category("杂项_提示标题")]
        [Description("提示标题背景颜色（空值通用通用配置）")]
        [PropertyOrder(-126)]
        [DefaultValue(typeof(Color), "")]
        public Color TipTitleBackColor
        {
            get { return tipTitleBackColor; }
            set
            {
                if (tipTitleBackColor == value) return;
                tipTitleBackColor = value;
                // The tip title colours only matter while the owner shows tip titles, so a hidden
                // tip causes no repaint.
                if (owner != null && owner.TipTitleVisible)
                {
                    owner.Invalidate();
                }
            }
        }

        private Color tipTitleForeColor = Color.Empty;
        /// <summary>
        /// 提示标题文本颜色（空值通用通用配置）
        /// </summary>
        [Category("杂项_提示标题")]
        [Description("提示标题文本颜色（空值通用通用配置）")]
        [PropertyOrder(-124)]
        [DefaultValue(typeof(Color), "")]
        public Color TipTitleForeColor
        {
            get { return tipTitleForeColor; }
            set
            {
                if (tipTitleForeColor == value) return;
                tipTitleForeColor = value;
                if (owner != null && owner.TipTitleVisible)
                {
                    owner.Invalidate();
                }
            }
        }

        private Color tipValueBackColor = Color.Empty;
        /// <summary>
        ///  提示值背景颜色（空值通用通用配置）
        /// </summary>
        [Category("杂项_提示值")]
        [Description(" 提示值背景颜色（空值通用通用配置）")]
        [PropertyOrder(-160)]
        [DefaultValue(typeof(Color), "")]
        public Color TipValueBackColor
        {
            get { return tipValueBackColor; }
            set
            {
                if (tipValueBackColor == value) return;
                tipValueBackColor = value;
                // As with the title tip, the owner only repaints when value tips are visible.
                if (owner != null && owner.TipValueVisible)
                {
                    owner.Invalidate();
                }
            }
        }

        private Color tipValueForeColor = Color.Empty;
        /// <summary>
        ///  提示值文本颜色（空值通用通用配置）
        /// </summary>
        [Category("杂项_提示值")]
        [Description(" 提示值文本颜色（空值通用通用配置）")]
        [PropertyOrder(-158)]
        [DefaultValue(typeof(Color), "")]
        public Color TipValueForeColor
        {
            get { return tipValueForeColor; }
            set
            {
                if (tipValueForeColor == value) return;
                tipValueForeColor = value;
                if (owner != null && owner.TipValueVisible)
                {
                    owner.Invalidate();
                }
            }
        }

        /// <summary>
        /// Set by code with internal or derived access when the thumb joins a control; a null owner
        /// switches all setters to plain storage.
        /// </summary>
        private MultidropSlide owner = null;
        /// <summary>
        /// 当前滑块数据的拥有者
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MultidropSlide Owner
        {
            get { return owner; }
            protected internal set { owner = value; }
        }

        /// <summary>
        /// These layout values are read-write for the assembly but never written in this class;
        /// they are hidden from the designer, IntelliSense and serialization so they do not
        /// persist.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal RectangleF LumpRect { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float Lump_Start_Point { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float Lump_End_Point { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Rectangle TipTitleRect { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal PointF TipTitleStartPoint { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal PointF TipTitleEndPoint { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Rectangle TipValueRect { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal PointF TipValueStartPoint { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal PointF TipValueEndPoint { get; set; }

        #endregion

        #region [ 方法 ]

        /// <summary>
        /// Bypasses clamping, the lock, the ValueChanged event and repainting; the caller must keep
        /// the thumbs ordered and refresh the layout itself.
        /// </summary>
        internal void OnlySetValue(double value)
        {
            selfValue = value;
        }

        /// <summary>
        /// 修改滑块值（只修改自己值和触发自己事件，不影响其他滑块值）
        /// </summary>
        /// <param name="value">要修改的值</param>
        /// <param name="ignoreLocked">忽略“滑块是否已锁定”验证，总是修改值</param>
        /// <returns>返回true时则修改成功，false修改失败</returns>
        internal bool ChangeSelfValue(double value, bool ignoreLocked)
        {
            // Without an owner there is no range and no event target, so the change is refused
            // rather than stored.
            if (owner == null || (!ignoreLocked && LumpLocked))
            {
                return false;
            }
            // This early exit compares before clamping; the second comparison below catches
            // requests that clamp back to the current value.
            if (selfValue == value)
            {
                return false;
            }
            // Clamp to the control range first: with MinValue 0 and MaxValue 100, a request of 120
            // becomes 100.
            value = Math.Max(value, owner.MinValue);
            value = Math.Min(value, owner.MaxValue);
            // Clamping between the neighbours keeps Items non-decreasing: with neighbours at 20
            // and 50, a request of 60 becomes 50 and 10 becomes 20.
            if (owner.Items.Count > 1)
            {
                int myIndex = owner.Items.IndexOf(this);
                if (myIndex > 0)
                { value = Math.Max(value, owner.Items[myIndex - 1].SelfValue); }
                if (myIndex < owner.Items.Count - 1)
                { value = Math.Min(value, owner.Items[myIndex + 1].SelfValue); }
            }
            // A thumb pinned by its neighbours or by the range may end up unchanged, and then no
            // event is raised.
            if (selfValue == value)
            {
                return false;
            }
            selfValue = value;
            // The rectangle is recomputed before the event so handlers see up-to-date geometry;
            // the args name this thumb as both initiator and changed thumb, with no list of
            // affected thumbs.
            owner.InitializeLumpRectangle(this);
            owner.OnValueChanged(new MultidropSlideValueChangedEventArgs(this, this, null));
            owner.Invalidate();
            return true;
        }

        /// <summary>
        /// 修改滑块值（修改自己值和触发自己事件，同时影响其他滑块值，直到遇到已锁滑块才终止影响）
        /// </summary>
        /// <param name="value">要修改的值</param>
        /// <param name="ignoreLocked">忽略“滑块是否已锁定”验证，总是修改值</param>
        /// <returns>返回true时则修改成功，false修改失败</returns>
        internal bool ChangeInfluencedValue(double value, bool ignoreLocked)
        {
            // The guard is the same as in ChangeSelfValue: no owner, or locked while ignoreLocked
            // is false, means no change.
            if (owner == null || (!ignoreLocked && LumpLocked))
            {
                return false;
            }
            // Unlike ChangeSelfValue, the value is clamped before the equality test, so a request
            // beyond the range while already at the limit returns false at once.
            value = Math.Max(value, owner.MinValue);
            value = Math.Min(value, owner.MaxValue);
            if (selfValue == value)
            {
                return false;
            }
            // newValue starts as the request but can be pulled back to a locked neighbour's value;
            // lumps collects the pushed neighbours from nearest to farthest.
            double newValue = value;
            List<MultidropSlideLump> lumps = new List<MultidropSlideLump>();
            if (owner.Items.Count > 1)
            {
                int myIndex = owner.Items.IndexOf(this);
                // Moving down walks left while neighbours lie above the target. For example, with
                // values 10, 30, 40, moving the third thumb to 25 collects the second (30), stops
                // at 10, and both end at 25.
                if (value < selfValue)
                {
                    for (int i = myIndex - 1; i >= 0; i--)
                    {
                        if (owner.Items[i].SelfValue > value)
                        {
                            // A locked neighbour ends the push and becomes the limit. For example,
                            // with 10 (locked), 20, 40, moving the third thumb to 5 collects 20
                            // and then meets 10, so the second and third thumbs both end at 10.
                            if (owner.Items[i].LumpLocked)
                            {
                                newValue = owner.Items[i].SelfValue;
                                break;
                            }
                            lumps.Add(owner.Items[i]);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else if (value > selfValue)
                {
                    // This is the mirror image for moving up: it walks right while neighbours lie
                    // below the target and stops at a locked thumb or at the first one already at
                    // or above it.
                    for (int i = myIndex + 1; i < owner.Items.Count; i++)
                    {
                        if (owner.Items[i].SelfValue < value)
                        {
                            if (owner.Items[i].LumpLocked)
                            {
                                newValue = owner.Items[i].SelfValue;
                                break;
                            }
                            lumps.Add(owner.Items[i]);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                // If a locked neighbour sits at this thumb's current value, the move collapses to
                // nothing and the pushed neighbours are left untouched.
                if (selfValue == newValue)
                {
                    return false;
                }
                // Pushed thumbs are updated from the farthest to the nearest, each with its own
                // event. The args carry the initiating thumb (Items[myIndex], which is this), the
                // thumb that changed, and the full pushed list.
                for (int i = lumps.Count - 1; i >= 0; i--)
                {
                    // Writing the field directly skips each pushed thumb's own clamping and lock
                    // check; the walk above has already kept the order valid.
                    lumps[i].selfValue = newValue;
                    owner.InitializeLumpRectangle(lumps[i]);
                    owner.OnValueChanged(new MultidropSlideValueChangedEventArgs(owner.Items[myIndex], lumps[i], lumps));
                }
            }
            selfValue = newValue;
            owner.InitializeLumpRectangle(this);
            // The moving thumb's event comes last and carries the pushed list, or null when no
            // neighbour moved, including when there is only one thumb.
            owner.OnValueChanged(new MultidropSlideValueChangedEventArgs(this, this, lumps.Count < 1 ? null : lumps));
            owner.Invalidate();
            return true;
        }

        /// <summary>
        /// This is a shallow value copy through the public setters. The new instance has no owner,
        /// so SelfValue is stored unclamped and nothing repaints; the owner and layout geometry are
        /// not carried over.
        /// </summary>
        public virtual MultidropSlideLump Copy()
        {
            MultidropSlideLump data = new MultidropSlideLump();
            data.Key = this.Key;
            data.Title = this.Title;
            data.SelfValue = this.SelfValue;
            data.LumpActivateColor = this.LumpActivateColor;
            data.LumpBorderColor = this.LumpBorderColor;
            data.LumpBackColor = this.LumpBackColor;
            data.LumpLocked = this.LumpLocked;
            data.LumpLockColor = this.LumpLockColor;
            data.TipTitleBackColor = this.TipTitleBackColor;
            data.TipTitleForeColor = this.TipTitleForeColor;
            data.TipValueBackColor = this.TipValueBackColor;
            data.TipValueForeColor = this.TipValueForeColor;
            return data;
        }

        #endregion

    }
}
