/*
 * Holds an ARGB colour as four integer properties that can be edited and converted to a WPF Color
 * through ToColor.
 */
using System;
using System.Windows.Media;

namespace VRFSelectionCanvas.Model
{
    [Serializable]
    public class ColorCustomer : INPCBase
    {
        private int _A;
        private int _R;
        private int _G;
        private int _B;

        public ColorCustomer(int a, int r, int g, int b)
        {
            _A = a;
            _R = r;
            _G = g;
            _B = b;
        }

        /// <summary>
        /// Takes alpha from another instance, so colorCustomer must not be null.
        /// </summary>
        public ColorCustomer(int r, int g, int b, ColorCustomer colorCustomer)
        {
            _R = r;
            _G = g;
            _B = b;
            _A = colorCustomer.A;
        }

        public int A
        { 
            get
            {
                return _A;
            }
            set
            {
                UpdateProperty(ref _A, value);
            }
        }
        public int R
        {
            get
            {
                return _R;
            }
            set
            {
                UpdateProperty(ref _R,value);
            }
        }
        public int G
        {
            get
            {
                return _G;
            }
            set
            {
                UpdateProperty(ref _G,value);
            }
        }
        public int B
        {
            get
            {
                return _B;
            }
            set
            {
                UpdateProperty(ref _B,value);
            }
        }

        /// <summary>
        /// Each int is cast to byte, which in an unchecked context keeps the low 8 bits, so an R of
        /// 300 yields 44 and 256 yields 0.
        /// </summary>
        public Color ToColor()
        {
            return Color.FromArgb((byte)A, (byte)R, (byte)G, (byte)B);
        }
    }
}
