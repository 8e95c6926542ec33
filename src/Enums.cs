namespace QUASAREL
{
    /// <summary>
    /// 微口标签控件导航栏按钮样式
    /// </summary>
    public enum TabControlPlusNavigationButtonStyles
    {
        /// <summary>
        /// 矩形区域显示样式 (缺省)
        /// </summary>
        Default,

        /// <summary>
        /// 带有图片的样式
        /// </summary>
        Image
    }

    /// <summary>
    /// 微口标签控件导航栏按钮种类
    /// </summary>
    public enum TabControlPlusNavigationButtonTypes
    {
        /// <summary>
        /// 向前移动至上一个标签页
        /// </summary>
        Prev,

        /// <summary>
        /// 向后移动至下一个标签页
        /// </summary>
        Next
    }

    /// <summary>
    /// 微口标签控件分离器样式枚举
    /// </summary>
    public enum TabControlPlusPickerItemSplitterStyles
    {
        /// <summary>
        /// 无分离器样式
        /// </summary>
        None,

        /// <summary>
        /// 直线分离器样式
        /// </summary>
        Line,

        /// <summary>
        /// 渐变线样式
        /// </summary>
        GradualLine
    }

    /// <summary>
    /// 微口可视标签控制器 标签栏位置方位枚举
    /// </summary>
    public enum TabControlPlusTabBarAlignments
    {
        /// <summary>
        /// 上
        /// </summary>
        Top,

        /// <summary>
        /// 下
        /// </summary>
        Bottom,

        /// <summary>
        /// 左
        /// </summary>
        Left,

        /// <summary>
        /// 右
        /// </summary>
        Right
    }

    /// <summary>
    /// 标签项目宽度模式属性枚举
    /// </summary>
    public enum TabItemAutoWidthMode
    {
        /// <summary>
        /// 自动设置宽度大小
        /// </summary>
        Auto,

        /// <summary>
        /// 真
        /// </summary>
        True,

        /// <summary>
        /// 假
        /// </summary>
        False
    }

    /// <summary>
    /// 标签项目关闭按钮可视性模式属性枚举
    /// </summary>
    public enum TabItemCloseButtonVisibles
    {
        /// <summary>
        /// 自动设置可视性
        /// </summary>
        Auto,

        /// <summary>
        /// 真
        /// </summary>
        True,

        /// <summary>
        /// 假
        /// </summary>
        False
    }

    /// <summary>
    /// 标签项目关闭按钮对齐模式枚举
    /// </summary>
    public enum TabItemColseButtonAlignments
    {
        /// <summary>
        /// 左
        /// </summary>
        Left,

        /// <summary>
        /// 右
        /// </summary>
        Right
    }

    /// <summary>
    /// 标签项目图标可视性模式属性枚举
    /// </summary>
    public enum TabItemIcoVisibles
    {
        /// <summary>
        /// 自动设置可视性
        /// </summary>
        Auto,

        /// <summary>
        /// 真
        /// </summary>
        True,

        /// <summary>
        /// 假
        /// </summary>
        False
    }

    /// <summary>
    /// 微口文本滑动方向枚举
    /// </summary>
    public enum TextSlideOrientation
    {
        /// <summary>
        /// 自左向右滑动
        /// </summary>
        LeftToRight,

        /// <summary>
        /// 自右向左滑动
        /// </summary>
        RightToLeft
    }

    /// <summary>
    /// 温度计刻度标记类型枚举
    /// </summary>
    public enum ThermometerMarkAlignment
    {
        /// <summary>
        /// 左
        /// </summary>
        Left,

        /// <summary>
        /// 右
        /// </summary>
        Right
    }

    /// <summary>
    /// 微口开关样式枚举
    /// </summary>
    public enum ToggleSwitchStyles
    {
        /// <summary>
        /// 长方型样式
        /// </summary>
        Default,
        
        /// <summary>
        /// 圆形样式 (在样式内显示文字文本)
        /// </summary>
        CircularChar,
        
        /// <summary>
        /// 圆形样式 (在样式外部显示文字文本)
        /// </summary>
        CircularZoom,
        
        /// <summary>
        /// 扁平样式
        /// </summary>
        FlatText
    }

    /// <summary>
    /// 微口工具提示框 箭头方位枚举
    /// </summary>
    public enum ToolTipPlusAnchors
    {
        /// <summary>
        /// 上 (箭头方位)
        /// </summary>
        TopCenter,  

        /// <summary>
        /// 左 (箭头方位)
        /// </summary>
        LeftCenter, 

        /// <summary>
        /// 右 (箭头方位)
        /// </summary>
        RightCenter,
        
        /// <summary>
        /// 下 (箭头方位)
        /// </summary>
        BottomCenter
    }

    /// <summary>
    /// 微口工具提示框 标题布局枚举
    /// </summary>
    public enum ToolTipPlusTitleLayouts
    {
        /// <summary>
        /// 上
        /// </summary>
        Top,
        
        /// <summary>
        /// 左
        /// </summary>
        Left,
        
        /// <summary>
        /// 右
        /// </summary>
        Right,

        /// <summary>
        /// 下
        /// </summary>
        Bottom
    }

    /// <summary>
    /// 微口滑杆方向枚举
    /// </summary>
    public enum TrackBarPlusOrientations
    {
        /// <summary>
        /// 水平向上
        /// </summary>
        HorizontalTop,

        /// <summary>
        /// 水平向下
        /// </summary>
        HorizontalBottom,

        /// <summary>
        /// 垂直向左
        /// </summary>
        VerticalLeft,

        /// <summary>
        /// 垂直向右
        /// </summary>
        VerticalRight
    }

    /// <summary>
    /// 微口滑杆样式枚举
    /// </summary>
    public enum TrackBarPlusStyles
    {
        /// <summary>
        /// 椭圆形
        /// </summary>
        Excircle,

        /// <summary>
        /// 内圆
        /// </summary>
        InnerCircle,

        /// <summary>
        /// 方形
        /// </summary>
        Square
    }

    /// <summary>
    /// 微口垂直均化分割线文字对齐枚举
    /// </summary>
    public enum VHalvingLineTextAlignment
    {
        /// <summary>
        /// 左上 左下
        /// </summary>
        Left,

        /// <summary>
        /// 居中
        /// </summary>
        Center,

        /// <summary>
        /// 右上 右下
        /// </summary>
        Right
    }

    /// <summary>
    /// 水波效果样式枚举
    /// </summary>
    public enum WaterRipplesStyles
    {
        /// <summary>
        /// 方形
        /// </summary>
        Quadrangle,

        /// <summary>
        /// 圆形
        /// </summary>
        Circle
    }
}
