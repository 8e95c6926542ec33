namespace QUASAREL.Design
{
    /// <summary>
    /// AngleLabel 设计器：控件的 Size 由旋转后的文本决定，因此与 ToggleSwitchDesigner 一样去掉全部尺寸控制柄
    /// </summary>
    public class AngleLabelDesigner : ToggleSwitchDesigner
    {
    }
}
