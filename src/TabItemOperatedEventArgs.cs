/*
 * Event data naming the single tab page that an item operation finished on. It has no Cancel flag,
 * so a handler cannot veto anything through it.
 */
using System;

namespace QUASAREL
{
	/// <summary>
	/// 操作項目之後事件引數(OnTabItemMiddleClickedAfter、OnTabItemContentClickedAfter、OnTabItemContentDoubleClickedAfter、OnTabItemCloseClickedAfter)
	/// </summary>
	public class TabItemOperatedEventArgs : EventArgs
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
		public TabItemOperatedEventArgs(TabPagePlus tabPage)
		{
			// Stored as given, including null.
			this.tabPage = tabPage;
		}

		#endregion
	}
}
