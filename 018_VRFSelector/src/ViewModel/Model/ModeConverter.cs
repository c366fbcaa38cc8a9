/*
 * Holds one matching result as a bindable record: model, split count, image, name, a set of text
 * fields named by position (Od1d2 and I1d1d2 through I8d1d2), line and accessory-library text, and
 * the indoor units and GeneratorUnits grouped under it. Setters go through the inherited
 * UpdateProperty with the property's name as a string, and Name is converted through
 * LanguageHelper whenever it is read. The dictionary forms of the contained units are created by
 * the constructor, while the single-collection forms stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFCommon;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model.WringModel;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 记录下匹配情况
    /// </summary>
    [Serializable]
    public class ModeConverter : BaseViewModel
    {

        string model;
        public string Model
        {
            get { return model; }
            set { UpdateProperty<string>(ref model, value, "Model"); }
        }

        int splitCount;
        public int SplitCount
        {
            get { return splitCount; }
            set { UpdateProperty<int>(ref splitCount, value, "SplitCount"); }
        }

        string image;
        public string Image
        {
            get { return image; }
            set { UpdateProperty<string>(ref image, value, "Image"); }
        }

        string name;
        public string Name
        {
            // The stored value is not returned as set: each read passes it to
            // LanguageHelper.GetControlLanguage, so the text a binding shows can differ from what
            // was assigned.
            get { return VRFSelector.Common.LanguageHelper.GetControlLanguage(name); }
            set { UpdateProperty<string>(ref name, value, "Name"); }
        }

        string od1d2;
        public string Od1d2
        {
            get { return od1d2; }
            set { UpdateProperty<string>(ref od1d2, value, "Od1d2"); }
        }

        string i1d1d2;
        public string I1d1d2
        {
            get { return i1d1d2; }
            set { UpdateProperty<string>(ref i1d1d2, value, "I1d1d2"); }
        }

        string i2d1d2;

        public string I2d1d2
        {
            get { return i2d1d2; }
            set { UpdateProperty<string>(ref i2d1d2, value, "I2d1d2"); }
        }

        string i3d1d2;

        public string I3d1d2
        {
            get { return i3d1d2; }
            set { UpdateProperty<string>(ref i3d1d2, value, "I3d1d2"); }
        }

        string i4d1d2;

        public string I4d1d2
        {
            get { return i4d1d2; }
            set { UpdateProperty<string>(ref i4d1d2, value, "I4d1d2"); }
        }

        string i5d1d2;

        public string I5d1d2
        {
            get { return i5d1d2; }
            set { UpdateProperty<string>(ref i5d1d2, value, "I5d1d2"); }
        }

        string i6d1d2;

        public string I6d1d2
        {
            get { return i6d1d2; }
            set { UpdateProperty<string>(ref i6d1d2, value, "I6d1d2"); }
        }

        string i7d1d2;

        public string I7d1d2
        {
            get { return i7d1d2; }
            set { UpdateProperty<string>(ref i7d1d2, value, "I7d1d2"); }
        }

        string i8d1d2;

        public string I8d1d2
        {
            get { return i8d1d2; }
            set { UpdateProperty<string>(ref i8d1d2, value, "I8d1d2"); }
        }

        string line;

        public string Line
        {
            get { return line; }
            set { UpdateProperty<string>(ref line, value, "Line"); }
        }

        #region  配件库相关属性

		string electricSource;
		public string ElectricSource
		{
			get { return electricSource; }
			set { UpdateProperty<string>(ref electricSource, value, "ElectricSource"); }
		}

		string breakWringDio;
		public string BreakWringDio
		{
			get { return breakWringDio; }
			set { UpdateProperty<string>(ref breakWringDio, value, "BreakWringDio"); }
		}
		#endregion
		/// <summary>
		/// 记录外机包含的内机信息
		/// </summary>
		public Dictionary<int, ObservableCollection<IndoorUnits>> ContainIndoors { get; set; }
		/// <summary>
		/// 每种分支组合对应内机的集合（Key中存了子机台数）
		/// </summary>
		public ObservableCollection<IndoorUnits> ContainIndoor { get; set; }
		/// <summary>
		/// 记录外机包含的GeneratorUnits信息
		/// </summary>
		public Dictionary<int, ObservableCollection<GeneratorUnits>> ContainGenerators { get; set; }
		/// <summary>
		/// 每种分支组合对应GeneratorUnits的集合（Key中存了子机台数）
		/// </summary>
		public ObservableCollection<GeneratorUnits> ContainGenerator { get; set; }


		/// <summary>
		/// Creates both dictionaries so callers can add entries by key at once; ContainIndoor,
		/// ContainGenerator and M_Guid keep their defaults until assigned.
		/// </summary>
		public ModeConverter()
        {
            ContainIndoors = new Dictionary<int, ObservableCollection<IndoorUnits>>();
			ContainGenerators = new Dictionary<int, ObservableCollection<GeneratorUnits>>();
		}

		/// <summary>
		/// Plain auto-property that does not go through UpdateProperty, unlike the text fields
		/// above.
		/// </summary>
		public Guid M_Guid { get; set; }
	}
}
