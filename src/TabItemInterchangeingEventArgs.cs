/*
 * Event data for a pending swap between two tab pages. It derives from CancelEventArgs, so it
 * carries a Cancel flag alongside the two pages.
 */
using System.ComponentModel;

namespace QUASAREL
{
	/// <summary>
	/// 互換側寫前事件引數(TabPagePlus.TabItemInterchanging事件使用)
	/// </summary>
	public class TabItemInterchangeingEventArgs : CancelEventArgs
	{
		#region 欄位宣告

		/// <summary>
		/// 目前頁籤頁
		/// </summary>
		private readonly TabPagePlus currentTabPage;

		/// <summary>
		/// 目標頁籤頁
		/// </summary>
		private readonly TabPagePlus targetTabPage;

		#endregion

		#region 屬性宣告

		/// <summary>
		/// 目前頁籤頁
		/// </summary>
		public TabPagePlus CurrentTabPage
		{
			get { return this.currentTabPage; }
		}

		/// <summary>
		/// 目標頁籤頁
		/// </summary>
		public TabPagePlus TargetTabPage
		{
			get { return this.targetTabPage; }
		}

		#endregion

		#region 建構函式

		/// <summary>
		/// 建構函式，用於初始化此類別的執行個體。
		/// </summary>
		public TabItemInterchangeingEventArgs(TabPagePlus currentTabPage, TabPagePlus targetTabPage, bool cancel)
			: base(cancel)
		{
			// base(cancel) sets Cancel to the caller's starting value before either page is
			// stored. Nothing checks the pages, so both may be null or the same page.
			this.currentTabPage = currentTabPage;
			this.targetTabPage = targetTabPage;
		}

		#endregion
	}
}
