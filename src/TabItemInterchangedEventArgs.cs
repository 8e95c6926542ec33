using System;

namespace QUASAREL
{
	/// <summary>
	/// 互換側寫之後事件引數(TabPagePlus.TabItemInterchanged事件使用)
	/// </summary>
	public class TabItemInterchangedEventArgs : EventArgs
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
		public TabItemInterchangedEventArgs(TabPagePlus currentTabPage, TabPagePlus targetTabPage)
		{
			// There is no cancel flag here, because this follows the swap.
			// TabItemInterchangeingEventArgs is the cancellable counterpart raised before it.
			this.currentTabPage = currentTabPage;
			this.targetTabPage = targetTabPage;
		}

		#endregion
	}
}
