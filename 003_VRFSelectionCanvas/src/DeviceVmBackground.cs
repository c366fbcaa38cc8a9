/*
 * Wraps a PNG floor plan as a canvas item. The constructor checks the PNG header, stores the
 * caller's byte array itself rather than a copy, and takes the item's width and height from the
 * image's pixel size. Opacity starts at 1 and raises change notification through UpdateProperty.
 */
using System;
using System.IO;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 底图：PNG 图像数据随项目保存，大小取图像像素
    /// </summary>
    [Serializable]
    public class DeviceVmBackground : DesignerItemViewModelBase
    {
        private byte[] _ImageData;
        private double _Opacity = 1;

        public DeviceVmBackground(byte[] pngData)
        {
            // A PNG starts with an 8-byte signature and the IHDR chunk: width and height are the
            // big-endian ints at bytes 16 and 20.
            if (pngData.Length < 24 || pngData[1] != 'P' || pngData[2] != 'N' || pngData[3] != 'G')
                throw new InvalidDataException("The floor plan is not a PNG image.");
            _ImageData = pngData;
            m_BlockType = BlockType.Background;
            ItemWidth = ReadBigEndian(pngData, 16);
            ItemHeight = ReadBigEndian(pngData, 20);
            IsHitable = false;
        }

        private static int ReadBigEndian(byte[] data, int offset)
        {
            // Combines four bytes, most significant first; for example, bytes 00 00 03 20 give
            // 800.
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }

        public byte[] m_ImageData
        {
            get { return _ImageData; }
        }

        public double m_Opacity
        {
            get { return _Opacity; }
            // Setting an equal value raises no event.
            set { UpdateProperty(ref _Opacity, value); }
        }
    }
}
