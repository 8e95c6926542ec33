/*
 * Event data for an item operation that has not yet happened on one tab page. As a
 * CancelEventArgs, it also carries a Cancel flag that handlers can set.
 */
using System.ComponentModel;

namespace QUASAREL
{
	/// <summary>
	/// 操作項目之前事件引數(OnTabItemMiddleClickedBefore、OnTabItemContentClickedBefore、OnTabItemContentDoubleClickedBefore、OnTabItemCloseClickedBefore)
	/// </summary>
	public class TabItemOperatingEventArgs : CancelEventArgs
	{
		#region 欄位宣告

		/// <summary>
		/// 標籤頁
		/// </summary>
		private readonly TabPagePlus tabPage;

		#endregion

		#region 屬性宣告

		/// <summary>
		/// 標籤頁
		/// </summary>
		public TabPagePlus TabPage
		{
			get { return this.tabPage; }
		}

		#endregion

		#region 建構函式

		/// <summary>
		/// 建構函式，用於初始化此類別的執行個體。
		/// </summary>
		public TabItemOperatingEventArgs(TabPagePlus tabPage, bool cancel)
			: base(cancel)
		{
			// The base constructor has already set Cancel from the cancel argument by the time the
			// page is stored, and no null check is made.
			this.tabPage = tabPage;
		}

		#endregion
	}
}
