/*
 * Holds the text, image, tag and enabled flag of one list entry, plus a reference to an owning
 * DropDownListPlusItemCollection.
 */
using System.Drawing;

namespace QUASAREL {
    public class DropDownListPlusItem {
        private bool enabled = true;
        public bool Enabled {
            get { return enabled; }
            set { enabled = value; }
        }

        public string Text { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }

        private DropDownListPlusItemCollection owner = null;
        public DropDownListPlusItemCollection Owner {
            get { return owner; }
            protected internal set { owner = value; }
        }

        /// <summary>
        /// The copy leaves Owner null, so it starts outside any collection; its Image and Tag point
        /// to the same objects as the source item.
        /// </summary>
        public DropDownListPlusItem Copy() {
            return new DropDownListPlusItem() {
                Enabled = this.Enabled,
                Text = this.Text,
                Image = this.Image,
                Tag = this.Tag
            };
        }
    }


}
