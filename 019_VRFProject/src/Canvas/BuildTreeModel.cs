/*
 * Keeps an ordered tree of buildings, floors and rooms in BuildList and raises
 * BuildTreeUpdateEvent with a (building, floor, room) id triple and an action after node changes.
 * Nodes are found by walking BuildList, then each build's FloorList, then each floor's RoomList,
 * matching Guid fields. Guid.Empty in a triple marks the levels below the node being addressed.
 * Deletes cascade bottom-up, and each level raises its Delete notification before it is detached.
 * Moves shift a node one position among its siblings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VRFModel.Canvas;
using VRFModel.Common;
using VRFSelectionCanvas.Enum;

namespace VRFProject.Canvas
{
    /// <summary>
    /// Marked serializable so the whole tree in BuildList can be persisted; the NonSerialized
    /// attribute on the event's backing field keeps subscribed handlers out of that stream, so
    /// after deserialization the event has no listeners until subscribers attach again.
    /// </summary>
    [Serializable]
    public class BuildTreeModel : BaseModel
    {
        /// <summary>
        /// 建筑、楼层更新委托
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="fid"></param>
        /// <param name="rid"></param>
        /// <param name="nodeAction"></param>
        public delegate void BuildTreeUpdateDelegate(Guid bid, Guid fid, Guid rid, TreeNodeAction nodeAction);

        /// <summary>
        /// 建筑、楼层更新事件
        /// </summary>
        [field:NonSerialized]
        public event BuildTreeUpdateDelegate BuildTreeUpdateEvent;

        /// <summary>
        /// Root of the tree: each Build owns a FloorList and each floor a RoomList; every lookup,
        /// delete and move below starts its walk here.
        /// </summary>
        private ObservableCollection<Build> buildList = new ObservableCollection<Build>();

        /// <summary>
        /// 建筑列表
        /// </summary>
        public ObservableCollection<Build> BuildList
        {
            get { return buildList; }
            // Assigning a new collection replaces the whole tree at once, and no
            // BuildTreeUpdateEvent is raised for it, unlike the per-node methods.
            set { UpdateProper(ref buildList, value); }
        }

        /// <summary>
        /// 添加默认建筑-楼层-房间树
        /// </summary>
        /// <param name="buildName"></param>
        /// <param name="floorName"></param>
        /// <param name="roomName"></param>
        /// <param name="defLayerName"></param>
        /// <param name="toolLayerName"></param>
        public void InitBuildTree(string buildName, string floorName, string roomName, string defLayerName, string toolLayerName)
        {
            // Builds a default tree of one building and one floor; the floor, room and two layer
            // names go to Build.InitFloor, and AddBuild then appends the building and notifies.
            Build build = new Build(buildName);
            build.InitFloor(floorName, roomName, defLayerName, toolLayerName);
            AddBuild(build);
        }

        /// <summary>
        /// 添加建筑
        /// </summary>
        /// <param name="build"></param>
        public void AddBuild(Build build)
        {
            BuildList.Add(build);

            // 如有监听者，主动通知
            if (BuildTreeUpdateEvent != null)
            {
                // Floor and room ids are Guid.Empty, so a listener learns only the building id;
                // floors and rooms already inside the added build are not announced one by one.
                BuildTreeUpdateEvent(build.BuildGuid, Guid.Empty, Guid.Empty, TreeNodeAction.Add);
            }
        }

        /// <summary>
        /// 添加楼层
        /// </summary>
        /// <param name="buildFloor"></param>
        public void AddFloor(BuildFloor buildFloor)
        {
            // The parent building is found through the floor's own BuildGuid; if no building
            // matches, the floor is not inserted.
            Build build = BuildList.FirstOrDefault(item => item.BuildGuid == buildFloor.BuildGuid);
            if (build != null)
            {
                build.AddFloor(buildFloor);
            }

            // 如有监听者，主动通知
            if (BuildTreeUpdateEvent != null)
            {
                // Raised whether or not a matching building was found, so a listener can receive
                // ids of a floor that is not in the tree, and GetBuildTreeNode then returns null
                // for them.
                BuildTreeUpdateEvent(buildFloor.BuildGuid, buildFloor.FloorGuid, Guid.Empty, TreeNodeAction.Add);
            }
        }

        /// <summary>
        /// 添加房间
        /// </summary>
        /// <param name="room"></param>
        public void AddRoom(Room room)
        {
            // Walks building then floor using the ids stored on the room; if either level is
            // missing, the room is not inserted.
            Build build = BuildList.FirstOrDefault(item => item.BuildGuid == room.m_BuildGuid);
            if (build != null)
            {
                BuildFloor buildFloor = build.FloorList.FirstOrDefault(item => item.FloorGuid == room.m_FloorGuid);
                if (buildFloor != null)
                {
                    buildFloor.AddRoom(room);
                }
            }

            // 如有监听者，主动通知
            if (BuildTreeUpdateEvent != null)
            {
                // Fires whether or not the room was inserted, carrying the full id triple.
                BuildTreeUpdateEvent(room.m_BuildGuid, room.m_FloorGuid, room.m_RoomGuid, TreeNodeAction.Add);
            }
        }

        /// <summary>
        /// 编辑建筑
        /// </summary>
        /// <param name="build"></param>
        public void EditBuild(Build build)
        {
            // The stored instance is looked up by id and handed the passed build through Updata;
            // the passed object itself is never put into the tree.
            Build buildTemp = GetBuild(build.BuildGuid);
            if (buildTemp != null)
            {
                buildTemp.Updata(build);
                // 如有监听者，主动通知
                if (BuildTreeUpdateEvent != null)
                {
                    // Unlike the add methods, edit notifications are raised only when the target
                    // node exists.
                    BuildTreeUpdateEvent(buildTemp.BuildGuid, Guid.Empty, Guid.Empty, TreeNodeAction.Edit);
                }
            }
        }

        /// <summary>
        /// 编辑楼层
        /// </summary>
        /// <param name="buildFloor"></param>
        public void EditFloor(BuildFloor buildFloor)
        {
            // Located by both ids, so a floor whose BuildGuid names another building is not found,
            // and no event fires.
            BuildFloor floorTemp = GetFloor(buildFloor.BuildGuid, buildFloor.FloorGuid);
            if (floorTemp != null)
            {
                floorTemp.Updata(buildFloor);
                // 如有监听者，主动通知
                if (BuildTreeUpdateEvent != null)
                {
                    BuildTreeUpdateEvent(floorTemp.BuildGuid, floorTemp.FloorGuid, Guid.Empty, TreeNodeAction.Edit);
                }
            }
        }

        /// <summary>
        /// 编辑房间
        /// </summary>
        /// <param name="room"></param>
        public void EditRoom(Room room)
        {
            // Same pattern three levels deep; a miss at any level makes the call do nothing.
            Room roomTemp = GetRoom(room.m_BuildGuid, room.m_FloorGuid, room.m_RoomGuid);
            if (roomTemp != null)
            {
                roomTemp.Updata(room);
                // 如有监听者，主动通知
                if (BuildTreeUpdateEvent != null)
                {
                    BuildTreeUpdateEvent(room.m_BuildGuid, room.m_FloorGuid, room.m_RoomGuid, TreeNodeAction.Edit);
                }
            }
        }

        /// <summary>
        /// 获取树节点
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="fid"></param>
        /// <param name="rid"></param>
        /// <returns></returns>
        public object GetBuildTreeNode(Guid bid, Guid fid, Guid rid)
        {
            // Starts as a bare object, not null: when bid is Guid.Empty this placeholder is
            // returned, and it matches none of Build, BuildFloor or Room, so callers using
            // as-casts get null from each.
            object obj = new object();

            if (bid != Guid.Empty)
            {
                // A deeper id replaces the result only when the level above was given. For
                // example, (b, f, Empty) returns the floor, while (b, Empty, r) returns the
                // building because rid is checked only inside the fid branch. A given but unknown
                // id yields null.
                obj = GetBuild(bid);
                if (fid != Guid.Empty)
                {
                    obj = GetFloor(bid, fid);
                    if (rid != Guid.Empty)
                    {
                        obj = GetRoom(bid, fid, rid);
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// 获取指定建筑
        /// </summary>
        /// <param name="bid"></param>
        /// <returns></returns>
        public Build GetBuild(Guid bid)
        {
            // Returns null when no building has this id; duplicate ids resolve to the first in
            // list order.
            Build build = BuildList.FirstOrDefault(item => item.BuildGuid == bid);
            return build;
        }
        
        /// <summary>
        /// 获取指定楼层
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="fid"></param>
        /// <returns></returns>
        public BuildFloor GetFloor(Guid bid, Guid fid)
        {
            // Only the floors of building bid are searched; an unknown bid returns null without
            // looking further.
            Build build = BuildList.FirstOrDefault(item => item.BuildGuid == bid);
            if (build != null)
            {
                BuildFloor floor = build.FloorList.FirstOrDefault(item => item.FloorGuid == fid);
                return floor;
            }

            return null;
        }
        
        /// <summary>
        /// 获取指定楼层
        /// </summary>
        /// <param name="fid"></param>
        /// <returns></returns>
        public BuildFloor GetFloor(Guid fid)
        {
            // Searches the floors of every building in BuildList order and returns the first
            // match, so no building id is needed.
            foreach (var buildItem in BuildList)
            {
                BuildFloor floor = buildItem.FloorList.FirstOrDefault(item => item.FloorGuid == fid);
                if (floor != null)
                {
                    return floor;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取指定房间
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="fid"></param>
        /// <param name="rid"></param>
        /// <returns></returns>
        public Room GetRoom(Guid bid, Guid fid, Guid rid)
        {
            // Returns null as soon as any level is missing.
            Build build = BuildList.FirstOrDefault(item => item.BuildGuid == bid);
            if (build != null)
            {
                BuildFloor floor = build.FloorList.FirstOrDefault(item => item.FloorGuid == fid);
                if (floor != null)
                {
                    Room room = floor.RoomList.FirstOrDefault(item => item.m_RoomGuid == rid);
                    return room;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取指定房间
        /// </summary>
        /// <param name="rid"></param>
        /// <returns></returns>
        public Room GetRoom(Guid rid)
        {
            // Visits every floor of every building, and the first matching room in that order
            // wins.
            foreach (var buildItem in BuildList)
            {
                foreach (var floorItem in buildItem.FloorList)
                {
                    Room room = floorItem.RoomList.FirstOrDefault(item => item.m_RoomGuid == rid);
                    if (room != null)
                    {
                        return room;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 删除指定建筑
        /// </summary>
        /// <param name="bid"></param>
        public void DeleteBuild(Guid bid)
        {
            // Floors, and through them rooms, are deleted one at a time first, so each child
            // raises its own Delete notification before the building's.
            Build build = BuildList.FirstOrDefault(item => item.BuildGuid == bid);
            if (build != null)
            {
                // The loop ends because each DeleteFloor call removes FloorList[0] from the build;
                // it passes the floor's own BuildGuid, which must match this building for the
                // floor to be found.
                while (build.FloorList.Count > 0)
                {
                    DeleteFloor(build.FloorList[0].BuildGuid, build.FloorList[0].FloorGuid);
                }

                if (BuildTreeUpdateEvent != null)
                {
                    // Raised while the building is still in BuildList, so a handler can still
                    // resolve it by id; removal follows.
                    BuildTreeUpdateEvent(build.BuildGuid, Guid.Empty, Guid.Empty, TreeNodeAction.Delete);
                }

                BuildList.Remove(build);
            }
        }

        /// <summary>
        /// 删除指定楼层
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="fid"></param>
        public void DeleteFloor(Guid bid, Guid fid)
        {
            Build build = BuildList.FirstOrDefault(item => item.BuildGuid == bid);
            if (build != null)
            {
                // Same order as DeleteBuild: rooms first, then this floor's notification, then
                // detachment through build.DeleteFloor.
                BuildFloor floor = build.FloorList.FirstOrDefault(item => item.FloorGuid == fid);
                if (floor != null)
                {
                    // Each DeleteRoom call takes RoomList[0] out through floor.DelRoom, so Count
                    // falls toward zero.
                    while (floor.RoomList.Count>0)
                    {
                        DeleteRoom(floor.RoomList[0].m_BuildGuid, floor.RoomList[0].m_FloorGuid, floor.RoomList[0].m_RoomGuid);
                    }

                    if (BuildTreeUpdateEvent != null)
                    {
                        // The floor is still attached here, so listeners can look it up.
                        BuildTreeUpdateEvent(floor.BuildGuid, floor.FloorGuid, Guid.Empty, TreeNodeAction.Delete);
                    }

                    build.DeleteFloor(floor);
                }
            }
        }

        /// <summary>
        /// 删除指定房间
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="fid"></param>
        /// <param name="rid"></param>
        public void DeleteRoom(Guid bid, Guid fid, Guid rid)
        {
            Build build = BuildList.FirstOrDefault(item => item.BuildGuid == bid);
            if (build != null)
            {
                BuildFloor floor = build.FloorList.FirstOrDefault(item => item.FloorGuid == fid);
                if (floor != null)
                {
                    // A room that is missing at any level is ignored, and no event fires.
                    Room room = floor.RoomList.FirstOrDefault(item => item.m_RoomGuid == rid);
                    if (room != null)
                    {
                        if (BuildTreeUpdateEvent != null)
                        {
                            // Notification comes before floor.DelRoom, so the room is still
                            // reachable to handlers.
                            BuildTreeUpdateEvent(room.m_BuildGuid, room.m_FloorGuid, room.m_RoomGuid, TreeNodeAction.Delete);
                        }

                        floor.DelRoom(room);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the node addressed by the id triple one slot up (IsUp true) or down among its
        /// siblings. The node kind is chosen by resolving the triple through GetBuildTreeNode, then
        /// trying Build, BuildFloor and Room casts in that order.
        /// </summary>
        public void BuidTreeMoveItem(Guid bid, Guid fid, Guid rid,bool IsUp)
        {
            object obj = GetBuildTreeNode(bid, fid, rid);
            if (IsUp)
            {
                Build build = obj as Build;
                if (build != null)
                {
                    int index = BuildList.IndexOf(build);
                    // Index 0 is already first, so nothing moves. Example: BuildList [A, B, C],
                    // moving B up gives index 1, and Move(1, 0) yields [B, A, C].
                    if (index != -1 && index != 0)
                    {
                        BuildList.Move(index, index - 1);
                    }
                }
                else
                {
                    BuildFloor floor = obj as BuildFloor;
                    if (floor != null)
                    {
                        // The floor's parent is not looked up by id; every building's FloorList is
                        // scanned, and only the one holding this floor gives an index other than
                        // -1.
                        foreach (var buildItem in BuildList)
                        {
                            int index = buildItem.FloorList.IndexOf(floor);
                            if (index != -1 && index != 0)
                            {
                                buildItem.FloorList.Move(index, index - 1);
                            }
                        }
                    }
                    else
                    {
                        Room room = obj as Room;
                        if (room != null)
                        {
                            // Same scan for rooms, across all floors of all buildings.
                            foreach (var buildItem in BuildList)
                            {
                                foreach (var floorItem in buildItem.FloorList)
                                {
                                    int index = floorItem.RoomList.IndexOf(room);
                                    if (index != -1 && index != 0)
                                    {
                                        floorItem.RoomList.Move(index, index - 1);
                                    }
                                }
                            }
                        }
                    }
                }
                // 如有监听者，主动通知
                if (BuildTreeUpdateEvent != null)
                {
                    // Raised with the caller's ids even when nothing moved, such as for a node
                    // already at the top or a triple that did not resolve.
                    BuildTreeUpdateEvent(bid, fid, rid, TreeNodeAction.Up);
                }
            }
            else
            {
                Build build = obj as Build;
                if (build != null)
                {
                    int index = BuildList.IndexOf(build);
                    // The last position cannot move down. Example: BuildList [A, B, C], moving B
                    // down: index 1 is not Count-1 (2), so Move(1, 2) yields [A, C, B].
                    if (index != -1 && index != BuildList.Count - 1)
                    {
                        BuildList.Move(index, index + 1);
                    }
                }
                else
                {
                    BuildFloor floor = obj as BuildFloor;
                    if (floor != null)
                    {
                        foreach (var buildItem in BuildList)
                        {
                            int index = buildItem.FloorList.IndexOf(floor);
                            // Same bound per building's FloorList; a floor already last in its
                            // building stays put.
                            if (index != -1 && index != buildItem.FloorList.Count - 1)
                            {
                                buildItem.FloorList.Move(index, index + 1);
                            }
                        }
                    }
                    else
                    {
                        Room room = obj as Room;
                        if (room != null)
                        {
                            foreach (var buildItem in BuildList)
                            {
                                foreach (var floorItem in buildItem.FloorList)
                                {
                                    int index = floorItem.RoomList.IndexOf(room);
                                    // For rooms the bound is the last index of the floor's own
                                    // RoomList.
                                    if (index != -1 && index != floorItem.RoomList.Count-1)
                                    {
                                        floorItem.RoomList.Move(index, index + 1);
                                    }
                                }
                            }
                        }
                    }
                }

                // 如有监听者，主动通知
                if (BuildTreeUpdateEvent != null)
                {
                    // As in the Up case, this is sent whether or not a move happened.
                    BuildTreeUpdateEvent(bid, fid, rid, TreeNodeAction.Down);
                }
            }
        }
    }
}
