using System;
using System.ComponentModel;

namespace QUASAREL
{
    /// <summary>
    /// 面包屑导航条选项操作完成后事件参数
    /// </summary>
    public class BreadcrumbBarItemOperatedEventArgs : EventArgs
    {
        private readonly BreadcrumbBarItem item;

        /// <summary>
        /// 选项
        /// </summary>
        public BreadcrumbBarItem Item { get { return item; } }

        /// <summary>
        /// 初始化 <see cref="QUASAREL.BreadcrumbBarItemOperatedEventArgs"/> 类的新实例。
        /// </summary>
        public BreadcrumbBarItemOperatedEventArgs(BreadcrumbBarItem item)
        {
            // The item is stored as given. Null is not rejected.
            this.item = item;
        }
    }

    /// <summary>
    /// 面包屑导航条选项操作将要开始前事件参数
    /// </summary>
    public class BreadcrumbBarItemOperatingEventArgs : CancelEventArgs
    {
        private readonly BreadcrumbBarItem item;

        /// <summary>
        /// 选项
        /// </summary>
        public BreadcrumbBarItem Item { get { return item; } }

        /// <summary>
        /// 初始化 <see cref="QUASAREL.BreadcrumbBarItemOperatingEventArgs"/> 类的新实例。
        /// </summary>
        public BreadcrumbBarItemOperatingEventArgs(BreadcrumbBarItem item)
        {
            // Cancel starts false. A handler sets it to true to ask that the pending operation not
            // go ahead.
            this.Cancel = false;
            this.item = item;
        }
    }
}
