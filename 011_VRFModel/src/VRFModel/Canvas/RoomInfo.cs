/*
 * Records where one indoor unit sits after it is dropped on the canvas: the unit id, the Room it
 * is in, and its install and duct-outlet heights. From these it derives the release height H0, an
 * effective supply/return height that depends on whether the unit series has a built-in sensor
 * module, and an effective room area capped at 250.
 */
using System;
using System.Linq;
using VRFModel.Common;
using VRFCommon.Units;
using VRFModel.Enum;
using VRFCommon.Units.Enum;

namespace VRFModel.Canvas
{
    /// <summary>
    /// 室内机放到画布上后记录的属性
    /// </summary>
    [Serializable]
    public class RoomInfo : BaseModel
    {
        private Guid iduGuid;

        /// <summary>
        /// This holds a reference to the Room rather than a copy, so changes to that Room show
        /// through in the height and area results.
        /// </summary>
        private Room Room;

        private Length InstallHeight;

        private Length DuctOutletHeight;

        /// <summary>
        /// 室内机guid
        /// </summary>
        public Guid m_iduGuid
        {
            get { return iduGuid; }
            set { UpdateProper(ref iduGuid, value, "m_iduGuid"); }
        }

        /// <summary>
        /// 所在房间
        /// </summary>
        public Room m_Room
        {
            set { UpdateProper(ref Room, value, "m_Room"); }
            get { return Room; }
        }
        /// <summary>
        /// 室内机 设置的安装高度
        /// </summary>
        public Length m_InstallHeight
        {
            get { return InstallHeight; }
            set { UpdateProper(ref InstallHeight, value, "m_InstallHeight"); }
        }

        /// <summary>
        /// 风管机  可设置的风管出风高度
        /// </summary>
        public Length m_DuctOutletHeight
        {
            get { return DuctOutletHeight; }
            set { UpdateProper(ref DuctOutletHeight, value, "m_DuctOutletHeight"); }
        }


        /// <summary>
        /// 送回风高度 = H0
        /// </summary>
        /// <returns></returns>
        public Length GetEffectiveHeight(IDUSeriesType IDUSeries)
        {
            // A new Length is returned with only CalcValue set, so the result is separate from
            // both the room's height and the unit's heights.
            Length effectiveHeight = new Length();//送回风高度 = H0
            Length roomHeight = m_Room.GetRoomHeight();//所在的房间高度
            Length H0 = GetH0ReleaseHeight();//机组的送风高度
            // With a built-in module, an H0 of 2.0 in a 3.6 room gives min(3.6, 2.2) = 2.2. An H0
            // of 2.5 gives the full 3.6.
            if (IDUSeries.m_IsRefSensorBuiltIn)//内置模块
            {
                if (H0.CalcValue <= 2.2)//如果<=有效下送风高度
                    effectiveHeight.CalcValue = Math.Min(roomHeight.CalcValue, 2.2);
                else
                    effectiveHeight.CalcValue = roomHeight.CalcValue;
            }
            else //外置模块
            {
                // With an external module, H0 below 1.8 is used directly but never below 0.6, so
                // 1.5 gives 1.5 and 0.4 gives 0.6. H0 above 2.2 gives the room height, and H0 from
                // 1.8 to 2.2 gives min(room height, 2.2).
                if (H0.CalcValue < 1.8)
                    effectiveHeight.CalcValue = Math.Max(H0.CalcValue, 0.6);
                else if (H0.CalcValue > 2.2)
                    effectiveHeight.CalcValue = roomHeight.CalcValue;
                else
                    effectiveHeight.CalcValue = Math.Min(roomHeight.CalcValue, 2.2);
            }
            return effectiveHeight;
        }

        /// <summary>
        /// 送风高度
        /// </summary>
        /// <returns></returns>
        public Length GetH0ReleaseHeight()
        {
            // The duct outlet height wins only when it is positive and below the install height.
            // With an install height of 2.8, an outlet of 2.5 gives 2.5, while an outlet of 0 or
            // 3.0 gives 2.8.
            if (m_DuctOutletHeight.CalcValue > 0 && m_DuctOutletHeight.CalcValue < m_InstallHeight.CalcValue)
                return m_DuctOutletHeight;
            return m_InstallHeight;
        }
        /// <summary>
        /// 所在房间的面积
        /// </summary>
        /// <returns></returns>
        public Area2 GetEffectiveArea2()
        {
            // The cap is built first and replaced only for smaller rooms. A 300 room therefore
            // yields a new Area2 of 250.
            Area2 effectiveArea2 = new Area2() { CalcValue = 250 };
            Area2 roomArea2 = m_Room.m_RoomArea;
            // At 250 or below, the room's own Area2 instance is returned, not a copy. For example,
            // a room of 120 yields that same object.
            if (roomArea2.CalcValue <= 250)
            {
                effectiveArea2 = m_Room.m_RoomArea;
            }
            return effectiveArea2;
        }


        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public RoomInfo CloneObject()
        {
            // The two heights are copied so the clone can be edited independently, but m_Room is
            // shared with the original.
            RoomInfo roomInfo = new RoomInfo();
            roomInfo.m_iduGuid = m_iduGuid;
            roomInfo.m_InstallHeight = m_InstallHeight.Copy();
            roomInfo.m_DuctOutletHeight = m_DuctOutletHeight.Copy();
            roomInfo.m_Room = m_Room;
            return roomInfo;
        }

        public RoomInfo(Guid iduGuid, Room room)
        {
            m_iduGuid = iduGuid;
            m_Room = room;
        }

        /// <summary>
        /// The parameterless constructor leaves every field unset. Callers must assign m_Room and
        /// both heights before calling the Get methods.
        /// </summary>
        public RoomInfo()
        {
        }
    }
}
