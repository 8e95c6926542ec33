/*
 * Computes the tab bar's layout geometry at the current DPI scale, multiplying every configured
 * size and margin by ScaleDpi and rounding up. UpdateEveryOneTabItemSize measures each page's text
 * and stores three sizes on that page: Text_C_Size, Rect_C_Size and Picker_Text_Size. It builds
 * them from the page's padding, its icon, its close button and its custom buttons.
 * UpdateTabBarRectangle then splits the client area into five regions: the bar's outer and inner
 * rectangles, a global custom button block at the far end of the inner area, a navigation block
 * just before it, and the remaining item strip. Its overflow test reads the Rect_C_Size values
 * written by the first method, so item sizes must be refreshed before the bar rectangles whenever
 * text, fonts or item properties change.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Security.Permissions;
using QUASAREL.ComplexityPropertys;

namespace QUASAREL
{
    public partial class TabControlPlus : DpiControl
    {
        /// <summary>
        /// 根据TabItemSize、TabItemIcoSize、TabItemCloseButtonSize、ItemAutoWidth、ItemAutoWidthMin、ItemLeftPadding、ItemRightPadding、ItemIcoVisible、ItemColseVisible更新每个标签项的大小
        /// </summary>
        void UpdateEveryOneTabItemSize()
        {
            // A window device context and a Graphics over it are obtained once, so text can be
            // measured outside a paint event. The same Graphics serves every page in the loop.
            // Both are released only after the last page has been measured.
            IntPtr hDC = IntPtr.Zero;
            Graphics g = null;
            ControlHelper.GetWindowClientGraphics(this.Handle, out g, out hDC);

            // The value from ControlHelper.GetFontTopHiatus is added to the font height, giving
            // the text box height used for every page in every orientation. For example, a 17 px
            // font with a 3 px gap gives textHeight 20.
            int topPadding = ControlHelper.GetFontTopHiatus(TabItemFont);
            int textHeight = TabItemFont.Height + topPadding;

            // These locals are reassigned for each page inside the loop. Only the three scaled
            // sizes declared alongside them stay constant across pages, because TabItemSize,
            // TabItemIcoSize and TabItemCloseButtonSize are read from the control rather than per
            // page.
            bool itemAutoWidth = false;
            int itemAutoWidthMin = 0;
            // Size.Ceiling rounds each scaled dimension up. For example, a 100x30 item at ScaleDpi
            // 1.25 becomes 125x38, since 37.5 rounds up to 38.
            Size tabItemSize = Size.Ceiling(new SizeF(TabItemSize.Width * ScaleDpi, TabItemSize.Height * ScaleDpi));
            int itemLeftPadding = 0;
            int itemRightPadding = 0;
            int itemWidth = 0;
            bool itemIcoVisible = false;
            Size tabItemIcoSize = Size.Ceiling(new SizeF(TabItemIcoSize.Width * ScaleDpi, TabItemIcoSize.Height * ScaleDpi));
            int tabItemIcoLeftMargin = 0;
            int tabItemIcoRightMargin = 0;
            int ico_plus_space_width = 0;
            bool itemColseVisible = false;
            Size tabItemCloseButtonSize = Size.Ceiling(new SizeF(TabItemCloseButtonSize.Width * ScaleDpi, TabItemCloseButtonSize.Height * ScaleDpi));
            int tabItemCloseButtonLeftMargin = 0;
            int tabItemCloseButtonRightMargin = 0;
            int colsebutton_plus_space_width = 0;
            int itemCustomButtonWidth = 0;

            // Each page is sized independently of the others. With no pages, nothing is written
            // and the method only acquires and releases the device context.
            for (int i = 0; i < this.TabCount; i++)
            {
                TabPagePlus tabpage = TabPages[i];

                // Auto width, its minimum, the paddings and the icon and close visibility come
                // from GetProperty_* accessors that take the page. The icon and close-button
                // margins are read from control-wide properties, so those are the same for every
                // page.
                itemAutoWidth = GetProperty_ItemAutoWidth(tabpage);
                itemAutoWidthMin = (int)Math.Ceiling(GetProperty_ItemAutoWidthMin(tabpage) * ScaleDpi);
                itemLeftPadding = (int)Math.Ceiling(GetProperty_ItemLeftPadding(tabpage) * ScaleDpi);
                itemRightPadding = (int)Math.Ceiling(GetProperty_ItemRightPadding(tabpage) * ScaleDpi);
                itemIcoVisible = GetProperty_ItemIcoVisible(tabpage);
                tabItemIcoLeftMargin = (int)Math.Ceiling(TabItemIcoLRMargin.Left * ScaleDpi);
                tabItemIcoRightMargin = (int)Math.Ceiling(TabItemIcoLRMargin.Right * ScaleDpi);
                itemColseVisible = GetProperty_ItemColseVisible(tabpage);
                tabItemCloseButtonLeftMargin = (int)Math.Ceiling(TabItemCloseButtonLRMargin.Left * ScaleDpi);
                tabItemCloseButtonRightMargin = (int)Math.Ceiling(TabItemCloseButtonLRMargin.Right * ScaleDpi);
                // The total is reset for each page so one page's buttons never carry into the
                // next. Only visible custom buttons add their scaled left margin, width and right
                // margin. For example, two visible 16 px buttons with 2 px margins each at scale 1
                // contribute 20 + 20 = 40.
                itemCustomButtonWidth = 0;
                foreach (TabItemCustomButton custombutton in tabpage.TabItemCustomButtons)
                {
                    if (custombutton.Visible)
                    {
                        Size custombuttonsize = Size.Ceiling(new SizeF(custombutton.Size.Width * ScaleDpi, custombutton.Size.Height * ScaleDpi));
                        int custombuttonLRMarginleft = (int)Math.Ceiling(custombutton.LRMargin.Left * ScaleDpi);
                        int custombuttonLRMarginright = (int)Math.Ceiling(custombutton.LRMargin.Right * ScaleDpi);

                        itemCustomButtonWidth += custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright;
                    }
                }

                // The icon and close button reserve horizontal space only when visible on this
                // page. When hidden they contribute zero, and that room goes to the text box.
                ico_plus_space_width = 0;
                if (itemIcoVisible)
                {
                    ico_plus_space_width = tabItemIcoLeftMargin + tabItemIcoSize.Width + tabItemIcoRightMargin;
                }

                colsebutton_plus_space_width = 0;
                if (itemColseVisible)
                {
                    colsebutton_plus_space_width = tabItemCloseButtonLeftMargin + tabItemCloseButtonSize.Width + tabItemCloseButtonRightMargin;
                }

                // Picker_Text_Size is measured with Picker.ItemFont rather than TabItemFont,
                // regardless of alignment. Passing int.MaxValue as the layout width keeps
                // MeasureString from wrapping, so the result is a single-line extent.
                tabpage.Picker_Text_Size = Size.Ceiling(g.MeasureString(tabpage.Text, Picker.ItemFont, int.MaxValue));

                //Top||Bottom
                if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Top || this.TabBarAlignment == TabControlPlusTabBarAlignments.Bottom)
                {
                    // In auto width mode, the item grows to fit its measured text plus every
                    // reserved part, but never falls below itemAutoWidthMin. For example, with
                    // padding 8+8, a 20 px icon slot, 60 px of text and no buttons, the sum is 96.
                    // With a minimum of 120 the item width becomes 120.
                    if (itemAutoWidth)
                    {
                        int text_width = Size.Ceiling(g.MeasureString(tabpage.Text, this.TabItemFont, int.MaxValue)).Width;
                        itemWidth = Math.Max(itemAutoWidthMin, itemLeftPadding + ico_plus_space_width + text_width + itemCustomButtonWidth + colsebutton_plus_space_width + itemRightPadding);

                        // Text_C_Size takes whatever width remains after the reserved parts, so
                        // when the minimum wins the extra room goes to the text box. In the
                        // example, 120 − 8 − 20 − 8 gives 84. Rect_C_Size removes only the two
                        // paddings (104 here) and uses the scaled TabItemSize height.
                        tabpage.Text_C_Size = new SizeF(itemWidth - itemLeftPadding - ico_plus_space_width - itemCustomButtonWidth - colsebutton_plus_space_width - itemRightPadding, textHeight);
                        tabpage.Rect_C_Size = new Size(itemWidth - itemLeftPadding - itemRightPadding, tabItemSize.Height);
                    }
                    else
                    {
                        // A TabItemFixedWidth of −1 selects the control-wide scaled TabItemSize
                        // width. Any other value is scaled by ScaleDpi and used for this page
                        // alone.
                        itemWidth = tabpage.TabItemFixedWidth == -1 ? tabItemSize.Width : (int)Math.Ceiling(tabpage.TabItemFixedWidth * ScaleDpi);

                        // Math.Max clamps the text width at zero when the reserved parts exceed
                        // the item width. Rect_C_Size below subtracts only the paddings and is not
                        // clamped.
                        int text_width = Math.Max(0, itemWidth - itemLeftPadding - ico_plus_space_width - itemCustomButtonWidth - colsebutton_plus_space_width - itemRightPadding);
                        tabpage.Text_C_Size = new SizeF(text_width, textHeight);
                        tabpage.Rect_C_Size = new Size(itemWidth - itemLeftPadding - itemRightPadding, tabItemSize.Height);
                    }
                }
                //Left||Right
                else if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Left || this.TabBarAlignment == TabControlPlusTabBarAlignments.Right)
                {
                    // For Left and Right bars with TabItemVerticalLayout, UpdateTabBarRectangle
                    // makes the bar as thick as the item height. Item widths therefore run along
                    // the bar's length. The sizing rules match Top and Bottom except for how
                    // vertical text is measured.
                    if (this.TabItemVerticalLayout)
                    {
                        if (itemAutoWidth)
                        {
                            #region 计算TAB标签项文字宽度
                            int text_width = 0;
                            // Vertically laid-out text is not measured; each character is counted
                            // as one textHeight. For example, a 4-character title with textHeight
                            // 20 is 80 long.
                            if (tabpage.TabItemTextVerticalLayout)//垂直排版
                            {
                                text_width = tabpage.Text.Length * textHeight;
                            }
                            else
                            {
                                text_width = Size.Ceiling(g.MeasureString(tabpage.Text, this.TabItemFont, int.MaxValue)).Width;
                            }
                            #endregion
                            itemWidth = Math.Max(itemAutoWidthMin, itemLeftPadding + ico_plus_space_width + text_width + itemCustomButtonWidth + colsebutton_plus_space_width + itemRightPadding);

                            tabpage.Text_C_Size = new SizeF(itemWidth - itemLeftPadding - ico_plus_space_width - itemCustomButtonWidth - colsebutton_plus_space_width - itemRightPadding, textHeight);
                            tabpage.Rect_C_Size = new Size(itemWidth - itemLeftPadding - itemRightPadding, tabItemSize.Height);
                        }
                        else
                        {
                            itemWidth = tabpage.TabItemFixedWidth == -1 ? tabItemSize.Width : (int)Math.Ceiling(tabpage.TabItemFixedWidth * ScaleDpi);

                            int text_width = Math.Max(0, itemWidth - itemLeftPadding - ico_plus_space_width - itemCustomButtonWidth - colsebutton_plus_space_width - itemRightPadding);
                            tabpage.Text_C_Size = new SizeF(text_width, textHeight);
                            tabpage.Rect_C_Size = new Size(itemWidth - itemLeftPadding - itemRightPadding, tabItemSize.Height);
                        }
                    }
                    else
                    {
                        // Without vertical layout, items are stacked in a column exactly as wide
                        // as the scaled TabItemSize. In this case both auto width and
                        // TabItemFixedWidth are ignored, and text gets whatever the reserved parts
                        // leave.
                        itemWidth = tabItemSize.Width;

                        int text_width = Math.Max(0, itemWidth - itemLeftPadding - ico_plus_space_width - itemCustomButtonWidth - colsebutton_plus_space_width - itemRightPadding);
                        tabpage.Text_C_Size = new SizeF(text_width, textHeight);
                        tabpage.Rect_C_Size = new Size(itemWidth - itemLeftPadding - itemRightPadding, tabItemSize.Height);
                    }
                }
            }

            // The Graphics is disposed before ReleaseDC hands the window DC back, the reverse of
            // the order in which they were obtained.
            g.Dispose();
            g = null;

            NativeMethods.ReleaseDC(this.Handle, hDC);
        }

        /// <summary>
        /// 根据TabBarAlignment、TabBarPadding、TabItemSize、GlobalCustomButttons、导航按钮更新标签栏各区域的位置和大小
        /// </summary>
        void UpdateTabBarRectangle()
        {
            // Every region is rebuilt from scratch on each call in a fixed order. The order is bar
            // rectangles, then global buttons, then navigation, then the overflow check, then the
            // item strip. Each later step reads rectangles written by the earlier ones. For Top
            // and Bottom bars the TabBarPadding sides apply as named. For Left and Right bars, Top
            // and Bottom padding are applied across the bar's thickness (x), and Left and Right
            // padding along its length (y).
            Size tabItemSize = Size.Ceiling(new SizeF(TabItemSize.Width * ScaleDpi, TabItemSize.Height * ScaleDpi));
            int padding_top = (int)Math.Ceiling(TabBarPadding.Top * ScaleDpi);
            int padding_bottom = (int)Math.Ceiling(TabBarPadding.Bottom * ScaleDpi);
            int padding_left = (int)Math.Ceiling(TabBarPadding.Left * ScaleDpi);
            int padding_right = (int)Math.Ceiling(TabBarPadding.Right * ScaleDpi);

            //根据TabBarAlignment、TabBarPadding、TabItemSize
            if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Top)
            {
                // tabbar_p_rect is the whole bar including padding and spans the full client
                // width. tabbar_c_rect is the inner area shared by items and buttons. For example,
                // padding top 4, bottom 4, left 6 and right 6 with a 30 px item height give a bar
                // 38 tall. The inner rect then sits at (6, 4) with width ClientWidth − 12.
                this.tabbar_p_rect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, padding_top + tabItemSize.Height + padding_bottom);
                this.tabbar_c_rect = new Rectangle(padding_left, padding_top, this.ClientRectangle.Width - padding_left - padding_right, tabItemSize.Height);
            }
            else if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Bottom)
            {
                // A Bottom bar is anchored to the client's bottom edge. Because the inner Y is
                // Bottom − padding_top − item height, padding_top ends up below the items and
                // padding_bottom above them, the mirror of a Top bar.
                this.tabbar_p_rect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Bottom - padding_bottom - tabItemSize.Height - padding_top, this.ClientRectangle.Width, padding_top + tabItemSize.Height + padding_bottom);
                this.tabbar_c_rect = new Rectangle(padding_left, this.ClientRectangle.Bottom - padding_top - tabItemSize.Height, this.ClientRectangle.Width - padding_left - padding_right, tabItemSize.Height);
            }
            else if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Left)
            {
                // With vertical layout the bar is as thick as the item height, because the item's
                // width runs down the bar. Otherwise it is as thick as the item width, and items
                // stack in a column.
                if (this.TabItemVerticalLayout)
                {
                    this.tabbar_p_rect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, padding_top + tabItemSize.Height + padding_bottom, this.ClientRectangle.Height);
                    this.tabbar_c_rect = new Rectangle(padding_top, padding_left, tabItemSize.Height, this.ClientRectangle.Height - padding_left - padding_right);
                }
                else
                {
                    this.tabbar_p_rect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, padding_top + tabItemSize.Width + padding_bottom, this.ClientRectangle.Height);
                    this.tabbar_c_rect = new Rectangle(padding_top, padding_left, tabItemSize.Width, this.ClientRectangle.Height - padding_left - padding_right);
                }
            }
            else if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Right)
            {
                if (this.TabItemVerticalLayout)
                {
                    // A Right bar mirrors Left. It is anchored to the client's right edge, with
                    // padding_top as the gap between the inner area and that edge and
                    // padding_bottom on the side facing the content.
                    this.tabbar_p_rect = new Rectangle(this.ClientRectangle.Right - padding_top - tabItemSize.Height - padding_bottom, this.ClientRectangle.Y, padding_top + tabItemSize.Height + padding_bottom, this.ClientRectangle.Height);
                    this.tabbar_c_rect = new Rectangle(this.ClientRectangle.Right - padding_top - tabItemSize.Height, padding_left, tabItemSize.Height, this.ClientRectangle.Height - padding_left - padding_right);
                }
                else
                {
                    this.tabbar_p_rect = new Rectangle(this.ClientRectangle.Right - padding_top - tabItemSize.Width - padding_bottom, this.ClientRectangle.Y, padding_top + tabItemSize.Width + padding_bottom, this.ClientRectangle.Height);
                    this.tabbar_c_rect = new Rectangle(this.ClientRectangle.Right - padding_top - tabItemSize.Width, padding_left, tabItemSize.Width, this.ClientRectangle.Height - padding_left - padding_right);
                }
            }

             //自定义按钮集合（TAB右侧上靠右布局（当标签栏位置为 Left||Right时，按照纵向右上靠下布局））
            #region 根据GlobalCustomButttons、tabBarTab.tabbar_c_rect
            if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Top || this.TabBarAlignment == TabControlPlusTabBarAlignments.Bottom)
            {
                // The global buttons form one block flush with the inner rect's right end. This
                // first pass totals each visible button's scaled margins and width, so the block's
                // left edge is known before any button is placed.
                int globalbuttons_width = 0;
                #region 计算总大小
                for (int i = GlobalCustomButttons.Count - 1; i > -1; i--)
                {
                    TabControlPlusGlobalCustomButtton custombutton = GlobalCustomButttons[i];
                    if (custombutton.Visible)
                    {
                        Size custombuttonsize = Size.Ceiling(new SizeF(custombutton.Size.Width * ScaleDpi, custombutton.Size.Height * ScaleDpi));
                        int custombuttonLRMarginleft = (int)Math.Ceiling(custombutton.LRMargin.Left * ScaleDpi);
                        int custombuttonLRMarginright = (int)Math.Ceiling(custombutton.LRMargin.Right * ScaleDpi);

                        globalbuttons_width += custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright;
                    }
                }
                #endregion

                // With no visible global buttons the block has zero width at the inner right edge.
                // The navigation block and the item strip then extend to that edge.
                this.tabbar_globalcustombuttton_c_rect = new Rectangle(this.tabbar_c_rect.Right - globalbuttons_width, this.tabbar_c_rect.Y, globalbuttons_width, this.tabbar_c_rect.Height);

                // Buttons are placed left to right while the list is walked from the last index
                // down. The last entry in GlobalCustomButttons therefore ends up leftmost, and the
                // first entry sits at the far right. Hidden buttons get empty rectangles, so they
                // take no space.
                float globalbutton_left = this.tabbar_globalcustombuttton_c_rect.X;
                for (int i = GlobalCustomButttons.Count - 1; i > -1; i--)
                {
                    TabControlPlusGlobalCustomButtton custombutton = GlobalCustomButttons[i];
                    if (custombutton.Visible)
                    {
                        Size custombuttonsize = Size.Ceiling(new SizeF(custombutton.Size.Width * ScaleDpi, custombutton.Size.Height * ScaleDpi));
                        int custombuttonLRMarginleft = (int)Math.Ceiling(custombutton.LRMargin.Left * ScaleDpi);
                        int custombuttonLRMarginright = (int)Math.Ceiling(custombutton.LRMargin.Right * ScaleDpi);

                        // M_Rect covers the margins plus the button, and C_Rect covers only the
                        // button, offset by the left margin. Both are centred vertically in the
                        // block with float division. For example, a 30 px block and a 15 px button
                        // give a Y offset of 7.5.
                        custombutton.M_Rect = new RectangleF(globalbutton_left, this.tabbar_globalcustombuttton_c_rect.Y + (this.tabbar_globalcustombuttton_c_rect.Height - custombuttonsize.Height) / 2.0f, custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright, custombuttonsize.Height);
                        custombutton.C_Rect = new RectangleF(custombutton.M_Rect.X + custombuttonLRMarginleft, custombutton.M_Rect.Y, custombuttonsize.Width, custombuttonsize.Height);

                        globalbutton_left = custombutton.M_Rect.Right;
                    }
                    else
                    {
                        custombutton.M_Rect = RectangleF.Empty;
                        custombutton.C_Rect = RectangleF.Empty;
                    }
                }
            }
            else if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Left || this.TabBarAlignment == TabControlPlusTabBarAlignments.Right)
            {
                if (this.TabItemVerticalLayout)
                {
                    // In vertical layout on a side bar, the global buttons stack at the bottom of
                    // the inner rect. Each button's width and LR margins run along y, so the same
                    // kind of total becomes the block's height rather than its width.
                    int globalbuttons_height = 0;
                    #region 计算总大小
                    for (int i = GlobalCustomButttons.Count - 1; i > -1; i--)
                    {
                        TabControlPlusGlobalCustomButtton custombutton = GlobalCustomButttons[i];
                        if (custombutton.Visible)
                        {
                            Size custombuttonsize = Size.Ceiling(new SizeF(custombutton.Size.Width * ScaleDpi, custombutton.Size.Height * ScaleDpi));
                            int custombuttonLRMarginleft = (int)Math.Ceiling(custombutton.LRMargin.Left * ScaleDpi);
                            int custombuttonLRMarginright = (int)Math.Ceiling(custombutton.LRMargin.Right * ScaleDpi);

                            globalbuttons_height += custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright;
                        }
                    }
                    #endregion

                    // The block is as wide as the item height, which equals the bar thickness in
                    // this layout, and it sits flush with the inner rect's bottom.
                    this.tabbar_globalcustombuttton_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Bottom - globalbuttons_height, tabItemSize.Height, globalbuttons_height);

                    float globalbutton_top = this.tabbar_globalcustombuttton_c_rect.Y;
                    for (int i = GlobalCustomButttons.Count - 1; i > -1; i--)
                    {
                        TabControlPlusGlobalCustomButtton custombutton = GlobalCustomButttons[i];
                        if (custombutton.Visible)
                        {
                            Size custombuttonsize = Size.Ceiling(new SizeF(custombutton.Size.Width * ScaleDpi, custombutton.Size.Height * ScaleDpi));
                            int custombuttonLRMarginleft = (int)Math.Ceiling(custombutton.LRMargin.Left * ScaleDpi);
                            int custombuttonLRMarginright = (int)Math.Ceiling(custombutton.LRMargin.Right * ScaleDpi);

                            // Each button is turned. Its configured height becomes its x extent,
                            // and its margins plus width become its y extent, centred horizontally
                            // in the block. The left margin becomes a top offset for C_Rect.
                            // Walking from the last index down puts the last button at the top of
                            // the block.
                            custombutton.M_Rect = new RectangleF(this.tabbar_globalcustombuttton_c_rect.X + (this.tabbar_globalcustombuttton_c_rect.Width - custombuttonsize.Height) / 2.0f, globalbutton_top, custombuttonsize.Height, custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright);
                            custombutton.C_Rect = new RectangleF(custombutton.M_Rect.X, custombutton.M_Rect.Y + custombuttonLRMarginleft, custombuttonsize.Height, custombuttonsize.Width);

                            globalbutton_top = custombutton.M_Rect.Bottom;
                        }
                        else
                        {
                            custombutton.M_Rect = RectangleF.Empty;
                            custombutton.C_Rect = RectangleF.Empty;
                        }
                    }
                }
                else
                {
                    // Without vertical layout, the global buttons sit side by side in a row one
                    // item high at the bottom-right of the inner rect. They are placed with the
                    // same reversed walk as for Top and Bottom bars.
                    int globalbuttons_width = 0;
                    #region 计算总大小
                    for (int i = GlobalCustomButttons.Count - 1; i > -1; i--)
                    {
                        TabControlPlusGlobalCustomButtton custombutton = GlobalCustomButttons[i];
                        if (custombutton.Visible)
                        {
                            Size custombuttonsize = Size.Ceiling(new SizeF(custombutton.Size.Width * ScaleDpi, custombutton.Size.Height * ScaleDpi));
                            int custombuttonLRMarginleft = (int)Math.Ceiling(custombutton.LRMargin.Left * ScaleDpi);
                            int custombuttonLRMarginright = (int)Math.Ceiling(custombutton.LRMargin.Right * ScaleDpi);

                            globalbuttons_width += custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright;
                        }
                    }
                    #endregion

                    // The block height is always the item height, even when no button is visible
                    // and its width is zero. The item strip calculation for this layout relies on
                    // that height to reserve the bottom row.
                    this.tabbar_globalcustombuttton_c_rect = new Rectangle(this.tabbar_c_rect.Right - globalbuttons_width, this.tabbar_c_rect.Bottom - tabItemSize.Height, globalbuttons_width, tabItemSize.Height);

                    float globalbutton_left = this.tabbar_globalcustombuttton_c_rect.X;
                    for (int i = GlobalCustomButttons.Count - 1; i > -1; i--)
                    {
                        TabControlPlusGlobalCustomButtton custombutton = GlobalCustomButttons[i];
                        if (custombutton.Visible)
                        {
                            Size custombuttonsize = Size.Ceiling(new SizeF(custombutton.Size.Width * ScaleDpi, custombutton.Size.Height * ScaleDpi));
                            int custombuttonLRMarginleft = (int)Math.Ceiling(custombutton.LRMargin.Left * ScaleDpi);
                            int custombuttonLRMarginright = (int)Math.Ceiling(custombutton.LRMargin.Right * ScaleDpi);

                            custombutton.M_Rect = new RectangleF(globalbutton_left, this.tabbar_globalcustombuttton_c_rect.Y + (this.tabbar_globalcustombuttton_c_rect.Height - custombuttonsize.Height) / 2.0f, custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright, custombuttonsize.Height);
                            custombutton.C_Rect = new RectangleF(custombutton.M_Rect.X + custombuttonLRMarginleft, custombutton.M_Rect.Y, custombuttonsize.Width, custombuttonsize.Height);

                            globalbutton_left = custombutton.M_Rect.Right;
                        }
                        else
                        {
                            custombutton.M_Rect = RectangleF.Empty;
                            custombutton.C_Rect = RectangleF.Empty;
                        }
                    }
                }
            }
            #endregion

            //导航按钮
            #region 导航按钮(导航按钮位于全局自定义按钮的左侧或上方)
            if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Top || this.TabBarAlignment == TabControlPlusTabBarAlignments.Bottom)
            {
                //计算导航按钮区域
                if (NavigationVisible)
                {
                    // Navigation sizes are computed only when NavigationVisible is set. The prev
                    // and next buttons sit side by side directly left of the global block. For
                    // example, each button 20 px wide with 2 px margins on both sides gives
                    // nscwidth 24 + 24 = 48.
                    Size npbsize = Size.Ceiling(new SizeF(NavigationPrevButton.Size.Width * ScaleDpi, NavigationPrevButton.Size.Height * ScaleDpi));
                    int npblmarginleft = (int)Math.Ceiling(NavigationPrevButton.LRMargin.Left * ScaleDpi);
                    int npblmarginright = (int)Math.Ceiling(NavigationPrevButton.LRMargin.Right * ScaleDpi);

                    Size nnbsize = Size.Ceiling(new SizeF(NavigationNextButton.Size.Width * ScaleDpi, NavigationNextButton.Size.Height * ScaleDpi));
                    int nnblmarginleft = (int)Math.Ceiling(NavigationNextButton.LRMargin.Left * ScaleDpi);
                    int nnblmarginright = (int)Math.Ceiling(NavigationNextButton.LRMargin.Right * ScaleDpi);

                    int nscwidth = npblmarginleft + npbsize.Width + npblmarginright;
                    nscwidth += nnblmarginleft + nnbsize.Width + nnblmarginright;

                    this.tabbar_navigation_c_rect = new Rectangle(this.tabbar_c_rect.Right - this.tabbar_globalcustombuttton_c_rect.Width - nscwidth, this.tabbar_c_rect.Y, nscwidth, this.tabbar_c_rect.Height);

                    // Prev is placed first, and Next starts at Prev's M_Rect.Right. Vertical
                    // centring here uses integer division, so odd differences round down; for
                    // example, (30 − 15) / 2 gives 7.
                    this.NavigationPrevButton.M_Rect = new Rectangle(this.tabbar_navigation_c_rect.X, this.tabbar_navigation_c_rect.Y + (this.tabbar_navigation_c_rect.Height - npbsize.Height) / 2, npblmarginleft + npbsize.Width + npblmarginright, npbsize.Height);
                    this.NavigationPrevButton.C_Rect = new Rectangle(this.NavigationPrevButton.M_Rect.X + npblmarginleft, this.NavigationPrevButton.M_Rect.Y, npbsize.Width, npbsize.Height);

                    this.NavigationNextButton.M_Rect = new Rectangle(this.NavigationPrevButton.M_Rect.Right, this.tabbar_navigation_c_rect.Y + (this.tabbar_navigation_c_rect.Height - nnbsize.Height) / 2, nnblmarginleft + nnbsize.Width + nnblmarginright, nnbsize.Height);
                    this.NavigationNextButton.C_Rect = new Rectangle(this.NavigationNextButton.M_Rect.X + nnblmarginleft, this.NavigationNextButton.M_Rect.Y, nnbsize.Width, nnbsize.Height);
                }
                else
                {
                    // When navigation is disabled, a zero-width block is still placed at the
                    // global block's left edge, and both button rects are emptied. Any later
                    // subtraction of the navigation width therefore removes nothing.
                    this.tabbar_navigation_c_rect = new Rectangle(this.tabbar_c_rect.Right - this.tabbar_globalcustombuttton_c_rect.Width, this.tabbar_c_rect.Y, 0, this.tabbar_c_rect.Height);

                    this.NavigationPrevButton.M_Rect = Rectangle.Empty;
                    this.NavigationPrevButton.C_Rect = Rectangle.Empty;

                    this.NavigationNextButton.M_Rect = Rectangle.Empty;
                    this.NavigationNextButton.C_Rect = Rectangle.Empty;
                }
            }
            else if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Left || this.TabBarAlignment == TabControlPlusTabBarAlignments.Right)
            {
                if (this.TabItemVerticalLayout)
                {
                    //计算导航按钮区域
                    if (NavigationVisible)
                    {
                        // In vertical layout the pair is stacked directly above the global block,
                        // with Prev on top. Widths and margins run along y and heights along x,
                        // matching the turned global buttons.
                        Size npbsize = Size.Ceiling(new SizeF(NavigationPrevButton.Size.Width * ScaleDpi, NavigationPrevButton.Size.Height * ScaleDpi));
                        int npblmarginleft = (int)Math.Ceiling(NavigationPrevButton.LRMargin.Left * ScaleDpi);
                        int npblmarginright = (int)Math.Ceiling(NavigationPrevButton.LRMargin.Right * ScaleDpi);

                        Size nnbsize = Size.Ceiling(new SizeF(NavigationNextButton.Size.Width * ScaleDpi, NavigationNextButton.Size.Height * ScaleDpi));
                        int nnblmarginleft = (int)Math.Ceiling(NavigationNextButton.LRMargin.Left * ScaleDpi);
                        int nnblmarginright = (int)Math.Ceiling(NavigationNextButton.LRMargin.Right * ScaleDpi);

                        int nscheight = npblmarginleft + npbsize.Width + npblmarginright;
                        nscheight += nnblmarginleft + nnbsize.Width + nnblmarginright;

                        // The block's top is the inner bottom minus the global block height minus
                        // both buttons' lengths, and its width is the bar thickness. For example,
                        // with a 300 px inner rect starting at y 10, a 40 px global block and a 48
                        // px pair, the block starts at y 222 (310 − 40 − 48).
                        this.tabbar_navigation_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Bottom - this.tabbar_globalcustombuttton_c_rect.Height - nscheight, tabItemSize.Height, nscheight);

                        this.NavigationPrevButton.M_Rect = new Rectangle(this.tabbar_navigation_c_rect.X + (this.tabbar_navigation_c_rect.Width - npbsize.Height) / 2, this.tabbar_navigation_c_rect.Y, npbsize.Height, npblmarginleft + npbsize.Width + npblmarginright);
                        this.NavigationPrevButton.C_Rect = new Rectangle(this.NavigationPrevButton.M_Rect.X, this.NavigationPrevButton.M_Rect.Y + npblmarginleft, npbsize.Height, npbsize.Width);

                        this.NavigationNextButton.M_Rect = new Rectangle(this.tabbar_navigation_c_rect.X + (this.tabbar_navigation_c_rect.Width - nnbsize.Height) / 2, this.NavigationPrevButton.M_Rect.Bottom, nnbsize.Height, nnblmarginleft + nnbsize.Width + nnblmarginright);
                        this.NavigationNextButton.C_Rect = new Rectangle(this.NavigationNextButton.M_Rect.X, this.NavigationNextButton.M_Rect.Y + nnblmarginleft, nnbsize.Height, nnbsize.Width);
                    }
                    else
                    {
                        // When disabled, a zero-height block sits at the global block's top edge,
                        // so subtracting the navigation height changes nothing.
                        this.tabbar_navigation_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Bottom - this.tabbar_globalcustombuttton_c_rect.Height, tabItemSize.Height, 0);

                        this.NavigationPrevButton.M_Rect = Rectangle.Empty;
                        this.NavigationPrevButton.C_Rect = Rectangle.Empty;

                        this.NavigationNextButton.M_Rect = Rectangle.Empty;
                        this.NavigationNextButton.C_Rect = Rectangle.Empty;
                    }
                }
                else
                {
                    //计算导航按钮区域
                    if (NavigationVisible)
                    {
                        // In the stacked-column layout the pair shares the bottom row with the
                        // global buttons, placed just to their left. The row's height is the item
                        // height, and the buttons are centred in it as in the Top and Bottom case.
                        Size npbsize = Size.Ceiling(new SizeF(NavigationPrevButton.Size.Width * ScaleDpi, NavigationPrevButton.Size.Height * ScaleDpi));
                        int npblmarginleft = (int)Math.Ceiling(NavigationPrevButton.LRMargin.Left * ScaleDpi);
                        int npblmarginright = (int)Math.Ceiling(NavigationPrevButton.LRMargin.Right * ScaleDpi);

                        Size nnbsize = Size.Ceiling(new SizeF(NavigationNextButton.Size.Width * ScaleDpi, NavigationNextButton.Size.Height * ScaleDpi));
                        int nnblmarginleft = (int)Math.Ceiling(NavigationNextButton.LRMargin.Left * ScaleDpi);
                        int nnblmarginright = (int)Math.Ceiling(NavigationNextButton.LRMargin.Right * ScaleDpi);

                        int nscwidth = npblmarginleft + npbsize.Width + npblmarginright;
                        nscwidth += nnblmarginleft + nnbsize.Width + nnblmarginright;
                        int ns_c_height = tabItemSize.Height;

                        this.tabbar_navigation_c_rect = new Rectangle(this.tabbar_c_rect.Right - this.tabbar_globalcustombuttton_c_rect.Width - nscwidth, this.tabbar_c_rect.Bottom - ns_c_height, nscwidth, ns_c_height);

                        this.NavigationPrevButton.M_Rect = new Rectangle(this.tabbar_navigation_c_rect.X, this.tabbar_navigation_c_rect.Y + (this.tabbar_navigation_c_rect.Height - npbsize.Height) / 2, npblmarginleft + npbsize.Width + npblmarginright, npbsize.Height);
                        this.NavigationPrevButton.C_Rect = new Rectangle(this.NavigationPrevButton.M_Rect.X + npblmarginleft, this.NavigationPrevButton.M_Rect.Y, npbsize.Width, npbsize.Height);

                        this.NavigationNextButton.M_Rect = new Rectangle(this.NavigationPrevButton.M_Rect.Right, this.tabbar_navigation_c_rect.Y + (this.tabbar_navigation_c_rect.Height - nnbsize.Height) / 2, nnblmarginleft + nnbsize.Width + nnblmarginright, nnbsize.Height);
                        this.NavigationNextButton.C_Rect = new Rectangle(this.NavigationNextButton.M_Rect.X + nnblmarginleft, this.NavigationNextButton.M_Rect.Y, nnbsize.Width, nnbsize.Height);
                    }
                    else
                    {
                        // The disabled block has zero height at the inner rect's bottom edge. The
                        // item strip for this layout subtracts only the global block height, so
                        // this block's width and position do not affect it.
                        this.tabbar_navigation_c_rect = new Rectangle(this.tabbar_c_rect.Right - this.tabbar_globalcustombuttton_c_rect.Width, this.tabbar_c_rect.Bottom, tabItemSize.Width, 0);

                        this.NavigationPrevButton.M_Rect = Rectangle.Empty;
                        this.NavigationPrevButton.C_Rect = Rectangle.Empty;

                        this.NavigationNextButton.M_Rect = Rectangle.Empty;
                        this.NavigationNextButton.C_Rect = Rectangle.Empty;
                    }
                }
            }
            #endregion

            //是否显示导航按钮
            #region 检测是否显示导航按钮（当标签栏位置为 Top||Bottom时，检测标签的宽度大于标签栏总宽度-自定义按钮集合的总宽度）
            if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Top || this.TabBarAlignment == TabControlPlusTabBarAlignments.Bottom)
            {
                // This is the overflow check. The total extent of all items is compared with the
                // inner length left after the global block. The first item omits its left margin
                // and the last omits its right margin, so margins count only between items. For
                // example, three items with Rect_C_Size width 80, padding 5+5 and margins 2+2
                // total 92 + 94 + 92 = 278.
                float allItemWidth = 0;
                for (int i = 0; i < this.TabCount; i++)
                {
                    TabPagePlus tabpage = TabPages[i];
                    int itemLeftMargin = (int)Math.Ceiling(GetProperty_ItemLeftMargin(tabpage) * ScaleDpi);
                    int itemRightMargin = (int)Math.Ceiling(GetProperty_ItemRightMargin(tabpage) * ScaleDpi);
                    int itemLeftPadding = (int)Math.Ceiling(GetProperty_ItemLeftPadding(tabpage) * ScaleDpi);
                    int itemRightPadding = (int)Math.Ceiling(GetProperty_ItemRightPadding(tabpage) * ScaleDpi);

                    // A single page takes the first-item branch, so its right margin is still
                    // counted. With two pages, the second takes the last-item branch and no middle
                    // branch runs.
                    if (i == 0)
                    {
                        allItemWidth += (itemLeftPadding + tabpage.Rect_C_Size.Width + itemRightPadding + itemRightMargin);
                    }
                    else if (i == this.TabCount - 1)
                    {
                        allItemWidth += (itemLeftMargin + itemLeftPadding + tabpage.Rect_C_Size.Width + itemRightPadding);
                    }
                    else
                    {
                        allItemWidth += (itemLeftMargin + itemLeftPadding + tabpage.Rect_C_Size.Width + itemRightPadding + itemRightMargin);
                    }
                }

                // tabbar_navigation_visualstatus records whether the items overflow, which is
                // separate from NavigationVisible. NavigationVisible only decides whether the
                // navigation block was sized above. The comparison leaves out the navigation
                // block's own width, and an empty page list never counts as overflowing.
                if (this.TabCount > 0 && allItemWidth > this.tabbar_c_rect.Width - this.tabbar_globalcustombuttton_c_rect.Width)
                {
                    this.tabbar_navigation_visualstatus = true;
                }
                else
                {
                    this.tabbar_navigation_visualstatus = false;
                }
            }
            else if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Left || this.TabBarAlignment == TabControlPlusTabBarAlignments.Right)
            {
                if (this.TabItemVerticalLayout)
                {
                    // Vertically laid-out items are summed with the same margin and padding rules,
                    // but the total is compared with the inner height, because their widths run
                    // down the bar.
                    float allItemWidth = 0;
                    for (int i = 0; i < this.TabCount; i++)
                    {
                        TabPagePlus tabpage = TabPages[i];
                        int itemLeftMargin = (int)Math.Ceiling(GetProperty_ItemLeftMargin(tabpage) * ScaleDpi);
                        int itemRightMargin = (int)Math.Ceiling(GetProperty_ItemRightMargin(tabpage) * ScaleDpi);
                        int itemLeftPadding = (int)Math.Ceiling(GetProperty_ItemLeftPadding(tabpage) * ScaleDpi);
                        int itemRightPadding = (int)Math.Ceiling(GetProperty_ItemRightPadding(tabpage) * ScaleDpi);

                        if (i == 0)
                        {
                            allItemWidth += (itemLeftPadding + tabpage.Rect_C_Size.Width + itemRightPadding + itemRightMargin);
                        }
                        else if (i == this.TabCount - 1)
                        {
                            allItemWidth += (itemLeftMargin + itemLeftPadding + tabpage.Rect_C_Size.Width + itemRightPadding);
                        }
                        else
                        {
                            allItemWidth += (itemLeftMargin + itemLeftPadding + tabpage.Rect_C_Size.Width + itemRightPadding + itemRightMargin);
                        }
                    }

                    if (this.TabCount > 0 && allItemWidth > this.tabbar_c_rect.Height - this.tabbar_globalcustombuttton_c_rect.Height)
                    {
                        this.tabbar_navigation_visualstatus = true;
                    }
                    else
                    {
                        this.tabbar_navigation_visualstatus = false;
                    }
                }
                else
                {
                    // Stacked items add only Rect_C_Size heights and the margins between them. The
                    // left and right paddings are horizontal in this layout, so they do not enter
                    // the vertical total.
                    float allItemHeight = 0;
                    for (int i = 0; i < this.TabCount; i++)
                    {
                        TabPagePlus tabpage = TabPages[i];
                        int itemLeftMargin = (int)Math.Ceiling(GetProperty_ItemLeftMargin(tabpage) * ScaleDpi);
                        int itemRightMargin = (int)Math.Ceiling(GetProperty_ItemRightMargin(tabpage) * ScaleDpi);
                        int itemLeftPadding = (int)Math.Ceiling(GetProperty_ItemLeftPadding(tabpage) * ScaleDpi);
                        int itemRightPadding = (int)Math.Ceiling(GetProperty_ItemRightPadding(tabpage) * ScaleDpi);

                        if (i == 0)
                        {
                            allItemHeight += (tabpage.Rect_C_Size.Height + itemRightMargin);
                        }
                        else if (i == this.TabCount - 1)
                        {
                            allItemHeight += (itemLeftMargin + tabpage.Rect_C_Size.Height);
                        }
                        else
                        {
                            allItemHeight += (itemLeftMargin + tabpage.Rect_C_Size.Height + itemRightMargin);
                        }
                    }


                    // The available height subtracts the global block's height, which in this
                    // layout is always the item height. One full row is therefore reserved before
                    // items are judged to overflow.
                    if (this.TabCount > 0 && allItemHeight > this.tabbar_c_rect.Height - this.tabbar_globalcustombuttton_c_rect.Height)
                    {
                        this.tabbar_navigation_visualstatus = true;
                    }
                    else
                    {
                        this.tabbar_navigation_visualstatus = false;
                    }
                }
            }
            #endregion

            //标签集合（填充在剩余的区域）
            #region 计算标签集合（填充在剩余的区域）
            if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Top || this.TabBarAlignment == TabControlPlusTabBarAlignments.Bottom)
            {
                // The item strip is what remains of the inner rect after the global block. The
                // navigation block is also removed, but only when overflow was detected; otherwise
                // it is not reserved, even when NavigationVisible is set and its rects were
                // computed.
                if (this.tabbar_navigation_visualstatus)
                {
                    this.tabbar_items_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Y, this.tabbar_c_rect.Width - this.tabbar_globalcustombuttton_c_rect.Width - this.tabbar_navigation_c_rect.Width, this.tabbar_c_rect.Height);
                }
                else
                {
                    this.tabbar_items_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Y, this.tabbar_c_rect.Width - this.tabbar_globalcustombuttton_c_rect.Width, this.tabbar_c_rect.Height);
                }
            }
            else if (this.TabBarAlignment == TabControlPlusTabBarAlignments.Left || this.TabBarAlignment == TabControlPlusTabBarAlignments.Right)
            {
                if (this.TabItemVerticalLayout)
                {
                    if (this.tabbar_navigation_visualstatus)
                    {
                        // For vertical side bars the strip keeps the full bar width and shrinks
                        // only in height, removing the global block and, on overflow, the stacked
                        // navigation block above it.
                        this.tabbar_items_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Y, this.tabbar_c_rect.Width, this.tabbar_c_rect.Height - this.tabbar_globalcustombuttton_c_rect.Height - this.tabbar_navigation_c_rect.Height);
                    }
                    else
                    {
                        this.tabbar_items_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Y, this.tabbar_c_rect.Width, this.tabbar_c_rect.Height - this.tabbar_globalcustombuttton_c_rect.Height);
                    }
                }
                else
                {
                    // In this layout the buttons take a full bottom row. The tab strip is
                    // shortened by that row's height whenever scrolling or any global button is
                    // shown, and gets the full band height only when neither is shown.
                    if (this.tabbar_navigation_visualstatus || GetGlobalCustomButttonVisualstatus())
                    {
                        // The global block's height is the item height even when it has zero
                        // width. Subtracting it alone therefore clears the whole shared bottom
                        // row, whether that row holds navigation buttons, global buttons or both.
                        this.tabbar_items_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Y, this.tabbar_c_rect.Width, this.tabbar_c_rect.Height - this.tabbar_globalcustombuttton_c_rect.Height);
                    }
                    else
                    {
                        this.tabbar_items_c_rect = new Rectangle(this.tabbar_c_rect.X, this.tabbar_c_rect.Y, this.tabbar_c_rect.Width, this.tabbar_c_rect.Height);
                    }
                }
            }
            #endregion
        }
    }
}
