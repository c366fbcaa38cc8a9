/*
 * Holds the editable heat load index and room area for one heating room, checks them for the grid
 * through IDataErrorInfo, and turns them back into domain objects. Room is the room being edited,
 * and AllFloorHeatingCollection holds the rooms it is picked from. RoomClone builds a fresh
 * HeatingRoom from the edited numbers plus Room's type and bounds. CloneObject copies the model so
 * that the copy's Room points into the copy's own collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.Common;
using VRFModel.HotWater;
using VRFSelector.Common;
using VRFSelector.View.ValidationClass;
using System.ComponentModel;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class HeatingRoomModel : BaseViewModel,IDataErrorInfo
    {
        /// <summary>
        /// 验证项
        /// </summary>
        class OutdoorHeatingRoomData
        {
            [NumberRange(0, 9999, ErrorMessage = "ErrorMessage001")]
            public double HeatLoadIndex { get; set; }
            [NumberRange(0, 9999, ErrorMessage = "ErrorMessage001")]
            public double RoomArea { get; set; }
        }



        #region 设置清单验证需要

        public string Error
        {
            get
            {
                // Null means there is no error for the object as a whole; per-field errors come
                // from the indexer.
                return null;
            }
        }
        public string this[string columnName]
        {
            get
            {
                // Checks the bound column name against the metadata class, so a HeatLoadIndex of
                // 12000 falls outside the 0 to 9999 range.
                return this.ValidateProperty<HeatingRoomModel.OutdoorHeatingRoomData>(columnName);
            }
        }
        #endregion
        public HeatingRoomModel()
        {
            AllFloorHeatingCollection = new ObservableCollection<HeatingRoom>();
        }

        public ObservableCollection<HeatingRoom> AllFloorHeatingCollection
        {
            get;
            set;
        }

        private double heatLoadIndex;
        public double HeatLoadIndex
        {
            get { return heatLoadIndex; }
            set
            {
                this.UpdateProperty(ref heatLoadIndex, value, "HeatLoadIndex");
            }
        }

        private double roomArea;
        public double RoomArea
        {
            get { return roomArea; }
            set
            {
                this.UpdateProperty(ref roomArea, value, "RoomArea");
            }
        }

        /// <summary>
        /// 绑定单位
        /// </summary>
        public PreferenceUnits Units
        {
            get
            {
                // Nothing is stored here: it reads the global preference units on every read, so a
                // change of preferences shows up on the next read.
                return VRFSelector.Common.PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            }
        }

        private HeatingRoom room;
        public HeatingRoom Room
        {
            get { return room; }
            set {
                this.UpdateProperty(ref room, value, "Room");
            }
        }

        /// <summary>
        /// 新建对象　新建引用地址，副本
        /// </summary>
        public HeatingRoom RoomClone
        {
            // Builds a new HeatingRoom on every read, so two reads give two separate objects, and
            // Room must be set first or this throws. The GUID, room type and both bounds come from
            // Room. The heat load index and area come from this model's edited values, with the
            // area going in as UIValue_ft2.
            get {
                HeatingRoom roomClone = new HeatingRoom();
                roomClone.m_GuidSelft = room.m_GuidSelft;
                roomClone.m_HeatLoadIndex = new VRFCommon.Units.HeatLoad { UIValue = this.HeatLoadIndex };
                roomClone.m_RoomArea = new VRFCommon.Units.Enum.Area2 { UIValue_ft2 = this.RoomArea};
                roomClone.m_RoomType = this.Room.m_RoomType;
                roomClone.m_HeatLoadIndexLow = this.Room.m_HeatLoadIndexLow;
                roomClone.m_HeatLoadIndexUp = this.Room.m_HeatLoadIndexUp;
                return roomClone;

            }
        }

        public HeatingRoomModel CloneObject()
        {
            HeatingRoomModel heatingCloneObject = new HeatingRoomModel();
            // The copy's collection holds the same HeatingRoom instances, not copies, so edits to
            // a room show through both models.
            foreach (var heatRoom in this.AllFloorHeatingCollection)
            {
                heatingCloneObject.AllFloorHeatingCollection.Add(heatRoom);
            }
            heatingCloneObject.HeatLoadIndex = this.HeatLoadIndex;
            heatingCloneObject.RoomArea = this.RoomArea;
            // Room is matched by GUID among those shared instances and is null if none matches.
            // this.Room must be non-null here.
            heatingCloneObject.Room = heatingCloneObject.AllFloorHeatingCollection.FirstOrDefault(p => p.m_GuidSelft == this.Room.m_GuidSelft);

            return heatingCloneObject;
        }

        #region 选型清单界面绑定
        public string Roomtype_Lang
        {
            get
            {
                // Label texts for the selection list columns, looked up by key on every read.
                return LanguageHelper.GetControlLanguage("roomType_Lang");
            }

        }
        public string Heatloadindex_Lang
        {
            get
            {
                return LanguageHelper.GetControlLanguage("heatloadindex_Lang");
            }

        }
        public string RoomArea_Lang
        {
            get
            {
                return LanguageHelper.GetControlLanguage("roomArea_Lang");
            }

        }

        #endregion

    }
}
