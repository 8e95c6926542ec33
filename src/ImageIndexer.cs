using System.Drawing;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 图标索引器：图片可直接设置，或由 ImageList 的 Index / Key 取得
    /// </summary>
    public class ImageIndexer
    {
        private ImageList imageList;
        private Image image;
        private int index = -1;
        private string key = "";

        /// <summary>
        /// 图片 (直接设置的图片优先，其次为 ImageList 中 Index 或 Key 对应的图片)
        /// </summary>
        public Image Image
        {
            get
            {
                if (image != null || imageList == null)
                {
                    return image;
                }
                if (index >= 0 && index < imageList.Images.Count)
                {
                    return imageList.Images[index];
                }
                return key.Length > 0 && imageList.Images.ContainsKey(key) ? imageList.Images[key] : null;
            }
            set
            {
                // Each source replaces the other two.
                image = value;
                index = -1;
                key = "";
            }
        }

        /// <summary>
        /// ImageList 索引 (-1 为无)
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                key = "";
                image = null;
            }
        }

        /// <summary>
        /// ImageList 键 ("" 为无)
        /// </summary>
        public string Key
        {
            get { return key; }
            set
            {
                key = value ?? "";
                index = -1;
                image = null;
            }
        }

        /// <summary>
        /// 同步 ImageList
        /// </summary>
        public void SyncIndexer(ImageList imageList)
        {
            this.imageList = imageList;
        }

        /// <summary>
        /// 是否应接受新图片 (与当前直接设置的图片不同时为 true)
        /// </summary>
        public bool EqualImage(Image value)
        {
            return image != value;
        }

        /// <summary>
        /// 是否应接受新索引 (与当前索引不同时为 true)
        /// </summary>
        public bool EqualIndex(int value)
        {
            return index != value;
        }

        /// <summary>
        /// 是否应接受新键 (与当前键不同时为 true)
        /// </summary>
        public bool EqualKey(string value)
        {
            return key != (value ?? "");
        }
    }
}
