/*
 * Named set of room handles from which a mission picks one room. GetRandom returns the override
 * room when the override names a room in the pool. Otherwise it picks at random once and keeps
 * that pick until ResetPick clears it. Contains follows the same override rule, while the fill
 * methods list every room id in the pool regardless of override.
 */
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.ValleLia.Pathfinding;
using Rentetor.Tools;
using Rentetor.Tools.ResourceHandling;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    public class MissionRoomPool : RentetorScriptableObject
    {
        public string poolName;
        public List<RoomHandle> pool = new List<RoomHandle>();

        [SerializeField] private string _override;

        /// <summary>
        /// Not serialized, so the cached pick is not saved with the asset.
        /// </summary>
        [NonSerialized] private RoomHandle _picked;

        public string Override
        {
            get => _override;
            set => _override = value;
        }

        /// <summary>
        /// An override that matches a pool room is returned on every call without touching the
        /// cache. With pool A, B, override "B" returns B; override "Z" falls through to the cached
        /// random pick.
        /// </summary>
        public RoomHandle GetRandom()
        {
            if (Override.IsNullOrEmpty() == false)
            {
                RoomHandle room = pool.Find(r => r.Id == Override);

                if(room != default)
                {
                    Debug.Log($"<color=yellow>MissionRoomPool {poolName}</color> picked " + Override + " <color=red>OVERRIDE</color>", this);
                    return room;
                }
            }

            // Only the first call without a cached room picks one; later calls return that same
            // handle until ResetPick.
            if (_picked == default)
            {
                _picked = pool.Random();

                Debug.Log($"<color=yellow>MissionRoomPool {poolName}</color> picked " + _picked?.Id, this);
            }

            return _picked;
        }

        public bool Contains(string id)
        {
            if (id.IsNullOrEmpty()) return false;

            // With an override of a pool room set, only that id counts as contained, even if the pool
            // lists other rooms; like GetRandom, an override that names no room in the pool is ignored.
            if (Override.IsNullOrEmpty() == false && GetHandle(Override) != null)
            {
                return id.Equals(Override);
            }
            else
            {
                foreach (RoomHandle room in pool)
                {
                    if (room.Id.Equals(id)) return true;
                }
            }

            return false;
        }

        public void ResetPick()
        {
            _picked = null;
        }

        /// <summary>
        /// rooms is the list held by the returned poolable and is filled before return; the caller
        /// releases it through the poolable, as NextId does with its own pooled list.
        /// </summary>
        public PoolableList<string> PoolRooms(out List<string> rooms)
        {
            var poolable = PoolableList<string>.Pool(out rooms);

            FillRooms(rooms);

            return poolable;
        }

        /// <summary>
        /// Appends ids without clearing the list, skipping null ids and ids already present.
        /// </summary>
        public void FillRooms(List<string> rooms)
        {
            foreach (RoomHandle room in pool)
            {
                rooms.AddNotNullNoDuplicate(room.Id);
            }
        }

        public RoomHandle GetHandle(string room)
        {
            foreach (RoomHandle handle in pool)
            {
                if (handle.Id == room)
                {
                    return handle;
                }
            }

            return null;
        }

        private List<string> GetHandles => pool.ConvertAll(r => r.Id);

        /// <summary>
        /// Clearing the override returns GetRandom and Contains to their no-override behaviour.
        /// </summary>
        private void ResetOverride()
        {
            _override = string.Empty;
            this.RentetorSetDirty(true);
        }
    }
}
