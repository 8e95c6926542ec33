using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 支持Dpi缩放的控件基类
    /// </summary>
    [ToolboxItem(false)]
    public class DpiControl : Control
    {
        private float scaleDpi = 1f;
        /// <summary>
        /// 当前Dpi缩放比例 (96 DPI 为 1)
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float ScaleDpi
        {
            get { return scaleDpi; }
        }

        /// <summary>
        /// 窗口句柄创建后读取Dpi缩放比例
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            float dpi = DpiHelper.GetControlDpi(this);
            // Until a handle exists the scale stays 1, so it is never 0 when constructors read it.
            if (dpi > 0 && dpi != scaleDpi)
            {
                scaleDpi = dpi;
                OnScaleDpiChangedInitialize();
            }
        }

        /// <summary>
        /// Dpi缩放比例更改后初始化
        /// </summary>
        protected virtual void OnScaleDpiChangedInitialize()
        {
        }
    }
}
