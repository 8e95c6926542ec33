using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUASAREL.Design
{
    /// <summary>
    /// AnomalyButton 位置编辑器的下拉面板：外圈八个按钮停靠到边和角，内圈五个按钮拖动移动
    /// </summary>
    [ToolboxItem(false)]
    internal class AnomalyButtonMoveEditorForm : UserControl
    {
        public Button Anchor_Left_Btn, Anchor_Right_Btn, Anchor_Top_Btn, Anchor_Bottom_Btn;
        public Button Anchor_LeftTop_Btn, Anchor_RightTop_Btn, Anchor_LeftBottom_Btn, Anchor_RightBottom_Btn;
        public Button Move_Left_Btn, Move_Right_Btn, Move_Top_Btn, Move_Bottom_Btn, Move_Center_Btn;

        public AnomalyButtonMoveEditorForm()
        {
            SuspendLayout();
            // A 5 x 5 grid: anchors on the outer ring, moves around the centre.
            Anchor_LeftTop_Btn = AddButton(AnomalyButtonMoveEditorTypes.Anchor_LeftTop, "┏", 0, 0);
            Anchor_Top_Btn = AddButton(AnomalyButtonMoveEditorTypes.Anchor_Top, "━", 2, 0);
            Anchor_RightTop_Btn = AddButton(AnomalyButtonMoveEditorTypes.Anchor_RightTop, "┓", 4, 0);
            Anchor_Left_Btn = AddButton(AnomalyButtonMoveEditorTypes.Anchor_Left, "┃", 0, 2);
            Anchor_Right_Btn = AddButton(AnomalyButtonMoveEditorTypes.Anchor_Right, "┃", 4, 2);
            Anchor_LeftBottom_Btn = AddButton(AnomalyButtonMoveEditorTypes.Anchor_LeftBottom, "┗", 0, 4);
            Anchor_Bottom_Btn = AddButton(AnomalyButtonMoveEditorTypes.Anchor_Bottom, "━", 2, 4);
            Anchor_RightBottom_Btn = AddButton(AnomalyButtonMoveEditorTypes.Anchor_RightBottom, "┛", 4, 4);
            Move_Top_Btn = AddButton(AnomalyButtonMoveEditorTypes.Move_Top, "↕", 2, 1);
            Move_Left_Btn = AddButton(AnomalyButtonMoveEditorTypes.Move_Left, "↔", 1, 2);
            Move_Center_Btn = AddButton(AnomalyButtonMoveEditorTypes.Move_Center, "✥", 2, 2);
            Move_Right_Btn = AddButton(AnomalyButtonMoveEditorTypes.Move_Right, "↔", 3, 2);
            Move_Bottom_Btn = AddButton(AnomalyButtonMoveEditorTypes.Move_Bottom, "↕", 2, 3);
            BackColor = Color.White;
            Size = new Size(160, 160);
            ResumeLayout(false);
        }

        private Button AddButton(AnomalyButtonMoveEditorTypes type, string text, int column, int row)
        {
            Button button = new Button() { Tag = type, Text = text, Location = new Point(column * 32, row * 32), Size = new Size(32, 32), FlatStyle = FlatStyle.Flat };
            Controls.Add(button);
            return button;
        }
    }
}
