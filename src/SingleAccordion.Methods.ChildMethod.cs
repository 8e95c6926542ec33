/*
 * Paints the accordion, handles mouse input and advances its animations. OnPaint draws the
 * background, each node that overlaps the display and then the scroll bar, using rectangles built
 * by UpdateRealityRectangle, UpdateAllNodeRectangle and UpdateScrollRectangle. The mouse handlers
 * hit-test in content coordinates (client Y minus realityRectangle_Y) and record the pressed
 * target in mousedownType and mousedownObject, which OnMouseUp and OnMouseMove then read. Clicks
 * and ExpandCollapse queue category nodes in ecAnimationList and start the timer. Animationing,
 * given the elapsed interval, advances hover, expand/collapse and custom animations, drops
 * finished ones, stops the timer once every list is empty and relayouts when heights changed. The
 * GetProperty_ resolvers take each visual setting from the node, or from its kind's shared style
 * when the node holds -1, Auto, Color.Empty or null, and scale sizes by ScaleDpi.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace QUASAREL
{
    public partial class SingleAccordion : MainThreadAnimationControl
    {
        #region 鼠标和键盘事件
        /// <summary>
        /// Node heights, margins and scroll bar thickness are all multiplied by ScaleDpi, so a DPI
        /// change has to rebuild every rectangle before the repaint.
        /// </summary>
        protected override void OnScaleDpiChangedInitialize()
        {
            InitializeRectangle();
            Invalidate();
        }

        /// <summary>
        /// 绘制控件
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            // One set of brushes and pens is created per paint and shared by all nodes. Each
            // Draw...Node call recolours them from the resolvers before using them. The white they
            // start with is always overwritten before anything is drawn with them.
            SolidBrush common_back_sb = new SolidBrush(Color.White);
            SolidBrush common_text_sb = new SolidBrush(Color.White);
            Pen common_fold_pen = new Pen(Color.White, 1f);
            Pen common_splitterline_pen = new Pen(Color.White, 1f);

            // 绘制背景
            SingleAccordionBackgroundDrawBeforeEventArgs backgroundDrawBefore = new SingleAccordionBackgroundDrawBeforeEventArgs(ScaleDpi, g, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height), false);
            OnBackgroundDrawBefore(backgroundDrawBefore);
            if (!backgroundDrawBefore.Cancel)
            {
                SolidBrush backgroundNormalSB = new SolidBrush(BackColor);
                // displayRectangle excludes the one-pixel border when BorderVisible is set, so the
                // border drawn last is not covered.
                g.FillRectangle(backgroundNormalSB, displayRectangle);
                backgroundNormalSB.Dispose();
            }

            // Node Rects are in content coordinates starting at realityRectangle.Y. Adding
            // realityRectangle_Y, which is 0 or negative, converts them to client coordinates. A
            // node is drawn only if its shifted span overlaps the display. Example: with
            // realityRectangle_Y = -100, a node spanning 40..70 maps to -60..-30 and is skipped
            // when displayRectangle.Y is 1.
            for (int n = 0; n < Nodes.Count; n++)
            {
                if (Nodes[n] is SingleAccordionCategoryNode)
                {
                    SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)Nodes[n];
                    if ((realityRectangle_Y + category_node.Rect.Bottom >= displayRectangle.Y) && (!(realityRectangle_Y + category_node.Rect.Y > displayRectangle.Bottom)))
                    {
                        DrawCategoryNode(g, category_node, common_back_sb, common_text_sb, common_fold_pen, common_splitterline_pen);
                    }

                    // Children are painted while the category is expanded and also during either
                    // animation, so rows stay visible while they collapse. DrawContentNode clips
                    // each child to the parent's ContainerRect, whose height follows the
                    // animation, so only the revealed part shows.
                    if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanded || category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding || category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseing)
                    {
                        for (int m = 0; m < category_node.Childrens.Count; m++)
                        {
                            SingleAccordionContentNode content_node = category_node.Childrens[m];
                            if ((realityRectangle_Y + content_node.Rect.Bottom >= displayRectangle.Y) && (!(realityRectangle_Y + content_node.Rect.Y > displayRectangle.Bottom)))
                            {
                                DrawContentNode(g, content_node, common_back_sb, common_text_sb, common_splitterline_pen);
                            }
                        }
                    }
                }
                else if (Nodes[n] is SingleAccordionLabelNode)
                {
                    SingleAccordionLabelNode label_node = (SingleAccordionLabelNode)Nodes[n];
                    if ((realityRectangle_Y + label_node.Rect.Bottom >= displayRectangle.Y) && (!(realityRectangle_Y + label_node.Rect.Y > displayRectangle.Bottom)))
                    {
                        DrawLabelNode(g, label_node, common_back_sb, common_text_sb, common_splitterline_pen);
                    }

                }
                else if (Nodes[n] is SingleAccordionContentNode)
                {
                    SingleAccordionContentNode content_node = (SingleAccordionContentNode)Nodes[n];
                    if ((realityRectangle_Y + content_node.Rect.Bottom >= displayRectangle.Y) && (!(realityRectangle_Y + content_node.Rect.Y > displayRectangle.Bottom)))
                    {
                        DrawContentNode(g, content_node, common_back_sb, common_text_sb, common_splitterline_pen);
                    }
                }
            }

            // The shared brushes and pens are disposed only after every node has been drawn. The
            // draw-event arguments hand them to handlers, so handlers must not use them once the
            // paint has finished.
            if (common_back_sb != null)
            {
                common_back_sb.Dispose();
            }

            if (common_text_sb != null)
            {
                common_text_sb.Dispose();
            }

            if (common_fold_pen != null)
            {
                common_fold_pen.Dispose();
            }

            if (common_splitterline_pen != null)
            {
                common_splitterline_pen.Dispose();
            }

            // The bar appears only when the content is taller than the display. With AutoHide it
            // also needs scrollVisible, which OnMouseEnter sets and OnMouseLeave clears.
            if (GetScrollVisible() && (!ScrollStyle.AutoHide || (ScrollStyle.AutoHide && scrollVisible)))
            {
                SolidBrush scroll_bar_sb = new SolidBrush(ScrollStyle.BarColor);
                g.FillRectangle(scroll_bar_sb, ScrollStyle.BarRect);
                scroll_bar_sb.Dispose();

                // The slide is drawn as one thick vertical line down the middle of SlideRect. It
                // uses the enter colour while it is being dragged (mousedownType 2) or is the
                // hover target.
                int scroll_slide_thickness = (int)Math.Ceiling(ScrollStyle.BarThickness * ScaleDpi);
                Pen scroll_slide_color_pen = new Pen((mousedownType == 2 || (mouseenterObject == ScrollStyle) ? ScrollStyle.SlideEnterColor : ScrollStyle.SlideNormalColor), scroll_slide_thickness);
                // With round caps, both end points move inward by half the thickness (integer
                // division) so the round caps stay inside SlideRect. Example: thickness 6 moves
                // each end 3 pixels in.
                if (ScrollStyle.SlideRoundEnabled)
                {
                    scroll_slide_color_pen.StartCap = LineCap.Round;
                    scroll_slide_color_pen.EndCap = LineCap.Round;
                    // The smoothing mode is not restored after this, so the border drawn below is
                    // also anti-aliased when round slides are enabled.
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawLine(scroll_slide_color_pen, new PointF(ScrollStyle.SlideRect.X + scroll_slide_thickness / 2, ScrollStyle.SlideRect.Y + scroll_slide_thickness / 2), new PointF(ScrollStyle.SlideRect.X + scroll_slide_thickness / 2, ScrollStyle.SlideRect.Bottom - scroll_slide_thickness / 2));
                }
                else
                {
                    g.DrawLine(scroll_slide_color_pen, new PointF(ScrollStyle.SlideRect.X + scroll_slide_thickness / 2, ScrollStyle.SlideRect.Y), new PointF(ScrollStyle.SlideRect.X + scroll_slide_thickness / 2, ScrollStyle.SlideRect.Bottom));
                }
                scroll_slide_color_pen.Dispose();
            }

            if (BorderVisible)
            {
                Pen borderPen = new Pen(BorderColor, 1);
                // Width and height are reduced by one because DrawRectangle covers the right and
                // bottom edge pixels too. Without this the border's right and bottom lines would
                // fall outside the client area.
                g.DrawRectangle(borderPen, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1));
                borderPen.Dispose();
            }
        }

        /// <summary>
        /// 控件失去焦点时
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // mousedownType is -1 when nothing is pressed, 1 for a pressed node and 2 for the
            // pressed scroll slide. Resetting it together with the press target, press point and
            // hover target ends any drag. The next mouse move then does hover tracking instead of
            // scrolling.
            mousedownType = -1;
            mousedownObject = null;
            mousedownPoint = Point.Empty;
            mouseenterObject = null;

            Invalidate();
        }

        /// <summary>
        /// 控件启用状态改变时
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // The reset runs only when the control becomes disabled; enabling it again leaves the
            // state as it is. The hover and press fields feed the colour resolvers, so clearing
            // them also removes hover colours on the next paint.
            if (!Enabled)
            {
                mousedownType = -1;
                mousedownObject = null;
                mousedownPoint = Point.Empty;
                mouseenterObject = null;

                Invalidate();
            }
        }

        /// <summary>
        /// 控件可见状态改变时
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Same reset as on focus loss, applied only when the control is hidden.
            if (!Visible)
            {
                mousedownType = -1;
                mousedownObject = null;
                mousedownPoint = Point.Empty;
                mouseenterObject = null;

                Invalidate();
            }
        }

        /// <summary>
        /// 控件父级对象发生改变时
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Same reset, applied only when the control is detached from its parent.
            if (Parent == null)
            {
                mousedownType = -1;
                mousedownObject = null;
                mousedownPoint = Point.Empty;
                mouseenterObject = null;

                Invalidate();
            }
        }

        /// <summary>
        /// 鼠标进入控件时
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // scrollVisible matters only when ScrollStyle.AutoHide is set. In that case it shows
            // the bar while the pointer is over the control.
            scrollVisible = true;

            Invalidate();
        }
        /// <summary>
        /// 鼠标离开控件时
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Hides an auto-hide bar and clears press and hover state, so nothing stays
            // highlighted once the pointer has left.
            scrollVisible = false;

            mousedownType = -1;
            mousedownObject = null;
            mousedownPoint = Point.Empty;
            mouseenterObject = null;

            // This call must come after mousedownType is reset, because AddNodeMouseAnimation
            // returns early while a press is recorded. The current pointer position, converted to
            // client coordinates, decides which hovered nodes start their leave animation.
            AddNodeMouseAnimation(PointToClient(Control.MousePosition));

            Invalidate();
        }
        /// <summary>
        /// 按下鼠标时
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any button press takes keyboard focus, so the later focus loss is the point where
            // OnLostFocus resets press state.
            if (!Focused)
            {
                Focus();
            }

            if (e.Button == MouseButtons.Left)
            {
                // The press point is stored for every left press. A slide drag in OnMouseMove
                // measures the pointer's movement from it.
                mousedownPoint = e.Location;
                // Inside the bar, only a press on the slide starts a drag. A press on the bare
                // track falls through to the reset at the end and does nothing.
                if (GetScrollVisible() && ScrollStyle.BarRect.Contains(e.Location))
                {
                    if (ScrollStyle.SlideRect.Contains(e.Location))
                    {
                        mousedownType = 2;
                        mousedownObject = ScrollStyle;
                        // The offset at press time is kept so the drag can compute an absolute
                        // offset from the total pointer movement. Summing per-move deltas would
                        // build up rounding drift instead.
                        mousedownRealityRectangleY = realityRectangle_Y;
                        return;
                    }
                }
                else if (displayRectangle.Contains(e.Location))
                {
                    // Converts to content coordinates. realityRectangle_Y is 0 or negative, so
                    // subtracting it adds the scrolled distance. Example: a press at Y 50 with
                    // offset -120 tests content Y 170.
                    Point mouseLocation = new Point(e.Location.X, -realityRectangle_Y + e.Location.Y);

                    foreach (SingleAccordionNode node in Nodes)
                    {
                        // Only Y is compared, because X was already checked against
                        // displayRectangle. Top and bottom are both inclusive, so a point on the
                        // shared edge of two adjacent rows matches the earlier node.
                        if (node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > node.Rect.Bottom))
                        {
                            mousedownType = 1;
                            mousedownObject = node;
                            return;
                        }
                        else if (node is SingleAccordionCategoryNode)
                        {
                            SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;
                            // Children are tested only when the category is not fully collapsed
                            // and the point lies inside ContainerRect. During an animation the
                            // container is shorter than the children's full span, so rows still
                            // hidden below its edge cannot be pressed.
                            if (category_node.ECAnimationStatus != SingleAccordionNodeECAnimationStatuss.Collapseed)
                            {
                                if (category_node.ContainerRect.Contains(mouseLocation))
                                {
                                    foreach (SingleAccordionContentNode content_node in category_node.Childrens)
                                    {
                                        if (content_node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > content_node.Rect.Bottom))
                                        {
                                            mousedownType = 1;
                                            mousedownObject = content_node;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached when nothing was hit. This covers the scroll track, the border strip,
                // empty space below the last node and margins between rows.
                mousedownType = -1;
                mousedownObject = null;
            }

            // The base handler, and with it any MouseDown subscribers, runs only for non-left
            // buttons or when the left press hit nothing. The early returns above skip it.
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 松开鼠标时
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (mousedownType == 1)
                {
                    // The release must be inside the display and, when the bar is shown, left of
                    // it. The pressed node is then tested again against the release point, so
                    // pressing one row and releasing on another produces no click.
                    if (displayRectangle.Contains(e.Location) && (!GetScrollVisible() || e.Location.X < ScrollStyle.BarRect.X))
                    {
                        Point mouseLocation = new Point(e.Location.X, -realityRectangle_Y + e.Location.Y);

                        // The exact runtime type is compared, so each branch matches only that
                        // class itself and not a class derived from it.
                        Type mousedownObjectType = mousedownObject.GetType();

                        if (mousedownObjectType == typeof(SingleAccordionLabelNode))
                        {
                            SingleAccordionLabelNode label_node = (SingleAccordionLabelNode)mousedownObject;
                            if (label_node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > label_node.Rect.Bottom))
                            {
                                OnNodeClick(new SingleAccordionNodeEventArgs(label_node));

                                Invalidate();
                            }
                        }
                        else if (mousedownObjectType == typeof(SingleAccordionCategoryNode))
                        {
                            SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)mousedownObject;
                            if (category_node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > category_node.Rect.Bottom))
                            {
                                // A click on an expanded or expanding category starts a collapse.
                                // If it was still expanding, used time becomes total minus elapsed
                                // so the height continues from where it is. Example: total 300
                                // with 100 elapsed while expanding becomes 200. The collapse
                                // formula then evaluates EaseOut at 300 - 200 = 100, the same
                                // point the expansion had reached.
                                if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanded || category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                                {
                                    if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                                    {
                                        category_node.ECAnimationUsedTime = CategoryNodeStyle.ECAnimationAllTimer - category_node.ECAnimationUsedTime;
                                    }
                                    category_node.ECAnimationStatus = SingleAccordionNodeECAnimationStatuss.Collapseing;
                                }
                                else
                                {
                                    // When only one category may be open, every other category
                                    // that FindExpand reports (by its Expand property) is switched
                                    // to Collapseing and queued. Those already expanding have
                                    // their time mirrored so they shrink from their current
                                    // height.
                                    if (!Multiple)
                                    {
                                        SingleAccordionCategoryNode[] nodes = FindExpand();
                                        for (int n = 0; n < nodes.Length; n++)
                                        {
                                            if (nodes[n].ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                                            {
                                                nodes[n].ECAnimationUsedTime = CategoryNodeStyle.ECAnimationAllTimer - nodes[n].ECAnimationUsedTime;
                                            }
                                            nodes[n].ECAnimationStatus = SingleAccordionNodeECAnimationStatuss.Collapseing;
                                            if (ecAnimationList.IndexOf(nodes[n]) == -1)
                                            {
                                                ecAnimationList.Add(nodes[n]);
                                            }
                                        }
                                    }

                                    // Reversing an unfinished collapse mirrors its time in the
                                    // same way, so the container grows from its current height and
                                    // does not jump.
                                    if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseing)
                                    {
                                        category_node.ECAnimationUsedTime = CategoryNodeStyle.ECAnimationAllTimer - category_node.ECAnimationUsedTime;
                                    }
                                    category_node.ECAnimationStatus = SingleAccordionNodeECAnimationStatuss.Expanding;
                                }

                                // A category is queued at most once. Animationing drops it when
                                // its transition finishes. IntervalTimerStart starts the timer
                                // only while some animation list has entries.
                                if (ecAnimationList.IndexOf(category_node) == -1)
                                {
                                    ecAnimationList.Add(category_node);
                                }
                                IntervalTimerStart();

                                // NodeClick is raised after the status change, so handlers already
                                // see the new Expanding or Collapseing state.
                                OnNodeClick(new SingleAccordionNodeEventArgs(category_node));

                                Invalidate();
                            }
                        }
                        else if (mousedownObjectType == typeof(SingleAccordionContentNode))
                        {
                            SingleAccordionContentNode content_node = (SingleAccordionContentNode)mousedownObject;
                            // A child of a category must lie inside both the parent's visible
                            // ContainerRect and its own row, the same test as on press. A
                            // top-level content node, which has an Owner but no Parent, only needs
                            // its own Rect to contain the point.
                            if (content_node.Parent != null)
                            {
                                SingleAccordionCategoryNode parent_category_node = content_node.Parent as SingleAccordionCategoryNode;

                                if (parent_category_node != null)
                                {
                                    if (parent_category_node.ECAnimationStatus != SingleAccordionNodeECAnimationStatuss.Collapseed)
                                    {
                                        if (parent_category_node.ContainerRect.Contains(mouseLocation))
                                        {
                                            if (content_node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > content_node.Rect.Bottom))
                                            {
                                                OnNodeClick(new SingleAccordionNodeEventArgs(content_node));
                                                // Assigning SelectedNode raises SelectedNodeChanged
                                                // only when the resolved selection changes. Clicking
                                                // the selected row again raises only NodeClick.
                                                SelectedNode = content_node;

                                                Invalidate();
                                            }
                                        }
                                    }
                                }
                            }
                            else if (content_node.Owner != null)
                            {
                                if (content_node.Rect.Contains(mouseLocation))
                                {
                                    OnNodeClick(new SingleAccordionNodeEventArgs(content_node));
                                    SelectedNode = content_node;

                                    Invalidate();
                                }
                            }
                        }
                    }
                }
            }

            // Any button release clears the press, although only a left press sets it. Mouse moves
            // afterwards go back to hover tracking.
            mousedownType = -1;
            mousedownObject = null;

            // Hover animation is refreshed only after the press is cleared, because
            // AddNodeMouseAnimation ignores calls while mousedownType is not -1. A node that was
            // left while pressed therefore starts leaving now.
            AddNodeMouseAnimation(e.Location);

            Invalidate();

            base.OnMouseUp(e);
        }

        /// <summary>
        /// 鼠标移动时
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hover tracking runs only when nothing is pressed. While a node is pressed the hover
            // target is frozen, and while the slide is pressed movement scrolls instead.
            if (mousedownType == -1)
            {
                object vMouseEnterObject = null;
                // Over the scroll bar only the slide counts as a hover target; the bare track
                // yields null, which removes hover colours from the nodes.
                if (GetScrollVisible() && ScrollStyle.BarRect.Contains(e.Location))
                {
                    if (ScrollStyle.SlideRect.Contains(e.Location))
                    {
                        vMouseEnterObject = ScrollStyle;
                    }
                }
                else if (displayRectangle.Contains(e.Location))
                {
                    Point mouseLocation = new Point(e.Location.X, -realityRectangle_Y + e.Location.Y);

                    foreach (SingleAccordionNode node in Nodes)
                    {
                        if (node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > node.Rect.Bottom))
                        {
                            vMouseEnterObject = node;
                            break;
                        }
                        else if (node is SingleAccordionCategoryNode)
                        {
                            SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;
                            if (category_node.ECAnimationStatus != SingleAccordionNodeECAnimationStatuss.Collapseed)
                            {
                                if (category_node.ContainerRect.Contains(mouseLocation))
                                {
                                    foreach (SingleAccordionContentNode content_node in category_node.Childrens)
                                    {
                                        if (content_node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > content_node.Rect.Bottom))
                                        {
                                            vMouseEnterObject = content_node;
                                            break;
                                        }
                                    }
                                    // This leaves the outer loop once a child was found. The inner
                                    // break alone would go on to the next top-level node.
                                    if (vMouseEnterObject != null) break;
                                }
                            }
                        }
                    }
                }

                // The control repaints only when the hover target changes, because the node colour
                // resolvers and the slide colour compare against mouseenterObject.
                if (mouseenterObject != vMouseEnterObject)
                {
                    mouseenterObject = vMouseEnterObject;
                    Invalidate();
                }

                AddNodeMouseAnimation(e.Location);
            }
            else if (mousedownType == 2)
            {
                // 移动滑块
                int nrealityRectangle_Y = mousedownRealityRectangleY - (int)((float)((realityRectangle.Height - displayRectangle.Height) * (e.Location.Y - mousedownPoint.Y)) / (float)(ScrollStyle.BarRect.Height - ScrollStyle.SlideRect.Height));

                // Slide movement maps linearly to content movement: pointer delta × (content
                // height − display height) ÷ (bar height − slide height). Example: content 1000,
                // display 400, bar 400, slide 160 and a 60-pixel drag down give 600 × 60 ÷ 240 =
                // 150, so the offset drops 150 below its value at press. The result is then
                // clamped to the range from display height minus content height up to 0.
                if (nrealityRectangle_Y < displayRectangle.Height - realityRectangle.Height)
                {
                    nrealityRectangle_Y = displayRectangle.Height - realityRectangle.Height;
                }
                if (nrealityRectangle_Y > 0)
                {
                    nrealityRectangle_Y = 0;
                }

                // Scrolling does not move node Rects, which stay in content coordinates. Only the
                // slide rectangle is recomputed before the repaint.
                if (realityRectangle_Y != nrealityRectangle_Y)
                {
                    realityRectangle_Y = nrealityRectangle_Y;

                    UpdateScrollRectangle();

                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            // One wheel step scrolls half the smaller of the scaled category and content row
            // heights, rounded up. Example: heights 40 and 30 at scale 1 give 15 pixels.
            int _CategoryNodeHeight = (int)Math.Ceiling(CategoryNodeStyle.Height * ScaleDpi);
            int _ContentNodeHeight = (int)Math.Ceiling(ContentNodeStyle.Height * ScaleDpi);
            int delta = (int)Math.Ceiling(Math.Min(_CategoryNodeHeight, _ContentNodeHeight) / 2.0f);

            // Only the sign of Delta is used, not its size. A positive Delta (wheel up) raises
            // realityRectangle_Y toward 0, showing earlier rows.
            int yDelta = e.Delta > 1 ? -delta : delta;

            int nrealityRectangle_Y = realityRectangle_Y - yDelta;

            // Same clamp as for dragging. When content is shorter than the display the lower bound
            // is positive, the first check raises the offset to it and the second resets it to 0.
            if (nrealityRectangle_Y < displayRectangle.Height - realityRectangle.Height)
            {
                nrealityRectangle_Y = displayRectangle.Height - realityRectangle.Height;
            }
            if (nrealityRectangle_Y > 0)
            {
                nrealityRectangle_Y = 0;
            }

            if (realityRectangle_Y != nrealityRectangle_Y)
            {
                realityRectangle_Y = nrealityRectangle_Y;

                UpdateScrollRectangle();

                Invalidate();
            }

        }
        #endregion

        #region 基本方法
        /// <summary>
        /// 当控件大小更改时
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // A visible border takes one pixel on each side, so the display is two pixels smaller
            // than the client area in each dimension.
            int border = BorderVisible ? 1 : 0;

            displayRectangle = new Rectangle(ClientRectangle.X + border, ClientRectangle.Y + border, ClientRectangle.Width - border * 2, ClientRectangle.Height - border * 2);

            // The width follows the resize, and the scroll offset is clamped again to the new
            // display height, so a taller control leaves no gap below the last node.
            UpdateRealityRectangle();

            UpdateAllNodeRectangle();

            UpdateScrollRectangle();

            Invalidate();
        }

        /// <summary>
        /// 释放控件内动作
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The control is stopped in the animation driver only when disposing is true. Base
            // disposal follows in every case.
            if (disposing)
            {
                AnimationStop(this);
            }
            
            base.Dispose(disposing);
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// 动画执行函数
        /// </summary>
        /// <param name="interval">间隔</param>
        protected override void Animationing(int interval)
        {
            // 控件 大小、节点位置 是否发生改变
            bool scaleOrNodeLocation = false;

            #region 鼠标移入动画处理
            // Hover animations gain the interval and are capped at their kind's total. On reaching
            // it, MouseEntering settles to MouseEnter and MouseLeaveing to MouseLeave, with used
            // time reset to 0. Example: total 150, used 140 and interval 20 give 160, which is
            // capped to 150, so the node settles this tick.
            for (int i = 0; i < mouseAnimationList.Count; i++)
            {
                mouseAnimationList[i].MouseAnimationUsedTime += interval;
                int mouseAnimationAllTime = GetProperty_MouseAnimationAllTimer(mouseAnimationList[i]);

                if (mouseAnimationList[i].MouseAnimationUsedTime > mouseAnimationAllTime)
                {
                    mouseAnimationList[i].MouseAnimationUsedTime = mouseAnimationAllTime;
                }

                if (mouseAnimationList[i].MouseAnimationUsedTime == mouseAnimationAllTime)
                {
                    if (mouseAnimationList[i].MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEntering)
                    {
                        mouseAnimationList[i].MouseAnimationStatus = SingleAccordionNodeMouseAnimationStatuss.MouseEnter;
                        mouseAnimationList[i].MouseAnimationUsedTime = 0;
                    }
                    else if (mouseAnimationList[i].MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeaveing)
                    {
                        mouseAnimationList[i].MouseAnimationStatus = SingleAccordionNodeMouseAnimationStatuss.MouseLeave;
                        mouseAnimationList[i].MouseAnimationUsedTime = 0;
                    }
                }
            }

            // The list is rebuilt with only the nodes still in transition. Settled nodes drop out,
            // so IntervalTimerStop below can stop the timer once every list is empty.
            List<SingleAccordionNode> nmouseAnimationList = new List<SingleAccordionNode>();
            for (int i = 0; i < mouseAnimationList.Count; i++)
            {
                if (mouseAnimationList[i].MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEntering || mouseAnimationList[i].MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeaveing)
                {
                    nmouseAnimationList.Add(mouseAnimationList[i]);
                }
            }
            mouseAnimationList = nmouseAnimationList;
            #endregion

            #region 节点展开折叠动画处理
            // Any expand/collapse entry marks layout as changed, since container heights move on
            // every tick. This includes the final tick that lands on Expanded or Collapseed, so
            // the settled height is laid out too.
            for (int i = 0; i < ecAnimationList.Count; i++)
            {
                scaleOrNodeLocation = true;

                ecAnimationList[i].ECAnimationUsedTime += interval;
                if (ecAnimationList[i].ECAnimationUsedTime > CategoryNodeStyle.ECAnimationAllTimer)
                {
                    ecAnimationList[i].ECAnimationUsedTime = CategoryNodeStyle.ECAnimationAllTimer;
                }

                if (ecAnimationList[i].ECAnimationUsedTime == CategoryNodeStyle.ECAnimationAllTimer)
                {
                    if (ecAnimationList[i].ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                    {
                        ecAnimationList[i].ECAnimationStatus = SingleAccordionNodeECAnimationStatuss.Expanded;
                    }
                    else if (ecAnimationList[i].ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseing)
                    {
                        ecAnimationList[i].ECAnimationStatus = SingleAccordionNodeECAnimationStatuss.Collapseed;
                    }
                    // Used time returns to 0 at both rest states. The angle and height formulas
                    // for rest states do not read it, and a later reversal starts from a clean
                    // count.
                    ecAnimationList[i].ECAnimationUsedTime = 0;
                }
            }

            List<SingleAccordionCategoryNode> necAnimationList = new List<SingleAccordionCategoryNode>();
            for (int i = 0; i < ecAnimationList.Count; i++)
            {
                if (ecAnimationList[i].ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding || ecAnimationList[i].ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseing)
                {
                    necAnimationList.Add(ecAnimationList[i]);
                }
            }
            ecAnimationList = necAnimationList;
            #endregion

            #region 自定义动画处理

            List<SingleAccordionCustomAnimation> nCustomAnimationList = new List<SingleAccordionCustomAnimation>();

            // An animation already at its total when a tick starts is removed. One that reaches
            // its total during this tick stays one more tick, so FindCustomAnimation still returns
            // it in its completed state until the next tick. Entries with IsLayout request a
            // relayout while they run.
            for (int i = 0; i < customAnimationList.Count; i++)
            {
                if (customAnimationList[i].AnimationUsedTime >= customAnimationList[i].AnimationAllTime)
                {
                    nCustomAnimationList.Add(customAnimationList[i]); continue;
                }

                customAnimationList[i].AnimationUsedTime += interval;

                if (customAnimationList[i].AnimationUsedTime > customAnimationList[i].AnimationAllTime)
                {
                    customAnimationList[i].AnimationUsedTime = customAnimationList[i].AnimationAllTime;
                }

                if (customAnimationList[i].IsLayout)
                {
                    scaleOrNodeLocation = true;
                }
            }

            for (int i = 0; i < nCustomAnimationList.Count; i++)
            {
                customAnimationList.Remove(nCustomAnimationList[i]);
            }
            #endregion

            // The timer stops only if all three lists are now empty. The Invalidate at the end
            // still paints the state reached on this final tick.
            IntervalTimerStop();

            // Layout is rebuilt in dependency order. First comes content height and the clamped
            // offset, then node rectangles placed inside realityRectangle, then the scroll bar,
            // which needs both.
            if (scaleOrNodeLocation)
            {
                UpdateRealityRectangle();

                UpdateAllNodeRectangle();

                UpdateScrollRectangle();
            }

            Invalidate();
        }

        /// <summary>
        /// 背景绘制前触发
        /// </summary>
        protected virtual void OnBackgroundDrawBefore(SingleAccordionBackgroundDrawBeforeEventArgs e)
        {
            // The indexer returns the combined delegate registered under the key, or null when
            // none was added. The same pattern applies to the four raisers below.
            SingleAccordionBackgroundDrawBeforeEventHandler handler = (SingleAccordionBackgroundDrawBeforeEventHandler)Events[EventBackgroundDrawBefore];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 节点绘制前触发
        /// </summary>
        protected virtual void OnNodeDrawBefore(SingleAccordionNodeDrawBeforeEventArgs e)
        {
            SingleAccordionNodeDrawBeforeEventHandler handler = (SingleAccordionNodeDrawBeforeEventHandler)Events[EventNodeDrawBefore];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 节点绘制后触发
        /// </summary>
        protected virtual void OnNodeDrawAfter(SingleAccordionNodeDrawAfterEventArgs e)
        {
            SingleAccordionNodeDrawAfterEventHandler handler = (SingleAccordionNodeDrawAfterEventHandler)Events[EventNodeDrawAfter];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 节点单击时触发
        /// </summary>
        protected virtual void OnNodeClick(SingleAccordionNodeEventArgs e)
        {
            NodeClickEventHandler handler = (NodeClickEventHandler)Events[EventNodeClick];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 选中节点发生更改时触发
        /// </summary>
        protected virtual void OnSelectedNodeChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[EventSelectedNodeChanged];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 展开折叠全部类别节点
        /// </summary>
        /// <param name="isExpand">true 展开；false 折叠</param>
        public void ExpandCollapse(bool isExpand)
        {
            // 允许多个展开时 或者 折叠时 才可以操作
            if (Multiple || (!Multiple && !isExpand))
            {
                // Expanding all is ignored when only one category may be open; collapsing always
                // runs. While initializeing is set, InitializeRectangle returns immediately, so
                // changing Expand on many nodes cannot relayout once per node. The single
                // InitializeRectangle after the flag is cleared does the layout.
                initializeing = true;

                foreach (SingleAccordionNode node in Nodes)
                {
                    if (node is SingleAccordionCategoryNode)
                    {
                        ((SingleAccordionCategoryNode)node).Expand = isExpand;
                    }
                }

                initializeing = false;
                InitializeRectangle();
                Invalidate();
            }
        }

        /// <summary>
        /// 展开折叠指定类别节点
        /// </summary>
        /// <param name="categoryNode">指定类别节点</param>
        /// <param name="isExpand">true 展开；false 折叠</param>
        /// <param name="animation">true 展开折叠动画；false 没有展开折叠动画</param>
        public void ExpandCollapse(SingleAccordionCategoryNode categoryNode, bool isExpand, bool animation)
        {
            // Nothing happens when the node's Expand already equals the request. With animation,
            // the state handling is the same as a click in OnMouseUp: a running transition is
            // reversed by mirroring its time, others are collapsed in single mode, and the node is
            // queued before the timer starts.
            if (categoryNode.Expand == isExpand) return;

            if (animation)
            {
                if (categoryNode.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanded || categoryNode.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                {
                    if (categoryNode.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                    {
                        categoryNode.ECAnimationUsedTime = CategoryNodeStyle.ECAnimationAllTimer - categoryNode.ECAnimationUsedTime;
                    }
                    categoryNode.ECAnimationStatus = SingleAccordionNodeECAnimationStatuss.Collapseing;
                }
                else
                {
                    if (!Multiple)
                    {
                        SingleAccordionCategoryNode[] nodes = FindExpand();
                        for (int n = 0; n < nodes.Length; n++)
                        {
                            if (nodes[n].ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                            {
                                nodes[n].ECAnimationUsedTime = CategoryNodeStyle.ECAnimationAllTimer - nodes[n].ECAnimationUsedTime;
                            }
                            nodes[n].ECAnimationStatus = SingleAccordionNodeECAnimationStatuss.Collapseing;
                            if (ecAnimationList.IndexOf(nodes[n]) == -1)
                            {
                                ecAnimationList.Add(nodes[n]);
                            }
                        }
                    }

                    if (categoryNode.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseing)
                    {
                        categoryNode.ECAnimationUsedTime = CategoryNodeStyle.ECAnimationAllTimer - categoryNode.ECAnimationUsedTime;
                    }
                    categoryNode.ECAnimationStatus = SingleAccordionNodeECAnimationStatuss.Expanding;
                }

                if (ecAnimationList.IndexOf(categoryNode) == -1)
                {
                    ecAnimationList.Add(categoryNode);
                }

                IntervalTimerStart();
            }
            else
            {
                // Without animation, Expand is set directly inside an initializeing block. In
                // single mode every other category is closed first. One layout pass and a repaint
                // follow.
                initializeing = true;

                if (!Multiple & isExpand)
                {
                    foreach (SingleAccordionNode node in Nodes)
                    {
                        if (node != categoryNode && node is SingleAccordionCategoryNode)
                        {
                            ((SingleAccordionCategoryNode)node).Expand = false;
                        }
                    }
                }

                categoryNode.Expand = isExpand;

                initializeing = false;
                InitializeRectangle();
                Invalidate();
            }
        }

        /// <summary>
        /// 查找展开的类别节点
        /// </summary>
        /// <returns>返回类别节点</returns>
        public SingleAccordionCategoryNode[] FindExpand()
        {
            // Only top-level Nodes are scanned, and categories are selected by their Expand
            // property. The result is an empty array when none is expanded.
            List<SingleAccordionCategoryNode> sacNodes = new List<SingleAccordionCategoryNode>();

            for (int n = 0; n < Nodes.Count; n++)
            {
                SingleAccordionCategoryNode categoryNode = Nodes[n] as SingleAccordionCategoryNode;
                if (categoryNode != null)
                {
                    if (categoryNode.Expand)
                    {
                        sacNodes.Add(categoryNode);
                    }
                }
            }

            return sacNodes.ToArray();
        }

        /// <summary>
        /// 添加自定义动画
        /// </summary>
        /// <param name="key">动画键</param>
        /// <param name="target">动画目标</param>
        /// <param name="animationUsedTime">动画已经使用的时间</param>
        /// <param name="animationAllTime">动画结束时间</param>
        /// <param name="isLayout">是否需要更新位置</param>
        /// <param name="tag">用户文本</param>
        public void AddCustomAnimation(string key, object target, int animationUsedTime, int animationAllTime, bool isLayout, object tag)
        {
            // The key is trimmed before use, so " a " and "a" name the same animation. An empty
            // key or a null target is ignored. An existing entry with the same key and the same
            // target reference is kept unchanged, so adding again does not restart it.
            key = key.Trim();
            if (key == "" || target == null) return;

            for (int n = 0; n < customAnimationList.Count; n++)
            {
                if (customAnimationList[n].Key == key && customAnimationList[n].Target == target)
                {
                    return;
                }
            }

            customAnimationList.Add(new SingleAccordionCustomAnimation(key, target, animationUsedTime, animationAllTime, isLayout, tag));

            // The list is now non-empty, so IntervalTimerStart starts the animation if it is not
            // already running.
            IntervalTimerStart();
        }

        /// <summary>
        /// 移除自定义动画
        /// </summary>
        /// <param name="key">动画键</param>
        /// <param name="target">动画目标</param>
        public void RemoveCustomAnimation(string key, object target)
        {
            key = key.Trim();
            if (key == "" || target == null) return;

            SingleAccordionCustomAnimation customAnimation = null;
            for (int n = 0; n < customAnimationList.Count; n++)
            {
                if (customAnimationList[n].Key == key && customAnimationList[n].Target == target)
                {
                    customAnimation = customAnimationList[n]; break;
                }
            }

            if (customAnimation != null)
            {
                customAnimationList.Remove(customAnimation);

                // The timer check runs after removal, so the timer stops if this was the last
                // animation of any kind. Layout is rebuilt only for IsLayout entries, whose
                // progress may have moved rows.
                IntervalTimerStop();

                if (customAnimation.IsLayout)
                {
                    UpdateRealityRectangle();

                    UpdateAllNodeRectangle();

                    UpdateScrollRectangle();
                }

                Invalidate();
            }
        }

        /// <summary>
        ///  查找自定义动画
        /// </summary>
        /// <param name="key">动画键</param>
        /// <param name="target">动画目标</param>
        /// <returns>返回自定义动画</returns>
        public SingleAccordionCustomAnimation FindCustomAnimation(string key, object target)
        {
            // Same trimming and empty-key rule as AddCustomAnimation. Completed entries are still
            // returned until the next tick removes them, and null is returned when there is no
            // match.
            key = key.Trim();
            if (key == "" || target == null) return null;

            for (int n = 0; n < customAnimationList.Count; n++)
            {
                if (customAnimationList[n].Key == key && customAnimationList[n].Target == target)
                {
                    return customAnimationList[n];
                }
            }

            return null;
        }

        /// <summary>
        /// 更新选中的内容节点
        /// </summary>
        /// <param name="contentNode">内容节点</param>
        public void UpdateSelectedNode(SingleAccordionContentNode contentNode)
        {
            // Same membership search as the SelectedNode setter, but it writes the field directly,
            // so SelectedNodeChanged is not raised. Null, or a node found neither in Nodes nor
            // among a category's children, clears the selection.
            SingleAccordionContentNode vSelectedNode = null;
            if (contentNode != null)
            {
                foreach (SingleAccordionNode node in this.Nodes)
                {
                    if (node == contentNode)
                    {
                        vSelectedNode = contentNode;
                        break;
                    }
                    else if (node is SingleAccordionCategoryNode)
                    {
                        SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;
                        foreach (SingleAccordionContentNode content_node in category_node.Childrens)
                        {
                            if (content_node == contentNode)
                            {
                                vSelectedNode = contentNode;
                                break;
                            }
                        }
                    }
                }
            }
            
            // There is no repaint when the resolved selection is unchanged.
            if (selectedNode == vSelectedNode) return;

            selectedNode = vSelectedNode;
            Invalidate();
        }

        /// <summary>
        /// 根据鼠标坐标位置获取节点
        /// </summary>
        /// <param name="mousePoint">控件内坐标</param>
        /// <returns>返回控件内节点</returns>
        public SingleAccordionNode GetNodeByPoint(Point mousePoint)
        {
            // Same hit test as OnMouseDown, except the scroll bar area is not excluded, so a point
            // over the bar can still return the node beneath it. Returns null outside the display.
            if (displayRectangle.Contains(mousePoint))
            {
                Point mouseLocation = new Point(mousePoint.X, -realityRectangle_Y + mousePoint.Y);

                foreach (SingleAccordionNode node in Nodes)
                {
                    if (node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > node.Rect.Bottom))
                    {
                        return node;
                    }
                    else if (node is SingleAccordionCategoryNode)
                    {
                        SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;
                        if (category_node.ECAnimationStatus != SingleAccordionNodeECAnimationStatuss.Collapseed)
                        {
                            if (category_node.ContainerRect.Contains(mouseLocation))
                            {
                                foreach (SingleAccordionContentNode content_node in category_node.Childrens)
                                {
                                    if (content_node.Rect.Top <= mouseLocation.Y && !(mouseLocation.Y > content_node.Rect.Bottom))
                                    {
                                        return content_node;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取控件滚动坐标位置
        /// </summary>
        /// <returns>返回滚动坐标</returns>
        public int GetScrollY()
        {
            // 0 means the top is shown. Values become more negative as the view scrolls down, down
            // to display height minus content height.
            return realityRectangle_Y;
        }

        /// <summary>
        /// 获取属性属性“鼠标移入动画是否开启”。
        /// </summary>
        public bool GetProperty_MouseAnimationEnabled(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            // Auto defers to the style of the node's kind. Any node that is neither a category nor
            // a label uses the content style.
            if (node.MouseAnimationEnabled == SingleAccordionMouseAnimationEnableds.Auto)
            {
                if (node is SingleAccordionCategoryNode)
                {
                    return CategoryNodeStyle.MouseAnimationEnabled;
                }
                else if (node is SingleAccordionLabelNode)
                {
                    return LabelNodeStyle.MouseAnimationEnabled;
                }
                else
                {
                    return ContentNodeStyle.MouseAnimationEnabled;
                }
            }
            else
            {
                // True and False override the style setting for this node alone.
                return node.MouseAnimationEnabled == SingleAccordionMouseAnimationEnableds.True ? true : false;
            }
        }

        /// <summary>
        /// 获取属性属性“鼠标移入动画所需时间”。
        /// </summary>
        public int GetProperty_MouseAnimationAllTimer(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            // The hover duration has no per-node override; it always comes from the style of the
            // node's kind.
            if (node is SingleAccordionCategoryNode)
            {
                return CategoryNodeStyle.MouseAnimationAllTimer;
            }
            else if (node is SingleAccordionLabelNode)
            {
                return LabelNodeStyle.MouseAnimationAllTimer;
            }
            else
            {
                return ContentNodeStyle.MouseAnimationAllTimer;
            }
        }

        /// <summary>
        /// 获取属性“鼠标移入左右滑动距离”。
        /// </summary>
        public int GetProperty_LRSlidingDistance(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            // -1 means the node takes the style distance; either is DPI-scaled.
            if (node.LRAnimationDistance == -1)
            {
                if (node is SingleAccordionCategoryNode)
                {
                    return (int)Math.Ceiling(CategoryNodeStyle.LRAnimationDistance * ScaleDpi);
                }
                else if (node is SingleAccordionLabelNode)
                {
                    return (int)Math.Ceiling(LabelNodeStyle.LRAnimationDistance * ScaleDpi);
                }
                else
                {
                    return (int)Math.Ceiling(ContentNodeStyle.LRAnimationDistance * ScaleDpi);
                }
            }

            // An explicit distance is scaled the same way as the style value. Example: 10 at
            // ScaleDpi 1.25 gives ceiling(12.5) = 13.
            return (int)Math.Ceiling(node.LRAnimationDistance * ScaleDpi);
        }

        /// <summary>
        /// 获取属性“文本边距”。
        /// </summary>
        public TBMargin GetProperty_TBMargin(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            // Top and bottom fall back to the style independently. A node margin of (-1, 4) takes
            // the style's top and keeps 4 for the bottom. Scaling rounds up, so 3 at 1.5 gives 5.
            TBMargin def_Property_TBMargin = ContentNodeStyle.TBMargin;
            if (node is SingleAccordionCategoryNode)
            {
                def_Property_TBMargin = CategoryNodeStyle.TBMargin;
            }
            else if (node is SingleAccordionLabelNode)
            {
                def_Property_TBMargin = LabelNodeStyle.TBMargin;
            }

            int tbmargin_top = node.TBMargin.Top == -1 ? def_Property_TBMargin.Top : node.TBMargin.Top;
            int tbmargin_bottom = node.TBMargin.Bottom == -1 ? def_Property_TBMargin.Bottom : node.TBMargin.Bottom;

            return new TBMargin((int)Math.Ceiling(tbmargin_top * ScaleDpi), (int)Math.Ceiling(tbmargin_bottom * ScaleDpi));
        }

        /// <summary>
        /// 获取属性“文本左右边距”。
        /// </summary>
        public LRMargin GetProperty_TextLRMargin(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            LRMargin def_Property_TextLRMargin = ContentNodeStyle.TextLRMargin;
            if (node is SingleAccordionCategoryNode)
            {
                def_Property_TextLRMargin = CategoryNodeStyle.TextLRMargin;
            }
            else if (node is SingleAccordionLabelNode)
            {
                def_Property_TextLRMargin = LabelNodeStyle.TextLRMargin;
            }

            // Left and right also fall back independently when -1 and are scaled with rounding up.
            // The result feeds both text and image placement.
            int textlrmargin_left = node.TextLRMargin.Left == -1 ? def_Property_TextLRMargin.Left : node.TextLRMargin.Left;
            int textlrmargin_right = node.TextLRMargin.Right == -1 ? def_Property_TextLRMargin.Right : node.TextLRMargin.Right;

            return new LRMargin((int)Math.Ceiling(textlrmargin_left * ScaleDpi), (int)Math.Ceiling(textlrmargin_right * ScaleDpi));
        }

        /// <summary>
        /// 获取属性“节点背景颜色”。
        /// </summary>
        public Color GetProperty_NodeBackColor(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            if (node is SingleAccordionCategoryNode)
            {
                SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;

                // Hover colours apply only while the control is enabled and this node is the hover
                // target. Color.Empty on the node means the style's colour is used.
                if (Enabled && category_node == mouseenterObject)
                {
                    return category_node.BackEnterColor == Color.Empty ? CategoryNodeStyle.BackEnterColor : category_node.BackEnterColor;
                }
                else
                {
                    return category_node.BackNormalColor == Color.Empty ? CategoryNodeStyle.BackNormalColor : category_node.BackNormalColor;
                }
            }
            else if (node is SingleAccordionLabelNode)
            {
                SingleAccordionLabelNode label_node = (SingleAccordionLabelNode)node;

                if (Enabled && label_node == mouseenterObject)
                {
                    return label_node.BackEnterColor == Color.Empty ? LabelNodeStyle.BackEnterColor : label_node.BackEnterColor;
                }
                else
                {
                    return label_node.BackNormalColor == Color.Empty ? LabelNodeStyle.BackNormalColor : label_node.BackNormalColor;
                }
            }
            else
            {
                SingleAccordionContentNode content_node = (SingleAccordionContentNode)node;
                // For content nodes, the selected colour takes priority over hover, and it applies
                // even while the control is disabled.
                if (content_node == SelectedNode)
                {
                    return content_node.BackSelectedColor == Color.Empty ? ContentNodeStyle.BackSelectedColor : content_node.BackSelectedColor;
                }
                else if (Enabled && content_node == mouseenterObject)
                {
                    return content_node.BackEnterColor == Color.Empty ? ContentNodeStyle.BackEnterColor : content_node.BackEnterColor;
                }
                else
                {
                    return content_node.BackNormalColor == Color.Empty ? ContentNodeStyle.BackNormalColor : content_node.BackNormalColor;
                }
            }
        }

        /// <summary>
        /// 获取属性“节点文字颜色”。
        /// </summary>
        public Color GetProperty_NodeTextColor(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            if (node is SingleAccordionCategoryNode)
            {
                SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;

                if (Enabled && category_node == mouseenterObject)
                {
                    return category_node.TextEnterColor == Color.Empty ? CategoryNodeStyle.TextEnterColor : category_node.TextEnterColor;
                }
                else
                {
                    return category_node.TextNormalColor == Color.Empty ? CategoryNodeStyle.TextNormalColor : category_node.TextNormalColor;
                }
            }
            else if (node is SingleAccordionLabelNode)
            {
                SingleAccordionLabelNode label_node = (SingleAccordionLabelNode)node;

                if (Enabled && label_node == mouseenterObject)
                {
                    return label_node.TextEnterColor == Color.Empty ? LabelNodeStyle.TextEnterColor : label_node.TextEnterColor;
                }
                else
                {
                    return label_node.TextNormalColor == Color.Empty ? LabelNodeStyle.TextNormalColor : label_node.TextNormalColor;
                }
            }
            else
            {
                SingleAccordionContentNode content_node = (SingleAccordionContentNode)node;
                // Text colour uses the same priority as the back colour: selected, then hover
                // while enabled, then normal.
                if (content_node == SelectedNode)
                {
                    return content_node.TextSelectedColor == Color.Empty ? ContentNodeStyle.TextSelectedColor : content_node.TextSelectedColor;
                }
                else if (Enabled && content_node == mouseenterObject)
                {
                    return content_node.TextEnterColor == Color.Empty ? ContentNodeStyle.TextEnterColor : content_node.TextEnterColor;
                }
                else
                {
                    return content_node.TextNormalColor == Color.Empty ? ContentNodeStyle.TextNormalColor : content_node.TextNormalColor;
                }
            }
        }

        /// <summary>
        /// 获取属性“折叠图标颜色”。
        /// </summary>
        public Color GetProperty_NodeFoldColor(SingleAccordionCategoryNode category_node)
        {
            if (category_node == null) { throw new ArgumentNullException("node"); }

            // The fold arrow changes colour only on hover. Categories have no selected variant
            // because SelectedNode holds only content nodes.
            if (Enabled && category_node == mouseenterObject)
            {
                return category_node.FoldEnterColor == Color.Empty ? CategoryNodeStyle.FoldEnterColor : category_node.FoldEnterColor;
            }
            else
            {
                return category_node.FoldNormalColor == Color.Empty ? CategoryNodeStyle.FoldNormalColor : category_node.FoldNormalColor;
            }
        }

        /// <summary>
        /// 获取属性“分割线颜色”。
        /// </summary>
        public Color GetProperty_NodeSplitterLineColor(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            // Color.Empty on the node means the splitter colour of the node kind's style is used.
            if (node.SplitterLineColor == Color.Empty)
            {
                if (node is SingleAccordionCategoryNode)
                {
                    return CategoryNodeStyle.SplitterLineColor;
                }
                else if (node is SingleAccordionLabelNode)
                {
                    return LabelNodeStyle.SplitterLineColor;
                }
                else
                {
                    return ContentNodeStyle.SplitterLineColor;
                }
            }
            else
            {
                return node.SplitterLineColor;
            }
        }

        /// <summary>
        /// 获取属性属性“图片图标是否可见”。
        /// </summary>
        public bool GetProperty_NodeImageVisible(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            // Center alignment hides the image on every node, whatever the settings. The margin
            // and size resolvers then return zero, so text placement reserves no image space.
            if (Alignment == SingleAccordionAlignments.Center)
            {
                return false;
            }

            if (node.ImageVisible == SingleAccordionNodeImageVisibles.Auto)
            {
                if (node is SingleAccordionCategoryNode)
                {
                    return CategoryNodeStyle.ImageVisible;
                }
                else if (node is SingleAccordionLabelNode)
                {
                    return LabelNodeStyle.ImageVisible;
                }
                else
                {
                    return ContentNodeStyle.ImageVisible;
                }
            }
            else
            {
                return node.ImageVisible == SingleAccordionNodeImageVisibles.True ? true : false;
            }
        }

        /// <summary>
        /// 获取属性“图片图标左右边距”。
        /// </summary>
        public LRMargin GetProperty_NodeImageLRMargin(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            if (!GetProperty_NodeImageVisible(node))
            {
                // Zero margins for a hidden image keep the text-position formula in
                // GetNodeTextRectangleByAnimation from reserving space for it.
                return new LRMargin(0);
            }

            LRMargin def_Property_NodeImageLRMargin = ContentNodeStyle.ImageLRMargin;
            if (node is SingleAccordionCategoryNode)
            {
                def_Property_NodeImageLRMargin = CategoryNodeStyle.ImageLRMargin;
            }
            else if (node is SingleAccordionLabelNode)
            {
                def_Property_NodeImageLRMargin = LabelNodeStyle.ImageLRMargin;
            }

            int textLrmarginLeft = node.ImageLRMargin.Left == -1 ? def_Property_NodeImageLRMargin.Left : node.ImageLRMargin.Left;
            int textLrmarginRight = node.ImageLRMargin.Right == -1 ? def_Property_NodeImageLRMargin.Right : node.ImageLRMargin.Right;

            return new LRMargin((int)Math.Ceiling(textLrmarginLeft * ScaleDpi), (int)Math.Ceiling(textLrmarginRight * ScaleDpi));
        }

        /// <summary>
        /// 获取属性“图片图标大小”。
        /// </summary>
        public Size GetProperty_NodeImageSize(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            if (!GetProperty_NodeImageVisible(node))
            {
                // A hidden image has zero size, which also makes the image rectangle computed in
                // the Draw methods empty.
                return new Size(0, 0);
            }

            Size def_Property_NodeImageSize = ContentNodeStyle.ImageSize;
            if (node is SingleAccordionCategoryNode)
            {
                def_Property_NodeImageSize = CategoryNodeStyle.ImageSize;
            }
            else if (node is SingleAccordionLabelNode)
            {
                def_Property_NodeImageSize = LabelNodeStyle.ImageSize;
            }

            // Width and height fall back to the style independently when -1, then scale with
            // rounding up, for example 16 at 1.25 becomes 20.
            int imageWidth = node.ImageSize.Width == -1 ? def_Property_NodeImageSize.Width : node.ImageSize.Width;
            int imageHeight = node.ImageSize.Height == -1 ? def_Property_NodeImageSize.Height : node.ImageSize.Height;

            return new Size((int)Math.Ceiling(imageWidth * ScaleDpi), (int)Math.Ceiling(imageHeight * ScaleDpi));
        }

        /// <summary>
        /// 获取属性“节点图片图标”。
        /// </summary>
        public Image GetProperty_Image(SingleAccordionNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }

            // A null node image falls back to the style image, which can itself be null. The Draw
            // methods check for null before calling DrawImage.
            Image image = node.Image;

            if (image == null)
            {
                if (node is SingleAccordionCategoryNode)
                {
                    return CategoryNodeStyle.Image;
                }
                else if (node is SingleAccordionLabelNode)
                {
                    return LabelNodeStyle.Image;
                }
                else
                {
                    return ContentNodeStyle.Image;
                }
            }
            else
            {
                return image;
            }
        }

        /// <summary>
        /// 获取属性“节点折叠图标是否可见”。
        /// </summary>
        public bool GetProperty_FoldVisible()
        {
            // Center alignment also hides the fold arrow, even when the style enables it. The
            // arrow's margin and size then resolve to zero.
            return CategoryNodeStyle.FoldVisible && !(Alignment == SingleAccordionAlignments.Center);
        }

        /// <summary>
        /// 获取属性“节点折叠图标左右边距”。
        /// </summary>
        public LRMargin GetProperty_FoldLRMargin()
        {
            if (!GetProperty_FoldVisible())
                return new LRMargin(0, 0);

            return new LRMargin((int)Math.Ceiling(CategoryNodeStyle.FoldLRMargin.Left * ScaleDpi), (int)Math.Ceiling(CategoryNodeStyle.FoldLRMargin.Right * ScaleDpi));
        }

        /// <summary>
        /// 获取属性“节点折叠图标大小”。
        /// </summary>
        public Size GetProperty_FoldSize()
        {
            if (!GetProperty_FoldVisible())
                return new Size(0, 0);

            return new Size((int)Math.Ceiling(CategoryNodeStyle.FoldSize.Width * ScaleDpi), (int)Math.Ceiling(CategoryNodeStyle.FoldSize.Height * ScaleDpi));
        }

        /// <summary>
        /// 初始化需要初始化的控件内变量
        /// </summary>
        internal void InitializeRectangle()
        {
            // Returns immediately while initializeing is set, so batch updates relayout once.
            // Otherwise it rebuilds displayRectangle from the client area and then runs the three
            // layout steps in dependency order.
            if (initializeing) return;

            int _Border = BorderVisible ? 1 : 0;

            displayRectangle = new Rectangle(ClientRectangle.X + _Border, ClientRectangle.Y + _Border, ClientRectangle.Width - _Border * 2, ClientRectangle.Height - _Border * 2);

            UpdateRealityRectangle();

            UpdateAllNodeRectangle();

            UpdateScrollRectangle();
        }
        #endregion
    }
}
