/*
 * Limits a control's resize handles according to its Orientation property, which is read through
 * TypeDescriptor.
 */
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace QUASAREL.Design
{
	public class TrackBarPlusDesigner : ControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				object mTrackBarPlus = this.Component;
				//根据方向设置来控制尺寸控制柄
				PropertyDescriptor property = TypeDescriptor.GetProperties(mTrackBarPlus)["Orientation"];
				if (property != null)
				{
					TrackBarPlusOrientations mTrackBarPlusOrientations = (TrackBarPlusOrientations)property.GetValue(mTrackBarPlus);
					// Horizontal orientations lose the top and bottom handles and any other value
					// loses left and right; without an Orientation property the base rules apply.
					if (mTrackBarPlusOrientations == TrackBarPlusOrientations.HorizontalTop || mTrackBarPlusOrientations == TrackBarPlusOrientations.HorizontalBottom)
					{
						return base.SelectionRules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
					}
					else
					{
						return base.SelectionRules & ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
					}
				}
				return base.SelectionRules;
			}
		}

		public TrackBarPlusDesigner()
		{

		}

	}
}
