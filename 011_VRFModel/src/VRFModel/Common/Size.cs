/*
 * Stores outline dimensions as three unparsed strings for length, height and width, formats them
 * for display and copies itself.
 */
using System;

namespace VRFModel.Common
{
    /// <summary>
    /// 外形尺寸
    /// </summary>
    [Serializable]
    public struct Size
    {
        private string _Length;
        /// <summary>
        /// 长
        /// </summary>
        public string Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        private string _Height;
        /// <summary>
        /// 高
        /// </summary>
        public string Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        private string _Width;
        /// <summary>
        /// 宽
        /// </summary>
        public string Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        public override string ToString()
        {
            // Null or empty parts print as "-". For example, Length "900", Height "1650" and an
            // empty Width give "900×1650×-"; the output order is length, height, width.
            string width = string.IsNullOrEmpty(this.Width) ? "-" : this.Width;
            string height = string.IsNullOrEmpty(this.Height) ? "-" : this.Height;
            string length = string.IsNullOrEmpty(this.Length) ? "-" : this.Length;
            return string.Format("{0}×{1}×{2}", length, height, width);
        }

        public Size Copy()
        {
            // Sets the backing fields directly; as a struct, plain assignment copies it as well,
            // and strings cannot be changed in place.
            return new Size() { _Height = this._Height, _Length = this._Length, _Width = this._Width };
        }
    }
}
