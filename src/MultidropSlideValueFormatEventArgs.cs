/*
 * Passes one thumb and a format string to event handlers. ValueFormat has a public setter, so a
 * handler can replace the string given to the constructor, while Lump stays read-only.
 */
using System;

namespace QUASAREL
{
    public class MultidropSlideValueFormatEventArgs : System.EventArgs
    {

        private readonly MultidropSlideLump lump;
        private string valueFormat;

        public MultidropSlideLump Lump
        {
            get { return lump; }
        }

        public string ValueFormat
        {
            get { return valueFormat; }
            set { valueFormat = value; }
        }
        public MultidropSlideValueFormatEventArgs(MultidropSlideLump lump, string valueFormat)
        {
            this.lump = lump;
            this.valueFormat = valueFormat;
        }
    }
}
