/*
 * Paints the navigation arrows and the tab items of TabControlPlus onto a Graphics supplied by the
 * caller. DrawNavigation picks arrow geometry from TabBarAlignment and TabItemVerticalLayout, then
 * draws the previous and next buttons either as filled, outlined triangles or as images.
 * DrawTabItem walks the visible tab pages and clips to each page's shape inside the items area. It
 * then calls the background, icon, text, custom-button and close-button painters in that order, so
 * each later part lands on top of the background. Brushes shared across pages belong to
 * DrawTabItem and are freed once after the loop; a page-specific brush is freed by the painter
 * that used it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
namespace QUASAREL
{
	#region 主体
	#region 控件
	#region TabControlPlus
	public partial class TabControlPlus : DpiControl
	{
		#region 绘制
		#region DrawNavigation
		/// <summary>
		/// Draws the previous and next navigation buttons, each filling its own C_Rect. Only the
		/// branch matching TabBarAlignment runs; an alignment other than Top, Bottom, Left or Right
		/// draws nothing.
		/// </summary>
		private void DrawNavigation(Graphics g)
		{
			// Nothing is drawn unless the NavigationVisible property and the
			// tabbar_navigation_visualstatus field are both true.
			if (!NavigationVisible || !tabbar_navigation_visualstatus)
				return;

			#region TabControlPlusTabBarAlignments_Top或Bottom

			// With a horizontal bar the arrows point left and right, and image-style buttons are
			// drawn unrotated.
			if (TabBarAlignment == TabControlPlusTabBarAlignments.Top || TabBarAlignment == TabControlPlusTabBarAlignments.Bottom)
			{
				#region 左侧导航按钮

				#region 导航按钮背景

				if (NavigationPrevButton.Style == TabControlPlusNavigationButtonStyles.Default)
				{
					// The triangle fills the whole button rect, with its tip at the middle of the
					// left edge. For a C_Rect at (0,0) sized 20×30 the points are (0,15), (20,30)
					// and (20,0), giving a left-pointing arrow.
					PointF[] arrow_pts = new PointF[]
					{
						new PointF(NavigationPrevButton.C_Rect.X,NavigationPrevButton.C_Rect.Y+NavigationPrevButton.C_Rect.Height/2),
						new PointF(NavigationPrevButton.C_Rect.Right,NavigationPrevButton.C_Rect.Bottom),
						new PointF(NavigationPrevButton.C_Rect.Right,NavigationPrevButton.C_Rect.Y),
					};

					SolidBrush nav_back_sb = null;
					SolidBrush nav_arrow_sb = null;
					// The background and arrow brushes come back through ref. This block disposes
					// both at its end, so it owns whatever the helper returns.
					GetDrawPrevButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

					#region 绘制背景,箭头

					g.FillRectangle(nav_back_sb, NavigationPrevButton.C_Rect);

					// The current smoothing mode is saved and restored after the arrow, so the
					// anti-aliasing stays local to the triangle and does not leak into later
					// drawing on the same Graphics.
					SmoothingMode backup_sm = g.SmoothingMode;
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.FillPolygon(nav_arrow_sb, arrow_pts);
					// The outline contrasts with the fill. A fill with brightness 0.5 or more (for
					// example white, 1.0) gets a 10% darker edge, and a darker fill (for example
					// black, 0.0) gets a 10% lighter one.
					Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
					ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
					ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
					g.DrawPolygon(nav_arrow_pen, arrow_pts);
					nav_arrow_pen.Dispose();
					g.SmoothingMode = backup_sm;

					#endregion

					nav_back_sb.Dispose();
					nav_arrow_sb.Dispose();
				}
				else
				{
					bool is_dispose = false;
					Image prev_image = null;
					// is_dispose tells whether this call owns the returned image. When it is false
					// the image is not released here, so it can be reused by other draws.
					GetDrawPrevButtonImage(ref prev_image, ref is_dispose);
					// The whole source image is scaled into the button rect, whatever the image's
					// pixel size.
					g.DrawImage(prev_image, NavigationPrevButton.C_Rect, new Rectangle(0, 0, prev_image.Width, prev_image.Height), GraphicsUnit.Pixel);
					if (is_dispose)
					{
						prev_image.Dispose();
					}
				}

				#endregion

				#endregion

				#region 右侧导航按钮

				#region 导航按钮背景

				if (NavigationNextButton.Style == TabControlPlusNavigationButtonStyles.Default)
				{
					// This is the mirror of the previous arrow, with the tip at the middle of the
					// right edge. For (0,0) sized 20×30 the points are (20,15), (0,30) and (0,0).
					PointF[] arrow_pts = new PointF[]
					{
						new PointF(NavigationNextButton.C_Rect.Right,NavigationNextButton.C_Rect.Y+NavigationNextButton.C_Rect.Height/2),
						new PointF(NavigationNextButton.C_Rect.X,NavigationNextButton.C_Rect.Bottom),
						new PointF(NavigationNextButton.C_Rect.X,NavigationNextButton.C_Rect.Y),
					};

					SolidBrush nav_back_sb = null,
					nav_arrow_sb = null;
					GetDrawNextButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

					#region 绘制背景,箭头

					g.FillRectangle(nav_back_sb, NavigationNextButton.C_Rect);

					SmoothingMode backup_sm = g.SmoothingMode;
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.FillPolygon(nav_arrow_sb, arrow_pts);
					Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
					ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
					ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
					g.DrawPolygon(nav_arrow_pen, arrow_pts);
					nav_arrow_pen.Dispose();
					g.SmoothingMode = backup_sm;

					#endregion

					nav_back_sb.Dispose();
					nav_arrow_sb.Dispose();
				}
				else
				{
					bool is_dispose = false;
					Image next_image = null;
					GetDrawNextButtonImage(ref next_image, ref is_dispose);
					g.DrawImage(next_image, NavigationNextButton.C_Rect, new Rectangle(0, 0, next_image.Width, next_image.Height), GraphicsUnit.Pixel);
					if (is_dispose)
					{
						next_image.Dispose();
					}
				}

				#endregion

				#endregion

				// Returning here keeps the side-bar branches below from also running for a top or
				// bottom bar.
				return;
			}

			#endregion

			#region TabControlPlusTabBarAlignments_Left

			// On a left bar, a vertical item layout gives up and down arrows. Otherwise the same
			// left and right arrows as the horizontal bar are used.
			if (TabBarAlignment == TabControlPlusTabBarAlignments.Left)
			{
				#region 垂直布局标签

				if (TabItemVerticalLayout)
				{
					#region 上侧导航按钮

					#region 导航按钮背景

					if (NavigationPrevButton.Style == TabControlPlusNavigationButtonStyles.Default)
					{
						// This is an upward triangle with its tip at the middle of the top edge.
						// For (0,0) sized 20×30 the points are (10,0), (0,30) and (20,30).
						PointF[] arrow_pts = new PointF[]
						{
							new PointF(NavigationPrevButton.C_Rect.X+NavigationPrevButton.C_Rect.Width/2,NavigationPrevButton.C_Rect.Y),
							new PointF(NavigationPrevButton.C_Rect.X,NavigationPrevButton.C_Rect.Bottom),
							new PointF(NavigationPrevButton.C_Rect.Right,NavigationPrevButton.C_Rect.Bottom),
						};

						SolidBrush nav_back_sb = null,
						nav_arrow_sb = null;
						GetDrawPrevButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

						#region 绘制背景,箭头

						g.FillRectangle(nav_back_sb, NavigationPrevButton.C_Rect);

						SmoothingMode backup_sm = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.FillPolygon(nav_arrow_sb, arrow_pts);
						Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
						ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
						ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
						g.DrawPolygon(nav_arrow_pen, arrow_pts);
						nav_arrow_pen.Dispose();
						g.SmoothingMode = backup_sm;

						#endregion

						nav_back_sb.Dispose();
						nav_arrow_sb.Dispose();
					}
					else
					{
						bool is_dispose = false;
						Image prev_image = null;
						GetDrawPrevButtonImage(ref prev_image, ref is_dispose);
						// The image is rotated 90° clockwise in place so that a horizontally drawn
						// image follows the vertical layout. The 270° turn after drawing puts the
						// same Image object back, which matters when the image is not owned and
						// will be drawn again. Keep the two calls paired.
						prev_image.RotateFlip(RotateFlipType.Rotate90FlipNone);
						g.DrawImage(prev_image, NavigationPrevButton.C_Rect, new Rectangle(0, 0, prev_image.Width, prev_image.Height), GraphicsUnit.Pixel);
						prev_image.RotateFlip(RotateFlipType.Rotate270FlipNone);
						if (is_dispose)
						{
							prev_image.Dispose();
						}
					}

					#endregion

					#endregion

					#region 下侧导航按钮

					#region 导航按钮背景

					if (NavigationNextButton.Style == TabControlPlusNavigationButtonStyles.Default)
					{
						// This is a downward triangle with its tip at the middle of the bottom
						// edge. For (0,0) sized 20×30 the points are (10,30), (0,0) and (20,0).
						PointF[] arrow_pts = new PointF[]
						{
							new PointF(NavigationNextButton.C_Rect.X+NavigationNextButton.C_Rect.Width/2,NavigationNextButton.C_Rect.Bottom),
							new PointF(NavigationNextButton.C_Rect.X,NavigationNextButton.C_Rect.Y),
							new PointF(NavigationNextButton.C_Rect.Right,NavigationNextButton.C_Rect.Y),
						};

						SolidBrush nav_back_sb = null,
						nav_arrow_sb = null;
						GetDrawNextButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

						#region 绘制背景,箭头

						g.FillRectangle(nav_back_sb, NavigationNextButton.C_Rect);

						SmoothingMode backup_sm = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.FillPolygon(nav_arrow_sb, arrow_pts);
						Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
						ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
						ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
						g.DrawPolygon(nav_arrow_pen, arrow_pts);
						nav_arrow_pen.Dispose();
						g.SmoothingMode = backup_sm;

						#endregion

						nav_back_sb.Dispose();
						nav_arrow_sb.Dispose();
					}
					else
					{
						bool is_dispose = false;
						Image next_image = null;
						GetDrawNextButtonImage(ref next_image, ref is_dispose);
						next_image.RotateFlip(RotateFlipType.Rotate90FlipNone);
						g.DrawImage(next_image, NavigationNextButton.C_Rect, new Rectangle(0, 0, next_image.Width, next_image.Height), GraphicsUnit.Pixel);
						next_image.RotateFlip(RotateFlipType.Rotate270FlipNone);
						if (is_dispose)
						{
							next_image.Dispose();
						}
					}

					#endregion

					#endregion
				}

				#endregion

				#region 水平布局标签

				else
				{
					#region 左侧导航按钮

					#region 导航按钮背景

					// With a left bar and no vertical item layout, the buttons are drawn exactly
					// as for a top or bottom bar, including unrotated images.
					if (NavigationPrevButton.Style == TabControlPlusNavigationButtonStyles.Default)
					{
						PointF[] arrow_pts = new PointF[]
						{
							new PointF(NavigationPrevButton.C_Rect.X,NavigationPrevButton.C_Rect.Y+NavigationPrevButton.C_Rect.Height/2),
							new PointF(NavigationPrevButton.C_Rect.Right,NavigationPrevButton.C_Rect.Bottom),
							new PointF(NavigationPrevButton.C_Rect.Right,NavigationPrevButton.C_Rect.Y),
						};

						SolidBrush nav_back_sb = null,
						nav_arrow_sb = null;
						GetDrawPrevButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

						#region 绘制背景,箭头

						g.FillRectangle(nav_back_sb, NavigationPrevButton.C_Rect);

						SmoothingMode backup_sm = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.FillPolygon(nav_arrow_sb, arrow_pts);
						Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
						ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
						ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
						g.DrawPolygon(nav_arrow_pen, arrow_pts);
						nav_arrow_pen.Dispose();
						g.SmoothingMode = backup_sm;

						#endregion

						nav_back_sb.Dispose();
						nav_arrow_sb.Dispose();
					}
					else
					{
						bool is_dispose = false;
						Image prev_image = null;
						GetDrawPrevButtonImage(ref prev_image, ref is_dispose);
						g.DrawImage(prev_image, NavigationPrevButton.C_Rect, new Rectangle(0, 0, prev_image.Width, prev_image.Height), GraphicsUnit.Pixel);
						if (is_dispose)
						{
							prev_image.Dispose();
						}
					}


					#endregion

					#endregion

					#region 右侧导航按钮

					#region 导航按钮背景

					if (NavigationNextButton.Style == TabControlPlusNavigationButtonStyles.Default)
					{
						PointF[] arrow_pts = new PointF[]
						{
							new PointF(NavigationNextButton.C_Rect.Right,NavigationNextButton.C_Rect.Y+NavigationNextButton.C_Rect.Height/2),
							new PointF(NavigationNextButton.C_Rect.X,NavigationNextButton.C_Rect.Bottom),
							new PointF(NavigationNextButton.C_Rect.X,NavigationNextButton.C_Rect.Y),
						};

						SolidBrush nav_back_sb = null,
						nav_arrow_sb = null;
						GetDrawNextButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

						#region 绘制背景,箭头

						g.FillRectangle(nav_back_sb, NavigationNextButton.C_Rect);

						SmoothingMode backup_sm = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.FillPolygon(nav_arrow_sb, arrow_pts);
						Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
						ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
						ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
						g.DrawPolygon(nav_arrow_pen, arrow_pts);
						nav_arrow_pen.Dispose();
						g.SmoothingMode = backup_sm;

						#endregion

						nav_back_sb.Dispose();
						nav_arrow_sb.Dispose();

					}
					else
					{
						bool is_dispose = false;
						Image next_image = null;
						GetDrawNextButtonImage(ref next_image, ref is_dispose);
						g.DrawImage(next_image, NavigationNextButton.C_Rect, new Rectangle(0, 0, next_image.Width, next_image.Height), GraphicsUnit.Pixel);
						if (is_dispose)
						{
							next_image.Dispose();
						}
					}

					#endregion

					#endregion
				}

				#endregion

				// Returning here stops the right-bar branch from running as well.
				return;
			}

			#endregion

			#region TabControlPlusTabBarAlignments_Right

			// The right bar repeats the left-bar logic. It has the same up and down arrows and the
			// same rotate-and-restore step for images in vertical layout.
			if (TabBarAlignment == TabControlPlusTabBarAlignments.Right)
			{
				#region 垂直布局标签

				if (TabItemVerticalLayout)
				{
					#region 上侧导航按钮

					#region 导航按钮背景

					if (NavigationPrevButton.Style == TabControlPlusNavigationButtonStyles.Default)
					{
						PointF[] arrow_pts = new PointF[]
						{
							new PointF(NavigationPrevButton.C_Rect.X+NavigationPrevButton.C_Rect.Width/2,NavigationPrevButton.C_Rect.Y),
							new PointF(NavigationPrevButton.C_Rect.X,NavigationPrevButton.C_Rect.Bottom),
							new PointF(NavigationPrevButton.C_Rect.Right,NavigationPrevButton.C_Rect.Bottom),
						};

						SolidBrush nav_back_sb = null,
						nav_arrow_sb = null;
						GetDrawPrevButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

						#region 绘制背景,箭头

						g.FillRectangle(nav_back_sb, NavigationPrevButton.C_Rect);

						SmoothingMode backup_sm = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.FillPolygon(nav_arrow_sb, arrow_pts);
						Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
						ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
						ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
						g.DrawPolygon(nav_arrow_pen, arrow_pts);
						nav_arrow_pen.Dispose();
						g.SmoothingMode = backup_sm;

						#endregion

						nav_back_sb.Dispose();
						nav_arrow_sb.Dispose();
					}
					else
					{
						bool is_dispose = false;
						Image prev_image = null;
						GetDrawPrevButtonImage(ref prev_image, ref is_dispose);
						// This has the same rotate, draw and rotate-back pairing as on the left
						// bar, so a shared image comes back unchanged.
						prev_image.RotateFlip(RotateFlipType.Rotate90FlipNone);
						g.DrawImage(prev_image, NavigationPrevButton.C_Rect, new Rectangle(0, 0, prev_image.Width, prev_image.Height), GraphicsUnit.Pixel);
						prev_image.RotateFlip(RotateFlipType.Rotate270FlipNone);
						if (is_dispose)
						{
							prev_image.Dispose();
						}
					}

					#endregion

					#endregion

					#region 下侧导航按钮

					#region 导航按钮背景

					if (NavigationNextButton.Style == TabControlPlusNavigationButtonStyles.Default)
					{
						PointF[] arrow_pts = new PointF[]
						{
							new PointF(NavigationNextButton.C_Rect.X+NavigationNextButton.C_Rect.Width/2,NavigationNextButton.C_Rect.Bottom),
							new PointF(NavigationNextButton.C_Rect.X,NavigationNextButton.C_Rect.Y),
							new PointF(NavigationNextButton.C_Rect.Right,NavigationNextButton.C_Rect.Y),
						};

						SolidBrush nav_back_sb = null,
						nav_arrow_sb = null;
						GetDrawNextButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

						#region 绘制背景,箭头

						g.FillRectangle(nav_back_sb, NavigationNextButton.C_Rect);

						SmoothingMode backup_sm = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.FillPolygon(nav_arrow_sb, arrow_pts);
						Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
						ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
						ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
						g.DrawPolygon(nav_arrow_pen, arrow_pts);
						nav_arrow_pen.Dispose();
						g.SmoothingMode = backup_sm;

						#endregion

						nav_back_sb.Dispose();
						nav_arrow_sb.Dispose();
					}
					else
					{
						bool is_dispose = false;
						Image next_image = null;
						GetDrawNextButtonImage(ref next_image, ref is_dispose);
						next_image.RotateFlip(RotateFlipType.Rotate90FlipNone);
						g.DrawImage(next_image, NavigationNextButton.C_Rect, new Rectangle(0, 0, next_image.Width, next_image.Height), GraphicsUnit.Pixel);
						next_image.RotateFlip(RotateFlipType.Rotate270FlipNone);
						if (is_dispose)
						{
							next_image.Dispose();
						}
					}

					#endregion

					#endregion
				}

				#endregion

				#region 水平布局标签

				else
				{
					#region 左侧导航按钮

					#region 导航按钮背景

					// With a right bar and no vertical item layout, the left and right arrows are
					// drawn unrotated.
					if (NavigationPrevButton.Style == TabControlPlusNavigationButtonStyles.Default)
					{
						PointF[] arrow_pts = new PointF[]
						{
							new PointF(NavigationPrevButton.C_Rect.X,NavigationPrevButton.C_Rect.Y+NavigationPrevButton.C_Rect.Height/2),
							new PointF(NavigationPrevButton.C_Rect.Right,NavigationPrevButton.C_Rect.Bottom),
							new PointF(NavigationPrevButton.C_Rect.Right,NavigationPrevButton.C_Rect.Y),
						};

						SolidBrush nav_back_sb = null,
						nav_arrow_sb = null;
						GetDrawPrevButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

						#region 绘制背景,箭头

						g.FillRectangle(nav_back_sb, NavigationPrevButton.C_Rect);

						SmoothingMode backup_sm = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.FillPolygon(nav_arrow_sb, arrow_pts);
						Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
						ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
						ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
						g.DrawPolygon(nav_arrow_pen, arrow_pts);
						nav_arrow_pen.Dispose();
						g.SmoothingMode = backup_sm;

						#endregion

						nav_back_sb.Dispose();
						nav_arrow_sb.Dispose();
					}
					else
					{
						bool is_dispose = false;
						Image prev_image = null;
						GetDrawPrevButtonImage(ref prev_image, ref is_dispose);
						g.DrawImage(prev_image, NavigationPrevButton.C_Rect, new Rectangle(0, 0, prev_image.Width, prev_image.Height), GraphicsUnit.Pixel);
						if (is_dispose)
						{
							prev_image.Dispose();
						}
					}

					#endregion

					#endregion

					#region 右侧导航按钮

					#region 导航按钮背景

					if (NavigationNextButton.Style == TabControlPlusNavigationButtonStyles.Default)
					{
						PointF[] arrow_pts = new PointF[]
						{
							new PointF(NavigationNextButton.C_Rect.Right,NavigationNextButton.C_Rect.Y+NavigationNextButton.C_Rect.Height/2),
							new PointF(NavigationNextButton.C_Rect.X,NavigationNextButton.C_Rect.Bottom),
							new PointF(NavigationNextButton.C_Rect.X,NavigationNextButton.C_Rect.Y),
						};

						SolidBrush nav_back_sb = null,
						nav_arrow_sb = null;
						GetDrawNextButtonColorBrush(ref nav_back_sb, ref nav_arrow_sb);

						#region 绘制背景,箭头

						g.FillRectangle(nav_back_sb, NavigationNextButton.C_Rect);

						SmoothingMode backup_sm = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.FillPolygon(nav_arrow_sb, arrow_pts);
						Pen nav_arrow_pen = new Pen(nav_arrow_sb.Color.GetBrightness() >= 0.5 ?
						ControlPaint.Dark(nav_arrow_sb.Color, 0.1f) :
						ControlPaint.Light(nav_arrow_sb.Color, 0.1f));
						g.DrawPolygon(nav_arrow_pen, arrow_pts);
						nav_arrow_pen.Dispose();
						g.SmoothingMode = backup_sm;

						#endregion

						nav_back_sb.Dispose();
						nav_arrow_sb.Dispose();
					}
					else
					{
						bool is_dispose = false;
						Image next_image = null;
						GetDrawNextButtonImage(ref next_image, ref is_dispose);
						g.DrawImage(next_image, NavigationNextButton.C_Rect, new Rectangle(0, 0, next_image.Width, next_image.Height), GraphicsUnit.Pixel);
						if (is_dispose)
						{
							next_image.Dispose();
						}
					}

					#endregion

					#endregion
				}

				#endregion

				// This is the last alignment case, so control simply falls out of the method after
				// it.
				return;
			}

			#endregion
		}
		#endregion
		#region DrawTabItem

		#region DrawTabItem
		//绘制标签
		private void DrawTabItem(Graphics g)
		{
			#region 无标签页

			//无标签页
			if (TabCount < 1)
			{
				// With no pages there is nothing to draw, and none of the brushes, pens or
				// StringFormat below are created.
				return;
			}

			#endregion

			#region 必要数据

			// This offset is added to the text rectangle's Y only on the unrotated text path in
			// DrawTabItemText.
			int scale_font_top_hiatus = ControlHelper.GetFontTopHiatus(TabItemFont);//缺口

			#region 标签页相关
			// These common brushes start as null and are passed by ref into
			// GetProperty_ItemSolidBrush on every page. Whatever they hold after the loop is
			// disposed once at the end, so they are shared by all pages in this pass.
			SolidBrush tabitem_back_commom_sb_selected = null,//标签背景_通用_选中的(用笔刷)
			tabitem_back_commom_sb_non_selected = null,//标签背景_通用_未选中的(用笔刷)
			tabitem_back_commom_sb_mouse_hover = null,//标签背景_通用_鼠标悬停的(用笔刷)
			tabitem_back_commom_sb_disabled = null,//标签背景_通用_禁用的(用笔刷)

			tabitem_text_commom_sb_selected = null,//标签文本_通用_选中的(用笔刷)
			tabitem_text_commom_sb_non_selected = null,//标签文本_通用_未选中的(用笔刷)
			tabitem_text_commom_sb_mouse_hover = null,//标签文本_通用_鼠标悬停的(用笔刷)
			tabitem_text_commom_sb_disabled = null;//标签文本_通用_禁用的(用笔刷)
			// A single StringFormat serves every page. Its alignment stays fixed for the pass,
			// while DrawTabItemText overwrites Trimming for each page before drawing.
			StringFormat text_sf = new StringFormat()
			{
				Alignment = TabItemTextAlignment,//文本对齐方式
			};
			#endregion
			#region 标签页关闭按钮
			// These close-button brushes and pens live for the whole pass and are disposed after
			// the loop if they are not null.
			SolidBrush tabpage_closebutton_back_sb_target = null,//关闭按钮背景画笔
						tabpage_closebutton_fore_sb_target = null,//关闭按钮前景画笔
						tabpage_closebutton_border_sb_target = null;

			Pen tabpage_closebutton_fore_target_pen = null;
			Pen tabpage_closebutton_close_and_arrow_target_pen = null;
			Pen tabpage_closebutton_border_target_pen = null;
			#endregion
			#endregion

			#region 循环---绘制标签

			// Pages are visited in index order, so a later page paints over an earlier one where
			// their shapes overlap.
			int i = 0;
			while (i < TabCount)//每个标签页
			{
				// Pages whose tab item is not visually shown are skipped. Both the skip path and
				// the normal path must advance i, or the loop never ends.
				if (!GetTabItemVisualStatus(TabPages[i]))
				{
					++i;
					continue;
				}

				TabPagePlus tab_page = TabPages[i];

				#region 必要数据

				#region 标签页的属性指定的背景和文本(用画笔)
				// For each page this is either one of the shared common brushes (flag true) or a
				// brush made just for this page (flag false). The painters dispose it only in the
				// second case.
				SolidBrush tabitem_back_sb_target = null;//标签背景_目标的(用笔刷)
				bool tabitem_back_is_commom_sb_target = false;//标签背景画笔_目标的是否通用

				SolidBrush tabitem_text_sb_target = null;//标签文本_目标的(用笔刷)
				bool tabitem_text_is_commom_sb_target = false;//标签文本画笔_目标的是否通用

				GetProperty_ItemSolidBrush(tab_page,
					ref tabitem_back_commom_sb_selected,
					ref tabitem_back_commom_sb_non_selected,
					ref tabitem_back_commom_sb_mouse_hover,
					ref tabitem_back_commom_sb_disabled,

					ref tabitem_back_sb_target,
					ref tabitem_back_is_commom_sb_target,

					ref tabitem_text_commom_sb_selected,
					ref tabitem_text_commom_sb_non_selected,
					ref tabitem_text_commom_sb_mouse_hover,
					ref tabitem_text_commom_sb_disabled,

					ref tabitem_text_sb_target,
					ref tabitem_text_is_commom_sb_target
					);

				#endregion

				#endregion

				#region 真实需要区域
				// This is the page's P_Rect cut down to the items area. If the page is scrolled
				// fully out of that area, the intersection is empty.
				RectangleF item_clip_bounds_p = new RectangleF(tab_page.P_Rect.X, tab_page.P_Rect.Y, tab_page.P_Rect.Width, tab_page.P_Rect.Height);
				item_clip_bounds_p.Intersect(tabbar_items_c_rect);

				// This is the same cut applied to the content rect C_Rect. The result goes to the
				// icon, text and button painters as their visible bounds.
				RectangleF item_clip_bounds_c = new RectangleF(tab_page.C_Rect.X, tab_page.C_Rect.Y, tab_page.C_Rect.Width, tab_page.C_Rect.Height);
				item_clip_bounds_c.Intersect(tabbar_items_c_rect);

				// The clip is the page's outline path intersected with the items area, so the
				// background cannot spill past the page shape or over the navigation buttons.
				Region paint_region = new Region(tab_page.P_GP);
				paint_region.Intersect(tabbar_items_c_rect);
				g.Clip = paint_region;

				DrawTabItemBackground(g, tab_page, item_clip_bounds_p,
	   tabitem_back_sb_target, tabitem_back_is_commom_sb_target);
				// The content clip is cloned from paint_region and then narrowed to C_Rect, so
				// paint_region itself stays unchanged. Icon, text and buttons therefore draw only
				// inside the content rect and the page shape.
				Region content_region = paint_region.Clone();
				content_region.Intersect(tab_page.C_Rect);
				g.Clip = content_region;

				// Icon, text, custom buttons and close button are drawn in that order, so a later
				// one covers an earlier one where they overlap.
				DrawTabItemIco(g, tab_page, item_clip_bounds_c);
				DrawTabItemText(g, tab_page, item_clip_bounds_c,
				 tabitem_text_sb_target, tabitem_text_is_commom_sb_target, scale_font_top_hiatus, text_sf);

				DrawTabItemCustomButtons(g, tab_page, item_clip_bounds_c);

				DrawTabItemCloseButton(g, tab_page, item_clip_bounds_c,
					tabpage_closebutton_back_sb_target, tabpage_closebutton_fore_sb_target,
					tabpage_closebutton_border_sb_target,
					tabpage_closebutton_fore_target_pen,
					tabpage_closebutton_close_and_arrow_target_pen,
					tabpage_closebutton_border_target_pen);

				// Both regions are created anew for every page, so they are disposed on every
				// iteration.
				content_region.Dispose();
				paint_region.Dispose();
				#endregion

				++i;
			}
			// The shared brushes are disposed only here, after every page is drawn, because the
			// painters leave alone any brush flagged as common.
			if (tabitem_back_commom_sb_selected != null)
				tabitem_back_commom_sb_selected.Dispose();
			if (tabitem_back_commom_sb_non_selected != null)
				tabitem_back_commom_sb_non_selected.Dispose();
			if (tabitem_back_commom_sb_mouse_hover != null)
				tabitem_back_commom_sb_mouse_hover.Dispose();
			if (tabitem_back_commom_sb_disabled != null)
				tabitem_back_commom_sb_disabled.Dispose();

			if (tabitem_text_commom_sb_selected != null)
				tabitem_text_commom_sb_selected.Dispose();
			if (tabitem_text_commom_sb_non_selected != null)
				tabitem_text_commom_sb_non_selected.Dispose();
			if (tabitem_text_commom_sb_mouse_hover != null)
				tabitem_text_commom_sb_mouse_hover.Dispose();
			if (tabitem_text_commom_sb_disabled != null)
				tabitem_text_commom_sb_disabled.Dispose();
			if (text_sf != null)
				text_sf.Dispose();

			if (tabpage_closebutton_back_sb_target != null)
				tabpage_closebutton_back_sb_target.Dispose();
			if (tabpage_closebutton_fore_sb_target != null)
				tabpage_closebutton_fore_sb_target.Dispose();
			if (tabpage_closebutton_border_sb_target != null)
				tabpage_closebutton_border_sb_target.Dispose();
			if (tabpage_closebutton_fore_target_pen != null)
				tabpage_closebutton_fore_target_pen.Dispose();
			if (tabpage_closebutton_close_and_arrow_target_pen != null)
				tabpage_closebutton_close_and_arrow_target_pen.Dispose();
			if (tabpage_closebutton_border_target_pen != null)
				tabpage_closebutton_border_target_pen.Dispose();

			#endregion
		}
		#endregion

		#region DrawTabItemBackground
		//绘制标签背景
		private void DrawTabItemBackground(Graphics g, TabPagePlus tab_page,//绘制标签背景
			RectangleF item_clip_bounds_p,
			SolidBrush tabitem_back_sb, bool tabitem_back_is_commom_sb)
		{
			#region 抗锯齿

			// Fills the page's outline path P_GP with the resolved background brush. The
			// TabItemDrawBackgroundBefore event can cancel this, and the caller's smoothing mode
			// is restored in every case.
			SmoothingMode backup_sm = g.SmoothingMode;
			if (TabItemRoundedAntiAlias)
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
			}

			#endregion

			#region Event:TabItem_DrawBackgroundBefore

			// The event args carry the bar, items-area and page rects plus the visible bounds.
			// Cancel starts false, and a handler may set it to skip the default fill.
			TabItemDrawBackgroundBeforeEventArgs e = new TabItemDrawBackgroundBeforeEventArgs(tab_page, ScaleDpi, g,
	   tabbar_p_rect, tabbar_c_rect, tabbar_items_c_rect,
	   (RectangleF)tab_page.M_Rect, (RectangleF)tab_page.P_Rect, (RectangleF)tab_page.C_Rect,
	   item_clip_bounds_p, false);
			OnTabItemDrawBackgroundBefore(e);
			// If a handler sets Cancel, both the fill and the TabItemDrawBackgroundAfter event are
			// skipped.
			if (!e.Cancel)
			{
				#region 绘制

				g.FillPath(tabitem_back_sb, tab_page.P_GP);

				#endregion

				#region Event:TabItem_DrawBackgroundAfter

				OnTabItemDrawBackgroundAfter(new TabItemDrawBackgroundAfterEventArgs(tab_page, ScaleDpi, g,
		  tabbar_p_rect, tabbar_c_rect, tabbar_items_c_rect,
		  (RectangleF)tab_page.M_Rect, (RectangleF)tab_page.P_Rect, (RectangleF)tab_page.C_Rect,
		  item_clip_bounds_p));

				#endregion
			}
			#endregion

			#region 还原

			g.SmoothingMode = backup_sm;
			// A page-specific brush is released here after use. A common brush is left for
			// DrawTabItem to dispose after the loop.
			if ((!tabitem_back_is_commom_sb) && tabitem_back_sb != null)
			{
				tabitem_back_sb.Dispose();
				tabitem_back_sb = null;
			}
			#endregion
		}

		#endregion
		#region DrawTabItemIco

		//绘制标签图标
		private void DrawTabItemIco(Graphics g, TabPagePlus tab_page, RectangleF item_clipbounds_c)
		{
			// Draws the page icon into Ico_C_Rect and then raises the page's icon-drawn event. It
			// returns at once when GetProperty_ItemIcoVisible reports the icon as hidden.
			if (!GetProperty_ItemIcoVisible(tab_page))
				return;

			#region 必要数据

			#region 标签图标相关
			// This is the visible part of the icon: Ico_C_Rect cut by the page content rect and
			// then by the items area. It is only reported to the event; the drawing itself uses
			// the full Ico_C_Rect and relies on the clip set by the caller.
			RectangleF tabitem_ico_p_rect = new RectangleF(tab_page.Ico_C_Rect.X, tab_page.Ico_C_Rect.Y,
					tab_page.Ico_C_Rect.Width, tab_page.Ico_C_Rect.Height);
			tabitem_ico_p_rect.Intersect(tab_page.C_Rect);
			tabitem_ico_p_rect.Intersect(tabbar_items_c_rect);

			Image ico_image = null;
			bool ico_image_is_dispose = false;
			// ico_image_is_dispose reports whether this method owns the image and must dispose it
			// after drawing.
			GetProperty_ItemIcoImage(tab_page, ref ico_image, ref ico_image_is_dispose);
			#endregion

			#endregion

			#region 将图标绘制到TabControl上
			// A side bar with vertical item layout turns the icon 90° clockwise for drawing and
			// then rotates it back, so an image that is not owned is left as it was found.
			if ((TabBarAlignment == TabControlPlusTabBarAlignments.Left || TabBarAlignment == TabControlPlusTabBarAlignments.Right) && TabItemVerticalLayout)
			{
				ico_image.RotateFlip(RotateFlipType.Rotate90FlipNone);
				g.DrawImage(ico_image, tab_page.Ico_C_Rect, new Rectangle(0, 0, ico_image.Width, ico_image.Height), GraphicsUnit.Pixel);
				ico_image.RotateFlip(RotateFlipType.Rotate270FlipNone);
			}
			else
			{
				g.DrawImage(ico_image, tab_page.Ico_C_Rect, new Rectangle(0, 0, ico_image.Width, ico_image.Height), GraphicsUnit.Pixel);
			}
			#endregion

			#region Event:TabItem_IcoDrawAfter

			// The event is raised on the tab page itself, not on the control, and receives the
			// full and visible icon rects.
			tab_page.OnTabItemIcoDrawAfter(new TabItemIcoDrawAfterEventArgs(tab_page, ScaleDpi, g,
	 tabbar_p_rect, tabbar_c_rect, item_clipbounds_c,
	 tab_page.Ico_M_Rect, tab_page.Ico_C_Rect,
	 tabitem_ico_p_rect));

			#endregion

			#region 还原

			// The image is disposed only when the getter marked it as owned.
			if (ico_image_is_dispose && ico_image != null)
			{
				ico_image.Dispose();
				ico_image = null;
			}
			#endregion
		}

		#endregion
		#region DrawTabItemText

		//绘制标签文本
		private void DrawTabItemText(Graphics g, TabPagePlus tab_page, RectangleF item_clipbounds_c, SolidBrush tabitem_text_sb, bool tabitem_text_is_commom_sb,
				int scale_font_top_hiatus, StringFormat text_sf)
		{

			// There are three cases. Horizontal text in a vertical side item is rotated; vertical
			// text uses the pre-laid-out string; everything else is drawn normally with the top
			// offset. In each case the page brush is disposed afterwards unless it is a common
			// one.
			if ((TabBarAlignment == TabControlPlusTabBarAlignments.Left || TabBarAlignment == TabControlPlusTabBarAlignments.Right) && TabItemVerticalLayout)
			{
				if (!tab_page.TabItemTextVerticalLayout)//横排标签页文本
				{
					if (tab_page.Text_C_Rect.Width > 0)
					{
						#region 绘制文本
						text_sf.Trimming = tab_page.TabItemTextEllipsisCharacter ? StringTrimming.EllipsisCharacter : StringTrimming.None;
						// The origin moves to the top-right corner of Text_C_Rect and the axes
						// turn 90° clockwise, so text runs downward. For a Text_C_Rect at (10,40)
						// sized 16×60, the origin becomes (26,40) and the layout rect is 60×16.
						g.TranslateTransform(tab_page.Text_C_Rect.Right, tab_page.Text_C_Rect.Y);
						g.RotateTransform(90);
						// Width and height are swapped because the layout rect is measured in the
						// rotated axes, where the rect's height becomes the run length of the
						// text.
						g.DrawString(
							tab_page.Text,
							TabItemFont,
							tabitem_text_sb,
							new RectangleF(0, 0,
							tab_page.Text_C_Rect.Height, tab_page.Text_C_Rect.Width
							),
							text_sf);
						// This resets the transform to identity rather than to any earlier state,
						// so later drawing in this pass uses untransformed coordinates.
						g.ResetTransform();
						#endregion
					}
				}
				else//竖排标签页文本
				{
					// Vertical text draws TextVerticalLayoutTmp straight into Text_C_Rect. It is
					// guarded on Height, since height is the length available to text running
					// down.
					if (tab_page.Text_C_Rect.Height > 0)
					{
						#region 绘制文本

						text_sf.Trimming = StringTrimming.None;
						g.DrawString(tab_page.TextVerticalLayoutTmp, TabItemFont, tabitem_text_sb, tab_page.Text_C_Rect);
						#endregion
					}
				}
			}
			else
			{
				if (tab_page.Text_C_Rect.Width > 0)
				{
					#region 绘制文本

					// Trimming is set for each page because the StringFormat is shared. With
					// EllipsisCharacter off, overlong text is cut without an ellipsis.
					text_sf.Trimming = tab_page.TabItemTextEllipsisCharacter ? StringTrimming.EllipsisCharacter : StringTrimming.None;
					// Only the Y position moves down by scale_font_top_hiatus; the height is left
					// as Text_C_Rect.Height.
					g.DrawString(
						tab_page.Text,
						TabItemFont,
						tabitem_text_sb,
						new RectangleF(tab_page.Text_C_Rect.X, tab_page.Text_C_Rect.Y + scale_font_top_hiatus,
						tab_page.Text_C_Rect.Width, tab_page.Text_C_Rect.Height), text_sf);
					#endregion
				}
			}

			#region 还原

			// As in the background painter, only a page-specific text brush is disposed here;
			// shared ones are released by DrawTabItem.
			if ((!tabitem_text_is_commom_sb) && tabitem_text_sb != null)
			{
				tabitem_text_sb.Dispose();
				tabitem_text_sb = null;
			}

			#endregion
		}

		#endregion

		#endregion
		#endregion
	}
	#endregion 
	#endregion 
	#endregion
}
