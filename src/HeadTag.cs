namespace QUASAREL
{
    /// <summary>
    /// 工具箱图标资源的定位类型
    /// </summary>
    internal class HeadTag
    {
    }
}
