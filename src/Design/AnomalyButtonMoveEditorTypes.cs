/*
 * Internal enum listing eight Anchor values, for the four sides and four corners, and five Move
 * values, for the four sides plus center.
 */
namespace QUASAREL.Design
{
    internal enum AnomalyButtonMoveEditorTypes
    {
        #region

        Anchor_Left,
        Anchor_Right,
        Anchor_Top,
        Anchor_Bottom,
        Anchor_LeftTop,
        Anchor_RightTop,
        Anchor_LeftBottom,
        Anchor_RightBottom,

        Move_Left,
        Move_Right,
        Move_Top,
        Move_Bottom,
        Move_Center,

        #endregion
    }
}
