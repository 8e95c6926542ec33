/*
 * Carries the drawing state of one tab item after its background has been drawn: the TabPagePlus,
 * a dpi value, the Graphics surface, and a set of rectangles for the tab bar and the item. Every
 * value is set once in the constructor and exposed only through read-only getters, so a handler
 * can read these values but not replace them.
 */
using System;
using System.Drawing;

namespace QUASAREL
{
	/// <summary>
	/// 呈現頁籤項目背景之後事件引數(TabPagePlus.TabItemDrawBackgroundAfter)
	/// </summary>
	public class TabItemDrawBackgroundAfterEventArgs : EventArgs
	{
		#region 欄位宣告

		private readonly TabPagePlus tabPage;

		private readonly float dpi;

		/// <summary>
		/// Holds the caller's Graphics reference, not a copy, so any state a handler changes on it,
		/// such as its clip, stays changed on the caller's object.
		/// </summary>
		private readonly Graphics graphics;

		private readonly RectangleF tabBarBounds_P;

		private readonly RectangleF tabBarBounds_C;

		private readonly RectangleF itemsClipBounds_C;

		/// <summary>
		/// Three rectangles describe the same item under different suffixes. The constructor stores
		/// each one as given and does no conversion between them, so they agree only if the caller
		/// made them agree.
		/// </summary>
		private readonly RectangleF bounds_M;
		private readonly RectangleF bounds_P;
		private readonly RectangleF bounds_C;

		private readonly RectangleF clipBounds_P;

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
		/// 取得所有標籤項相對用戶端的邊界。
		/// </summary>
		public RectangleF ItemsClipBounds_C { get { return this.itemsClipBounds_C; } }

		/// <summary>
		/// 取得目前標籤項相對背景的邊界。
		/// </summary>
		public RectangleF Bounds_M { get { return this.bounds_M; } }

		/// <summary>
		/// 取得目前標籤項相對控制項的邊界。
		/// </summary>
		public RectangleF Bounds_P { get { return this.bounds_P; } }

		/// <summary>
		/// 取得目前標籤項相對用戶端的邊界。
		/// </summary>
		public RectangleF Bounds_C { get { return this.bounds_C; } }

		/// <summary>
		/// 取得目前標籤項相對控制項的剪裁邊界。
		/// </summary>
		public RectangleF ClipBounds_P { get { return this.clipBounds_P; } }

		#endregion

		#region 建構函式

		/// <summary>
		/// 建構函式，用於初始化此類別的執行個體。
		/// </summary>
		public TabItemDrawBackgroundAfterEventArgs(TabPagePlus tabPage, float dpi, Graphics graphics, RectangleF tabBarBounds_P, RectangleF tabBarBounds_C, RectangleF itemsClipBounds_C, RectangleF bounds_M, RectangleF bounds_P, RectangleF bounds_C, RectangleF clipBounds_P)
		{
			// No argument is checked, so a null tabPage or graphics is stored and later returned
			// as null.
			this.tabPage = tabPage;
			this.dpi = dpi;
			this.graphics = graphics;
			this.tabBarBounds_P = tabBarBounds_P;
			this.tabBarBounds_C = tabBarBounds_C;
			this.itemsClipBounds_C = itemsClipBounds_C;
			this.bounds_M = bounds_M;
			this.bounds_P = bounds_P;
			this.bounds_C = bounds_C;
			this.clipBounds_P = clipBounds_P;
		}

		#endregion
	}
}
