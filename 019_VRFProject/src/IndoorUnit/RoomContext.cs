/*
 * Keeps the room links for one indoor unit, each entry pairing a room with the Guid of the unit
 * that owns it, in an observable collection. Entries are found and removed by the room's own Guid,
 * and CloneObject builds a separate context from per-entry clones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFModel.Canvas;
using VRFModel.Common;
using System.Collections.ObjectModel;

namespace VRFProject.IndoorUnit
{
    [Serializable()]
    public class RoomContext : BaseModel
    {
        public RoomContext()
        {
            this.roomInfos = new ObservableCollection<RoomInfo>();
        }
        private ObservableCollection<RoomInfo> roomInfos;

        public ObservableCollection<RoomInfo> RoomInfos
        {
            get { return roomInfos; }
            set
            {
                UpdateProper(ref roomInfos, value, "RoomInfos");
            }
        }

        public void AddRoom(Guid iduGuid, Room room)
        {
            this.RoomInfos.Add(new RoomInfo(iduGuid,room));
        }

        public void DelRoom(Guid rid)
        {
            // Only the first entry whose room Guid matches is removed; an unknown Guid leaves the
            // list unchanged.
            RoomInfo roomInfo = this.RoomInfos.FirstOrDefault(item => item.m_Room.m_RoomGuid == rid);
            if (roomInfo != null)
            {
                this.RoomInfos.Remove(roomInfo);
            }
        }

        public RoomInfo GetRoomInfo(Guid roomGuid)
        {
            // Returns null when no entry holds a room with this Guid.
            RoomInfo roomInfo = this.RoomInfos.FirstOrDefault(item => item.m_Room.m_RoomGuid == roomGuid);
            return roomInfo;
        }

        public void ReSetIduGuid(Guid iduID)
        {
            // Overwrites the owner Guid on every entry, so all of them point at the given unit.
            foreach(RoomInfo ri in RoomInfos)
            {
                ri.m_iduGuid = iduID;
            }
        }

        public RoomContext CloneObject()
        {
            RoomContext rc = new RoomContext();
            foreach (RoomInfo ri in this.RoomInfos)
            {
                // Entries are cloned one by one and added in the same order.
                rc.RoomInfos.Add(ri.CloneObject());
            }
            return rc;
        }
    }
}
