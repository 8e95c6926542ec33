/*
 * Computes the accordion's layout and draws single nodes. UpdateRealityRectangle adds up every
 * node's height, scaling each category's container by the eased progress of its expand or
 * collapse, and clamps the scroll offset. UpdateAllNodeRectangle walks nodes in the same order,
 * giving each node and child a Rect in content coordinates and each category a ContainerRect.
 * UpdateScrollRectangle derives the bar and slide from the two heights and the offset. The Draw
 * methods colour the shared brushes and pens from the resolvers, shift rectangles into client
 * space, clip to the row and raise the before and after draw events around the default drawing.
 * The remaining helpers keep the hover animation list current and start or stop the animation
 * timer depending on whether any list has entries.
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
        #region 系统方法
        /// <summary>
        /// 更新实际内容区域矩形
        /// </summary>
        internal void UpdateRealityRectangle()
        {
            // Row heights are scaled and rounded up the same way in UpdateAllNodeRectangle and
            // GetCategoryContainerHeight. The total computed here therefore equals the span that
            // the layout step actually assigns.
            int _LabelNodeHeight = (int)Math.Ceiling(LabelNodeStyle.Height * ScaleDpi);
            int _CategoryNodeHeight = (int)Math.Ceiling(CategoryNodeStyle.Height * ScaleDpi);
            int _ContentNodeHeight = (int)Math.Ceiling(ContentNodeStyle.Height * ScaleDpi);

            int requiredHeight = 0;
            foreach (SingleAccordionNode node in this.Nodes)
            {
                // Each top-level node contributes its top margin, its row height and its bottom
                // margin. Example: a label of height 30 with margins 2 and 3 adds 35.
                TBMargin nodeTBMargin = GetProperty_TBMargin(node);

                requiredHeight += nodeTBMargin.Top;

                if (node is SingleAccordionLabelNode)
                {
                    requiredHeight += _LabelNodeHeight;
                }
                else if (node is SingleAccordionCategoryNode)
                {
                    SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;

                    requiredHeight += _CategoryNodeHeight;
                    // A collapsed category adds only its header; Collapseed falls through every
                    // branch and adds nothing more.
                    if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanded)
                    {
                        requiredHeight += GetCategoryContainerHeight(category_node);
                    }
                    else if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                    {
                        // The eased factor is clamped to 0..1 before scaling, and the product is
                        // truncated. Example: a container of 120 with factor 0.5 adds 60.
                        double aMultiplier = AnimationHelper.EaseOut(category_node.ECAnimationUsedTime, CategoryNodeStyle.ECAnimationAllTimer, 1.5);
                        if (aMultiplier > 1) { aMultiplier = 1; }
                        if (aMultiplier < 0) { aMultiplier = 0; }

                        requiredHeight += (int)(GetCategoryContainerHeight(category_node) * aMultiplier);
                    }
                    else if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseing)
                    {
                        // Collapsing evaluates the same curve at the remaining time (total −
                        // used), so the height retraces the expansion in reverse as used time
                        // grows.
                        double aMultiplier = AnimationHelper.EaseOut((CategoryNodeStyle.ECAnimationAllTimer - category_node.ECAnimationUsedTime), CategoryNodeStyle.ECAnimationAllTimer, 1.5);
                        if (aMultiplier > 1) { aMultiplier = 1; }
                        if (aMultiplier < 0) { aMultiplier = 0; }

                        requiredHeight += (int)(GetCategoryContainerHeight(category_node) * aMultiplier);
                    }
                }
                else if (node is SingleAccordionContentNode)
                {
                    requiredHeight += _ContentNodeHeight;
                }

                requiredHeight += nodeTBMargin.Bottom;
            }

            // The content rectangle shares the display's origin and width. Its height may be
            // smaller than the display's.
            realityRectangle = new Rectangle(displayRectangle.X, displayRectangle.Y, displayRectangle.Width, requiredHeight);

            // The offset is clamped between display height minus content height and 0. Example:
            // display 400 and content 1000 allow -600..0. With content 300 the lower bound is
            // +100, so the first check raises the offset to 100 and the second resets it to 0,
            // keeping short content pinned to the top.
            int nrealityRectangle_Y = realityRectangle_Y;
            if (nrealityRectangle_Y < displayRectangle.Height - realityRectangle.Height)
            {
                nrealityRectangle_Y = displayRectangle.Height - realityRectangle.Height;
            }
            if (nrealityRectangle_Y > 0)
            {
                nrealityRectangle_Y = 0;
            }
            realityRectangle_Y = nrealityRectangle_Y;
        }

        /// <summary>
        /// 更新所有节点的位置矩形
        /// </summary>
        internal void UpdateAllNodeRectangle()
        {
            int _LabelNodeHeight = (int)Math.Ceiling(LabelNodeStyle.Height * ScaleDpi);
            int _CategoryNodeHeight = (int)Math.Ceiling(CategoryNodeStyle.Height * ScaleDpi);
            int _ContentNodeHeight = (int)Math.Ceiling(ContentNodeStyle.Height * ScaleDpi);

            // y starts at realityRectangle.Y, the display top inside the border, and ignores the
            // scroll offset. Drawing and hit tests add or subtract realityRectangle_Y afterwards.
            int y = realityRectangle.Y;
            foreach (SingleAccordionNode node in Nodes)
            {
                TBMargin nodeTBMargin = GetProperty_TBMargin(node);

                y += nodeTBMargin.Top;

                if (node is SingleAccordionLabelNode)
                {
                    node.Rect = new Rectangle(realityRectangle.X, y, realityRectangle.Width, _LabelNodeHeight);
                    y += _LabelNodeHeight;
                }
                else if (node is SingleAccordionCategoryNode)
                {
                    node.Rect = new Rectangle(realityRectangle.X, y, realityRectangle.Width, _CategoryNodeHeight);
                    y += _CategoryNodeHeight;

                    SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;
                    // Children always get their fully expanded positions, even when collapsed.
                    // Only ContainerRect's height follows the animation, and that height is what
                    // clips drawing and gates hit tests.
                    int container_y = y;
                    for (int j = 0; j < category_node.Childrens.Count; j++)
                    {
                        TBMargin childrenTBMargin = GetProperty_TBMargin(category_node.Childrens[j]);
                        container_y += childrenTBMargin.Top;

                        category_node.Childrens[j].Rect = new Rectangle(realityRectangle.X, container_y, realityRectangle.Width, _ContentNodeHeight);
                        container_y += _ContentNodeHeight;

                        container_y += childrenTBMargin.Bottom;
                    }

                    // The full container height is container_y − y, which is the same sum that
                    // GetCategoryContainerHeight returns.
                    int containerHeight = 0;
                    if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanded)
                    {
                        containerHeight = container_y - y;
                    }
                    else if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseed)
                    {
                        containerHeight = 0;
                    }
                    else if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
                    {
                        double aMultiplier = AnimationHelper.EaseOut(category_node.ECAnimationUsedTime, CategoryNodeStyle.ECAnimationAllTimer, 1.5);
                        if (aMultiplier > 1) { aMultiplier = 1; }
                        if (aMultiplier < 0) { aMultiplier = 0; }

                        containerHeight = (int)((container_y - y) * aMultiplier);
                    }
                    else if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseing)
                    {
                        double aMultiplier = AnimationHelper.EaseOut((CategoryNodeStyle.ECAnimationAllTimer - category_node.ECAnimationUsedTime), CategoryNodeStyle.ECAnimationAllTimer, 1.5);
                        if (aMultiplier > 1) { aMultiplier = 1; }
                        if (aMultiplier < 0) { aMultiplier = 0; }

                        containerHeight = (int)((container_y - y) * aMultiplier);
                    }

                    // ContainerRect begins at the header's bottom. y then advances by the animated
                    // height, so the nodes below slide as the container grows or shrinks.
                    category_node.ContainerRect = new Rectangle(category_node.Rect.X, category_node.Rect.Bottom, category_node.Rect.Width, containerHeight);

                    y += containerHeight;
                }
                else if (node is SingleAccordionContentNode)
                {
                    node.Rect = new Rectangle(realityRectangle.X, y, realityRectangle.Width, _ContentNodeHeight);
                    y += _ContentNodeHeight;
                }

                y += nodeTBMargin.Bottom;
            }
        }

        /// <summary>
        /// 更新滚动条矩形
        /// </summary>
        internal void UpdateScrollRectangle()
        {
            // The bar is a full-height strip on the display's right edge. Its thickness is
            // BarThickness scaled and rounded up, and it overlays the right part of the rows.
            int _ScrollBarThickness = (int)Math.Ceiling(ScrollStyle.BarThickness * ScaleDpi);
            int _SlideMinSize = (int)Math.Ceiling(ScrollStyle.SlideMinSize * ScaleDpi);

            ScrollStyle.BarRect = new Rectangle(displayRectangle.Right - _ScrollBarThickness, displayRectangle.Y, _ScrollBarThickness, displayRectangle.Height);

            // Slide length is the bar height times the visible fraction, but at least the scaled
            // minimum, which is itself capped at the bar height. Example: bar 400, display 400 and
            // content 1000 give 160, or the minimum if that is larger.
            int slide_top_size = (int)Math.Max(Math.Min(ScrollStyle.BarRect.Height, _SlideMinSize), ScrollStyle.BarRect.Height * ((float)displayRectangle.Height / (float)realityRectangle.Height));
            // The slide's top moves across the free track in proportion to how far the view is
            // scrolled. Example: offset -300 of a possible -600 with a free track of 240 puts it
            // 120 below the bar top. The result is used only while GetScrollVisible is true.
            int slide_y = (int)(ScrollStyle.BarRect.Y + (ScrollStyle.BarRect.Height - slide_top_size) * ((float)(-realityRectangle_Y) / (float)(realityRectangle.Height - displayRectangle.Height)));

            ScrollStyle.SlideRect = new Rectangle(displayRectangle.Right - _ScrollBarThickness, slide_y, _ScrollBarThickness, slide_top_size);
        }

        /// <summary>
        /// 绘制标签节点
        /// </summary>
        private void DrawLabelNode(Graphics g, SingleAccordionLabelNode label_node, SolidBrush commom_back_sb, SolidBrush commom_text_sb, Pen commom_splitterline_pen)
        {
            // The font's top gap is passed to the text layout, which moves the text down by half
            // of it.
            int fontTopHiatus = ControlHelper.GetFontTopHiatus(Font);
            int scaled_category_LRSlidingDistance = GetProperty_LRSlidingDistance(label_node);
            LRMargin scaled_category_ImageLRMargin = GetProperty_NodeImageLRMargin(label_node);
            Size scaled_category_ImageSize = GetProperty_NodeImageSize(label_node);
            LRMargin scaled_category_TextLRMargin = GetProperty_TextLRMargin(label_node);

            commom_back_sb.Color = GetProperty_NodeBackColor(label_node);
            commom_text_sb.Color = GetProperty_NodeTextColor(label_node);
            commom_splitterline_pen.Color = GetProperty_NodeSplitterLineColor(label_node);

            // node_rectangle is the row in client coordinates, while the node's Rect stays in
            // content coordinates.
            Rectangle node_rectangle = new Rectangle(label_node.Rect.X, realityRectangle_Y + label_node.Rect.Y, label_node.Rect.Width, label_node.Rect.Height);

            Rectangle node_text_rectangle = GetNodeTextRectangleByAnimation(g, label_node, scaled_category_LRSlidingDistance, scaled_category_ImageLRMargin, scaled_category_ImageSize, scaled_category_TextLRMargin, fontTopHiatus);

            Rectangle node_image_rectangle;
            // With Right alignment the image goes right of the text. Otherwise it goes left of the
            // text, separated from it by the text and image margins. In Center alignment the image
            // size is zero, so the rectangle is empty.
            if (Alignment == SingleAccordionAlignments.Right)
            {
                node_image_rectangle = new Rectangle(node_text_rectangle.Right + scaled_category_TextLRMargin.Right + scaled_category_ImageLRMargin.Left, realityRectangle_Y + label_node.Rect.Y + (label_node.Rect.Height - scaled_category_ImageSize.Height) / 2, scaled_category_ImageSize.Width, scaled_category_ImageSize.Height);
            }
            else
            {
                node_image_rectangle = new Rectangle(node_text_rectangle.X - scaled_category_TextLRMargin.Left - scaled_category_ImageLRMargin.Right - scaled_category_ImageSize.Width, realityRectangle_Y + label_node.Rect.Y + (label_node.Rect.Height - scaled_category_ImageSize.Height) / 2, scaled_category_ImageSize.Width, scaled_category_ImageSize.Height);
            }

            Rectangle splitterline_rectangle = new Rectangle(label_node.Rect.X, realityRectangle_Y + label_node.Rect.Bottom - 1, label_node.Rect.Width, 1);

            // Clipping to the row keeps sliding text and handler drawing inside the node.
            // ResetClip at the end restores the full area for the next node.
            g.SetClip(node_rectangle);

            // Event arguments are built only when a handler of the right delegate type is
            // registered; without one the default drawing always runs. The arguments carry the
            // shared brushes and pens, already coloured for this node.
            SingleAccordionNodeDrawBeforeEventArgs ndb_e = Events[EventNodeDrawBefore] is SingleAccordionNodeDrawBeforeEventHandler ? new SingleAccordionNodeDrawBeforeEventArgs(label_node, ScaleDpi, g, realityRectangle_Y, node_rectangle, commom_back_sb, GetProperty_NodeImageVisible(label_node), node_image_rectangle, GetProperty_Image(label_node), node_text_rectangle, commom_text_sb, false, Rectangle.Empty, 0, null, true, splitterline_rectangle, commom_splitterline_pen, false) : null;
            if (ndb_e != null) { OnNodeDrawBefore(ndb_e); }
            if (ndb_e == null || (ndb_e != null && !ndb_e.Cancel))
            {
                g.FillRectangle(commom_back_sb, node_rectangle);
                g.DrawString(label_node.Text, Font, commom_text_sb, node_text_rectangle, StringFormat.GenericTypographic);
                if (GetProperty_NodeImageVisible(label_node) && GetProperty_Image(label_node) != null)
                {
                    g.DrawImage(GetProperty_Image(label_node), node_image_rectangle);
                }
                if (label_node.SplitterLineVisible)
                {
                    // The splitter is a one-pixel line on the row's last pixel row, matching
                    // splitterline_rectangle.
                    g.DrawLine(commom_splitterline_pen, label_node.Rect.X, realityRectangle_Y + label_node.Rect.Bottom - 1, label_node.Rect.Right, realityRectangle_Y + label_node.Rect.Bottom - 1);
                }
            }

            SingleAccordionNodeDrawAfterEventArgs nda_e = Events[EventNodeDrawAfter] is SingleAccordionNodeDrawAfterEventHandler ? new SingleAccordionNodeDrawAfterEventArgs(label_node, ScaleDpi, g, realityRectangle_Y, node_rectangle, commom_back_sb, GetProperty_NodeImageVisible(label_node), node_image_rectangle, GetProperty_Image(label_node), node_text_rectangle, commom_text_sb, false, Rectangle.Empty, 0, null, true, splitterline_rectangle, commom_splitterline_pen) : null;
            // When no handler is registered the argument is null, and OnNodeDrawAfter finds no
            // handler, so nothing is invoked.
            OnNodeDrawAfter(nda_e);

            // The Graphics is shared by every node in OnPaint, so the clip must be cleared before
            // the next node sets its own.
            g.ResetClip();
        }

        /// <summary>
        /// Works like DrawLabelNode and additionally places and rotates the fold arrow. The arrow
        /// sits at the row edge opposite the text side.
        /// </summary>
        private void DrawCategoryNode(Graphics g, SingleAccordionCategoryNode category_node, SolidBrush commom_back_sb, SolidBrush commom_text_sb, Pen commom_fold_pen, Pen commom_splitterline_pen)
        {
            int fontTopHiatus = ControlHelper.GetFontTopHiatus(Font);
            int scaled_category_LRSlidingDistance = GetProperty_LRSlidingDistance(category_node);
            LRMargin scaled_category_FoldLRMargin = GetProperty_FoldLRMargin();
            Size scaled_category_FoldSize = GetProperty_FoldSize();
            LRMargin scaled_category_ImageLRMargin = GetProperty_NodeImageLRMargin(category_node);
            Size scaled_category_ImageSize = GetProperty_NodeImageSize(category_node);
            LRMargin scaled_category_TextLRMargin = GetProperty_TextLRMargin(category_node);

            commom_back_sb.Color = GetProperty_NodeBackColor(category_node);
            commom_text_sb.Color = GetProperty_NodeTextColor(category_node);
            commom_fold_pen.Color = GetProperty_NodeFoldColor(category_node);
            commom_splitterline_pen.Color = GetProperty_NodeSplitterLineColor(category_node);

            Rectangle node_rectangle = new Rectangle(category_node.Rect.X, realityRectangle_Y + category_node.Rect.Y, category_node.Rect.Width, category_node.Rect.Height);

            Rectangle node_text_rectangle = GetNodeTextRectangleByAnimation(g, category_node, scaled_category_LRSlidingDistance, scaled_category_ImageLRMargin, scaled_category_ImageSize, scaled_category_TextLRMargin, fontTopHiatus);

            Rectangle node_image_rectangle;
            if (Alignment == SingleAccordionAlignments.Right)
            {
                node_image_rectangle = new Rectangle(node_text_rectangle.Right + scaled_category_TextLRMargin.Right + scaled_category_ImageLRMargin.Left, realityRectangle_Y + category_node.Rect.Y + (category_node.Rect.Height - scaled_category_ImageSize.Height) / 2, scaled_category_ImageSize.Width, scaled_category_ImageSize.Height);
            }
            else
            {
                node_image_rectangle = new Rectangle(node_text_rectangle.X - scaled_category_TextLRMargin.Left - scaled_category_ImageLRMargin.Right - scaled_category_ImageSize.Width, realityRectangle_Y + category_node.Rect.Y + (category_node.Rect.Height - scaled_category_ImageSize.Height) / 2, scaled_category_ImageSize.Width, scaled_category_ImageSize.Height);
            }

            Rectangle node_ec_rectangle;
            if (Alignment == SingleAccordionAlignments.Right)
            {
                // With Right alignment the arrow sits inset from the left edge by the fold's left
                // margin. Otherwise it sits inset from the right edge by the right margin. It is
                // vertically centred in the row.
                node_ec_rectangle = new Rectangle(category_node.Rect.X + scaled_category_FoldLRMargin.Left, realityRectangle_Y + category_node.Rect.Y + (category_node.Rect.Height - scaled_category_FoldSize.Height) / 2, scaled_category_FoldSize.Width, scaled_category_FoldSize.Height);
            }
            else
            {
                node_ec_rectangle = new Rectangle(category_node.Rect.Right - scaled_category_FoldSize.Width - scaled_category_FoldLRMargin.Right, realityRectangle_Y + category_node.Rect.Y + (category_node.Rect.Height - scaled_category_FoldSize.Height) / 2, scaled_category_FoldSize.Width, scaled_category_FoldSize.Height);
            }

            // The angle follows expand/collapse progress. The same value is passed to the draw
            // events so a handler can draw a matching arrow.
            int ecFlod_Angle = GetNodeExpandCollapseedFlodAngle(category_node);

            Rectangle splitterline_rectangle = new Rectangle(category_node.Rect.X, realityRectangle_Y + category_node.Rect.Bottom - 1, category_node.Rect.Width, 1);

            g.SetClip(node_rectangle);

            SingleAccordionNodeDrawBeforeEventArgs ndb_e = Events[EventNodeDrawBefore] is SingleAccordionNodeDrawBeforeEventHandler ? new SingleAccordionNodeDrawBeforeEventArgs(category_node, ScaleDpi, g, realityRectangle_Y, node_rectangle, commom_back_sb, GetProperty_NodeImageVisible(category_node), node_image_rectangle, GetProperty_Image(category_node), node_text_rectangle, commom_text_sb, GetProperty_FoldVisible(), node_ec_rectangle, ecFlod_Angle, commom_fold_pen, true, splitterline_rectangle, commom_splitterline_pen, false) : null;
            if (ndb_e != null) { OnNodeDrawBefore(ndb_e); }

            if (ndb_e == null || (ndb_e != null && !ndb_e.Cancel))
            {
                g.FillRectangle(commom_back_sb, node_rectangle);
                g.DrawString(category_node.Text, Font, commom_text_sb, node_text_rectangle, StringFormat.GenericTypographic);
                if (GetProperty_NodeImageVisible(category_node) && GetProperty_Image(category_node) != null)
                {
                    g.DrawImage(GetProperty_Image(category_node), node_image_rectangle);
                }
                if (GetProperty_FoldVisible())
                {
                    // The chevron is drawn in quarter steps of the icon box, from (¾ width, top)
                    // to (¼ width, middle) to (¾ width, bottom), pointing left before rotation.
                    // Pen width is 6/9 of a quarter width. Example: a 16-pixel box gives a quarter
                    // of 4 and a width of about 2.67.
                    float padding_w = node_ec_rectangle.Width / 4.0f;
                    float padding_h = node_ec_rectangle.Height / 4.0f;
                    commom_fold_pen.Width = padding_w * 6f / 9f;
                    // Rotation happens about the icon's centre: translate there, rotate, translate
                    // back. ResetTransform afterwards returns later drawing to an unrotated state.
                    g.TranslateTransform(node_ec_rectangle.X + node_ec_rectangle.Width / 2, node_ec_rectangle.Y + node_ec_rectangle.Height / 2);
                    g.RotateTransform(ecFlod_Angle);
                    g.TranslateTransform(-(node_ec_rectangle.X + node_ec_rectangle.Width / 2), -(node_ec_rectangle.Y + node_ec_rectangle.Height / 2));
                    g.DrawLines(commom_fold_pen, new PointF[] { new PointF(node_ec_rectangle.X + padding_w * 3, node_ec_rectangle.Y), new PointF(node_ec_rectangle.X + padding_w, node_ec_rectangle.Y + padding_h * 2), new PointF(node_ec_rectangle.X + padding_w * 3, node_ec_rectangle.Bottom) });
                    g.ResetTransform();
                }
                if (category_node.SplitterLineVisible)
                {
                    g.DrawLine(commom_splitterline_pen, category_node.Rect.X, realityRectangle_Y + category_node.Rect.Bottom - 1, category_node.Rect.Right, realityRectangle_Y + category_node.Rect.Bottom - 1);
                }
            }

            SingleAccordionNodeDrawAfterEventArgs nda_e = Events[EventNodeDrawAfter] is SingleAccordionNodeDrawAfterEventHandler ? new SingleAccordionNodeDrawAfterEventArgs(category_node, ScaleDpi, g, realityRectangle_Y, node_rectangle, commom_back_sb, GetProperty_NodeImageVisible(category_node), node_image_rectangle, GetProperty_Image(category_node), node_text_rectangle, commom_text_sb, GetProperty_FoldVisible(), node_ec_rectangle, ecFlod_Angle, commom_fold_pen, true, splitterline_rectangle, commom_splitterline_pen) : null;
            OnNodeDrawAfter(nda_e);

            g.ResetClip();
        }

        private void DrawContentNode(Graphics g, SingleAccordionContentNode content_node, SolidBrush commom_back_sb, SolidBrush commom_text_sb, Pen commom_splitterline_pen)
        {
            int fontTopHiatus = ControlHelper.GetFontTopHiatus(Font);
            int scaled_category_LRSlidingDistance = GetProperty_LRSlidingDistance(content_node);
            LRMargin scaled_category_ImageLRMargin = GetProperty_NodeImageLRMargin(content_node);
            Size scaled_category_ImageSize = GetProperty_NodeImageSize(content_node);
            LRMargin scaled_category_TextLRMargin = GetProperty_TextLRMargin(content_node);

            commom_back_sb.Color = GetProperty_NodeBackColor(content_node);
            commom_text_sb.Color = GetProperty_NodeTextColor(content_node);
            commom_splitterline_pen.Color = GetProperty_NodeSplitterLineColor(content_node);

            Rectangle node_rectangle = new Rectangle(content_node.Rect.X, realityRectangle_Y + content_node.Rect.Y, content_node.Rect.Width, content_node.Rect.Height);

            Rectangle node_text_rectangle = GetNodeTextRectangleByAnimation(g, content_node, scaled_category_LRSlidingDistance, scaled_category_ImageLRMargin, scaled_category_ImageSize, scaled_category_TextLRMargin, fontTopHiatus);

            Rectangle node_image_rectangle;
            if (Alignment == SingleAccordionAlignments.Right)
            {
                node_image_rectangle = new Rectangle(node_text_rectangle.Right + scaled_category_TextLRMargin.Right + scaled_category_ImageLRMargin.Left, realityRectangle_Y + content_node.Rect.Y + (content_node.Rect.Height - scaled_category_ImageSize.Height) / 2, scaled_category_ImageSize.Width, scaled_category_ImageSize.Height);
            }
            else
            {
                node_image_rectangle = new Rectangle(node_text_rectangle.X - scaled_category_TextLRMargin.Left - scaled_category_ImageLRMargin.Right - scaled_category_ImageSize.Width, realityRectangle_Y + content_node.Rect.Y + (content_node.Rect.Height - scaled_category_ImageSize.Height) / 2, scaled_category_ImageSize.Width, scaled_category_ImageSize.Height);
            }

            Rectangle splitterline_rectangle = new Rectangle(content_node.Rect.X, realityRectangle_Y + content_node.Rect.Bottom - 1, content_node.Rect.Width, 1);

            // Rows inside a category are clipped to the intersection with the parent's
            // ContainerRect, shifted into client space. During expand or collapse only the
            // revealed part of each row shows.
            Rectangle clipRectangle = new Rectangle(node_rectangle.X, node_rectangle.Y, node_rectangle.Width, node_rectangle.Height);
            if (content_node.Parent != null)
            {
                SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)content_node.Parent;
                clipRectangle.Intersect(new Rectangle(category_node.ContainerRect.X, realityRectangle_Y + category_node.ContainerRect.Y, category_node.ContainerRect.Width, category_node.ContainerRect.Height));
            }

            g.SetClip(clipRectangle);
            SingleAccordionNodeDrawBeforeEventArgs ndb_e = Events[EventNodeDrawBefore] is SingleAccordionNodeDrawBeforeEventHandler ? new SingleAccordionNodeDrawBeforeEventArgs(content_node, ScaleDpi, g, realityRectangle_Y, node_rectangle, commom_back_sb, GetProperty_NodeImageVisible(content_node), node_image_rectangle, GetProperty_Image(content_node), node_text_rectangle, commom_text_sb, false, Rectangle.Empty, 0, null, true, splitterline_rectangle, commom_splitterline_pen, false) : null;
            if (ndb_e != null) { OnNodeDrawBefore(ndb_e); }
            if (ndb_e == null || (ndb_e != null && !ndb_e.Cancel))
            {
                g.FillRectangle(commom_back_sb, node_rectangle);
                g.DrawString(content_node.Text, Font, commom_text_sb, node_text_rectangle, StringFormat.GenericTypographic);
                if (GetProperty_NodeImageVisible(content_node) && GetProperty_Image(content_node) != null)
                {
                    g.DrawImage(GetProperty_Image(content_node), node_image_rectangle);
                }

                if (content_node.SplitterLineVisible)
                {
                    g.DrawLine(commom_splitterline_pen, content_node.Rect.X, realityRectangle_Y + content_node.Rect.Bottom - 1, content_node.Rect.Right, realityRectangle_Y + content_node.Rect.Bottom - 1);
                }
            }

            SingleAccordionNodeDrawAfterEventArgs nda_e = Events[EventNodeDrawAfter] is SingleAccordionNodeDrawAfterEventHandler ? new SingleAccordionNodeDrawAfterEventArgs(content_node, ScaleDpi, g, realityRectangle_Y, node_rectangle, commom_back_sb, GetProperty_NodeImageVisible(content_node), node_image_rectangle, GetProperty_Image(content_node), node_text_rectangle, commom_text_sb, false, Rectangle.Empty, 0, null, true, splitterline_rectangle, commom_splitterline_pen) : null;
            OnNodeDrawAfter(nda_e);

            g.ResetClip();
        }

        /// <summary>
        /// 获取动态动画效果中的节点文本矩形
        /// </summary>
        private Rectangle GetNodeTextRectangleByAnimation(Graphics g, SingleAccordionNode node, int scale_category_LRSlidingDistance, LRMargin scale_category_ImageLRMargin, Size scale_category_ImageSize, LRMargin scale_category_TextLRMargin, int scale_font_top_hiatus)
        {
            // The text is measured unwrapped (width Int32.MaxValue) with the same
            // GenericTypographic format used to draw it, then rounded up to whole pixels.
            Size nTextSize = Size.Ceiling(g.MeasureString(node.Text, Font, Int32.MaxValue, StringFormat.GenericTypographic));
            int _MouseAnimationAllTimer = GetProperty_MouseAnimationAllTimer(node);
            float nTextLeft = 0;

            // With Left alignment the text starts after the image margins, the image width and the
            // text margin, and hover slides it right by up to the sliding distance. Example:
            // Rect.X 1, image margins 8 and 8, image 16 and text margin 4 give 37, and a fully
            // hovered node with distance 10 gives 47.
            if (Alignment == SingleAccordionAlignments.Left)
            {
                if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeave)
                {
                    nTextLeft = node.Rect.X + scale_category_ImageLRMargin.Left + scale_category_ImageSize.Width + scale_category_ImageLRMargin.Right + scale_category_TextLRMargin.Left;
                }
                else if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEnter)
                {
                    nTextLeft = node.Rect.X + scale_category_ImageLRMargin.Left + scale_category_ImageSize.Width + scale_category_ImageLRMargin.Right + scale_category_TextLRMargin.Left + scale_category_LRSlidingDistance;
                }
                else if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEntering)
                {
                    // While entering, the slide follows EaseOut of the elapsed time. While
                    // leaving, it follows EaseOut of the remaining time, so the text eases back
                    // toward rest.
                    nTextLeft = node.Rect.X + scale_category_ImageLRMargin.Left + scale_category_ImageSize.Width + scale_category_ImageLRMargin.Right + scale_category_TextLRMargin.Left + (float)(scale_category_LRSlidingDistance * AnimationHelper.EaseOut(node.MouseAnimationUsedTime, _MouseAnimationAllTimer, 1.2));
                }
                else if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeaveing)
                {
                    nTextLeft = node.Rect.X + scale_category_ImageLRMargin.Left + scale_category_ImageSize.Width + scale_category_ImageLRMargin.Right + scale_category_TextLRMargin.Left + (float)(scale_category_LRSlidingDistance * AnimationHelper.EaseOut(_MouseAnimationAllTimer - node.MouseAnimationUsedTime, _MouseAnimationAllTimer, 1.2));
                }
            }
            else if (Alignment == SingleAccordionAlignments.Center)
            {
                // Center alignment centres the measured text in the row and ignores hover state.
                nTextLeft = node.Rect.X + (node.Rect.Width - nTextSize.Width) / 2f;
            }
            else if (Alignment == SingleAccordionAlignments.Right)
            {
                // Right alignment mirrors Left: the text ends before the text margin, the image
                // and its margins, and hover slides it left.
                if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeave)
                {
                    nTextLeft = node.Rect.Right - scale_category_ImageLRMargin.Left - scale_category_ImageSize.Width - scale_category_ImageLRMargin.Right - scale_category_TextLRMargin.Right - nTextSize.Width;
                }
                else if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEnter)
                {
                    nTextLeft = node.Rect.Right - scale_category_ImageLRMargin.Left - scale_category_ImageSize.Width - scale_category_ImageLRMargin.Right - scale_category_TextLRMargin.Right - nTextSize.Width - scale_category_LRSlidingDistance;
                }
                else if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEntering)
                {
                    nTextLeft = node.Rect.Right - scale_category_ImageLRMargin.Left - scale_category_ImageSize.Width - scale_category_ImageLRMargin.Right - scale_category_TextLRMargin.Right - nTextSize.Width - (float)(scale_category_LRSlidingDistance * AnimationHelper.EaseOut(node.MouseAnimationUsedTime, _MouseAnimationAllTimer, 1.2));
                }
                else if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeaveing)
                {
                    nTextLeft = node.Rect.Right - scale_category_ImageLRMargin.Left - scale_category_ImageSize.Width - scale_category_ImageLRMargin.Right - scale_category_TextLRMargin.Right - nTextSize.Width - (float)(scale_category_LRSlidingDistance * AnimationHelper.EaseOut(_MouseAnimationAllTimer - node.MouseAnimationUsedTime, _MouseAnimationAllTimer, 1.2));
                }
            }

            // The text is centred vertically in the row, then moved down by half the font top gap.
            // The rectangle is in client coordinates, ready for DrawString.
            return new Rectangle((int)nTextLeft, realityRectangle_Y + node.Rect.Y + (node.Rect.Height - nTextSize.Height) / 2 + scale_font_top_hiatus / 2, nTextSize.Width, nTextSize.Height);
        }

        /// <summary>
        /// 获取类别节点容器的高度实际值
        /// </summary>
        private int GetCategoryContainerHeight(SingleAccordionCategoryNode category_node)
        {
            // The sum over each child is top margin + scaled content height + bottom margin. It is
            // zero for a category without children.
            int _ContentNodeHeight = (int)Math.Ceiling(ContentNodeStyle.Height * ScaleDpi);

            int containerHeight = 0;
            for (int i = 0; i < category_node.Childrens.Count; i++)
            {
                TBMargin childrenTBMargin = GetProperty_TBMargin(category_node.Childrens[i]);
                containerHeight += childrenTBMargin.Top + _ContentNodeHeight + childrenTBMargin.Bottom;
            }

            return containerHeight;
        }

        /// <summary>
        /// 获取类别节点展开折叠时的角度
        /// </summary>
        /// <returns>返回折叠图标的旋转角度</returns>
        private int GetNodeExpandCollapseedFlodAngle(SingleAccordionCategoryNode category_node)
        {
            // 如果为center取消折叠图标
            if (Alignment == SingleAccordionAlignments.Center) return 0;
            // 箭头是否向内
            bool foldArrowsIsInward = (Alignment == SingleAccordionAlignments.Left && CategoryNodeStyle.FoldArrowsIsInward == true) || (Alignment == SingleAccordionAlignments.Right && CategoryNodeStyle.FoldArrowsIsInward == false);

            // Inward arrows rest at 0° collapsed and -90° expanded; outward ones rest at 180° and
            // 270°. Progress is linear in used time, unlike the eased container height. Example:
            // expanding inward at 150 of 300 gives -45. Collapsing uses 1 − used/total, so it
            // starts from the expanded angle.
            if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseed)
            {
                if (foldArrowsIsInward) return 0;
                else return 180;
            }
            else if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Collapseing)
            {
                if (foldArrowsIsInward) return (int)(-90 * (1.0f - (float)category_node.ECAnimationUsedTime / (float)CategoryNodeStyle.ECAnimationAllTimer));
                else return (int)(180f + 90f * (1.0f - (float)category_node.ECAnimationUsedTime / (float)CategoryNodeStyle.ECAnimationAllTimer));
            }
            else if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanded)
            {
                if (foldArrowsIsInward) return -90;
                else return 270;
            }
            else if (category_node.ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding)
            {
                if (foldArrowsIsInward) return (int)(-90 * ((float)category_node.ECAnimationUsedTime / (float)CategoryNodeStyle.ECAnimationAllTimer));
                else return (int)(180f + 90f * ((float)category_node.ECAnimationUsedTime / (float)CategoryNodeStyle.ECAnimationAllTimer));
            }
            else
                return 0;
        }

        /// <summary>
        /// 获取鼠标进入的对象
        /// </summary>
        internal object GetMouseEnterNode()
        {
            return mouseenterObject;
        }

        /// <summary>
        /// 根据鼠标坐标更新节点的鼠标移入移出动画
        /// </summary>
        /// <param name="mousePoint">控件内坐标</param>
        internal void AddNodeMouseAnimation(Point mousePoint)
        {
            // Nothing happens in Center alignment or while a press is recorded. A point counts
            // only inside the display and, when the bar shows, left of it.
            if (Alignment == SingleAccordionAlignments.Center || mousedownType != -1) return;

            Point mouseLocation = new Point(mousePoint.X, -realityRectangle_Y + mousePoint.Y);
            bool isInDisplay = displayRectangle.Contains(mousePoint) && (!GetScrollVisible() || mouseLocation.X < ScrollStyle.BarRect.X);

            foreach (SingleAccordionNode node in Nodes)
            {
                // Every node with hover enabled is updated on each call. Moving from one row to
                // another starts the old row leaving and the new row entering in the same call.
                if (GetProperty_MouseAnimationEnabled(node))
                {
                    SetNodeMouseAnimation(node, isInDisplay && node.Rect.Contains(mouseLocation));
                }

                SingleAccordionCategoryNode category_node = node as SingleAccordionCategoryNode;
                if (category_node != null)
                {
                    // Children are hover-tested only inside the parent's ContainerRect, the same
                    // gate the click hit test uses.
                    bool isInContainer = isInDisplay && category_node.ContainerRect.Contains(mouseLocation);
                    foreach (SingleAccordionContentNode content_node in category_node.Childrens)
                    {
                        if (GetProperty_MouseAnimationEnabled(content_node))
                        {
                            SetNodeMouseAnimation(content_node, isInContainer && content_node.Rect.Contains(mouseLocation));
                        }
                    }
                }
            }

            // Stop then start: the timer stops if no list has entries and restarts if any does.
            IntervalTimerStop();
            IntervalTimerStart();
        }

        /// <summary>
        /// 设置单个节点的鼠标移入移出动画状态
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="isEnter">鼠标是否在节点内</param>
        private void SetNodeMouseAnimation(SingleAccordionNode node, bool isEnter)
        {
            // An enter starts only from MouseLeave or MouseLeaveing; a node already entering or
            // entered is left alone. Reversing mid-leave mirrors used time so the slide continues
            // from its current offset. Example: total 200 with 50 elapsed leaving becomes 150
            // entering, and both evaluate EaseOut at 150.
            if (isEnter)
            {
                if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeave || node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeaveing)
                {
                    if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseLeaveing)
                    {
                        node.MouseAnimationUsedTime = GetProperty_MouseAnimationAllTimer(node) - node.MouseAnimationUsedTime;
                    }
                    node.MouseAnimationStatus = SingleAccordionNodeMouseAnimationStatuss.MouseEntering;
                    if (mouseAnimationList.IndexOf(node) == -1)
                    {
                        mouseAnimationList.Add(node);
                    }
                }
            }
            else
            {
                // A leave likewise starts only from MouseEnter or MouseEntering, with the same
                // time mirroring when it interrupts an enter.
                if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEnter || node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEntering)
                {
                    if (node.MouseAnimationStatus == SingleAccordionNodeMouseAnimationStatuss.MouseEntering)
                    {
                        node.MouseAnimationUsedTime = GetProperty_MouseAnimationAllTimer(node) - node.MouseAnimationUsedTime;
                    }
                    node.MouseAnimationStatus = SingleAccordionNodeMouseAnimationStatuss.MouseLeaveing;
                    if (mouseAnimationList.IndexOf(node) == -1)
                    {
                        mouseAnimationList.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// 移除不再需要的节点鼠标动画
        /// </summary>
        internal void RemoveNodeMouseAnimation()
        {
            // Nodes whose hover animation is no longer allowed, because of Center alignment or
            // their own or style setting, are reset to MouseLeave with time 0. They are collected
            // first and removed in a second pass, so the indexed loop never sees the list shrink.
            if (mouseAnimationList.Count < 1) return;

            List<SingleAccordionNode> removeList = new List<SingleAccordionNode>();
            for (int i = 0; i < mouseAnimationList.Count; i++)
            {
                if (Alignment == SingleAccordionAlignments.Center || !GetProperty_MouseAnimationEnabled(mouseAnimationList[i]))
                {
                    removeList.Add(mouseAnimationList[i]);
                }
            }

            if (removeList.Count > 0)
            {
                for (int i = 0; i < removeList.Count; i++)
                {
                    SingleAccordionNode node = removeList[i];
                    node.MouseAnimationStatus = SingleAccordionNodeMouseAnimationStatuss.MouseLeave;
                    node.MouseAnimationUsedTime = 0;
                    mouseAnimationList.Remove(node);
                }

                IntervalTimerStop();
                Invalidate();
            }
        }

        /// <summary>
        /// 有动画时开始动画
        /// </summary>
        private void IntervalTimerStart()
        {
            // The animation runs only when at least one of the three lists has entries. Callers
            // may call this freely, since an empty state starts nothing.
            if (mouseAnimationList.Count > 0 || ecAnimationList.Count > 0 || customAnimationList.Count > 0)
            {
                AnimationStart(this);
            }
        }

        /// <summary>
        /// 没有动画时停止动画
        /// </summary>
        private void IntervalTimerStop()
        {
            // The animation stops only when all three lists are empty, so finishing one kind of
            // animation cannot halt another still running.
            if (mouseAnimationList.Count < 1 && ecAnimationList.Count < 1 && customAnimationList.Count < 1)
            {
                AnimationStop(this);
            }
        }
        #endregion
    }
}
