/*
 * Carries the drawing state of one tab item after its icon has been drawn: the TabPagePlus, a dpi
 * value, the Graphics surface, and rectangles for the tab bar and the item. All values are fixed
 * in the constructor and readable only through getters.
 */
using System;
using System.Drawing;

namespace QUASAREL
{
	/// <summary>
	/// 顯示頁籤項目圖示之後事件引數(TabPagePlus.TabItemIcoDrawAfter)
	/// </summary>
	public class TabItemIcoDrawAfterEventArgs : EventArgs
	{
		#region 欄位宣告

		private readonly TabPagePlus tabPage;

		private readonly float dpi;

		private readonly Graphics graphics;

		private readonly RectangleF tabBarBounds_P;

		private readonly RectangleF tabBarBounds_C;

		/// <summary>
		/// Unlike the background event data, this holds a clip rectangle for the current item
		/// rather than for all items. The item set below has no _P bounds and has a _C clip bound
		/// instead of a _P one.
		/// </summary>
		private readonly RectangleF itemClipBounds_C;

		private readonly RectangleF bounds_M;
		private readonly RectangleF bounds_C;
		private readonly RectangleF clipBounds_C;

		#endregion

		#region 屬性宣告

		/// <summary>
		/// 取得標籤頁。
		/// </summary>
		public TabPagePlus TabPage { get { return this.tabPage; } }

		/// <summary>
		/// 取得每吋點數。
		/// </summary>
		public float Dpi { get { return this.dpi; } }

		/// <summary>
		/// 取得圖形介面。
		/// </summary>
		public Graphics Graphics { get { return graphics; } }

		/// <summary>
		/// 取得標籤欄相對控制項的邊界。
		/// </summary>
		public RectangleF TabBarBounds_P { get { return this.tabBarBounds_P; } }

		/// <summary>
		/// 取得標籤欄相對用戶端的邊界。
		/// </summary>
		public RectangleF TabBarBounds_C { get { return this.tabBarBounds_C; } }

		/// <summary>
		/// 取得目前標籤項相對用戶端的剪裁邊界。
		/// </summary>
		public RectangleF ItemClipBounds_C { get { return this.itemClipBounds_C; } }

		/// <summary>
		/// 取得目前標籤項相對背景的邊界。
		/// </summary>
		public RectangleF Bounds_M { get { return this.bounds_M; } }

		/// <summary>
		/// 取得目前標籤項相對用戶端的邊界。
		/// </summary>
		public RectangleF Bounds_C { get { return this.bounds_C; } }

		/// <summary>
		/// 取得目前標籤項相對用戶端的剪裁邊界。
		/// </summary>
		public RectangleF ClipBounds_C { get { return this.clipBounds_C; } }

		#endregion

		#region 建構函式

		/// <summary>
		/// 建構函式，用於初始化此類別的執行個體。
		/// </summary>
		public TabItemIcoDrawAfterEventArgs(TabPagePlus tabPage, float dpi, Graphics graphics, RectangleF tabBarBounds_P, RectangleF tabBarBounds_C, RectangleF itemClipBounds_C, RectangleF bounds_M, RectangleF bounds_C, RectangleF clipBounds_C)
		{
			// Each value is stored without validation. Rectangles are structs, so later changes to
			// the caller's variables do not reach these fields, while tabPage and graphics remain
			// shared references.
			this.tabPage = tabPage;
			this.dpi = dpi;
			this.graphics = graphics;
			this.tabBarBounds_P = tabBarBounds_P;
			this.tabBarBounds_C = tabBarBounds_C;
			this.itemClipBounds_C = itemClipBounds_C;
			this.bounds_M = bounds_M;
			this.bounds_C = bounds_C;
			this.clipBounds_C = clipBounds_C;
		}

		#endregion
	}
}
