/*
 * Record of one room placed on a mission path: its room and pool ids, the direction it was entered
 * from, its reveal turn and source room index, a removal flag and an offset. It also maps each
 * unlocked exit direction to the pool that exit leads to.
 */
using Rentetor.ValleLia.Pathfinding;
using Rentetor.Tools;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    public class MissionPathEntry
    {
        public string roomId;
        public string poolId;
        public EDirection direction = EDirection.None;
        public int turnOfReveal;
        public bool removed;
        public int revealedFromRoomIndex;
        public Vector3 disjointedOffset;

        /// <summary>
        /// Keyed by direction, so there is at most one unlocked exit per direction; a second
        /// AddTransition for the same direction overwrites its target pool.
        /// </summary>
        public Dictionary<EDirection, string> unlockedTransitions = new Dictionary<EDirection, string>(10);

        public MissionPathEntry(string room, string pool, EDirection from, int turn, bool removed, int revealedFromRoomIndex, Vector3 offset)
        {
            roomId = room;
            poolId = pool;
            direction = from;
            turnOfReveal = turn;
            this.removed = removed;
            this.revealedFromRoomIndex = revealedFromRoomIndex;
            disjointedOffset = offset;
        }

        public void AddTransition(EDirection direction, string nextPool)
        {
            unlockedTransitions[direction] = nextPool;
        }

        public void RemoveTransition(EDirection direction)
        {
            unlockedTransitions.Remove(direction);
        }

        public bool HasTransition(EDirection direction)
        {
            return unlockedTransitions.ContainsKey(direction);
        }

        /// <summary>
        /// Linear scan of the values; true if any unlocked direction leads to the given pool.
        /// </summary>
        public bool HasTransition(string toPool)
        {
            foreach (var transition in unlockedTransitions)
            {
                if (transition.Value == toPool)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The transitions label is added only when the map has entries, and the entries are joined
        /// with commas from the collection Pool yields, which is released when the using block
        /// ends. A null removed or transitions part interpolates as nothing.
        /// </summary>
        public override string ToString()
        {
            string transitions = unlockedTransitions.IsNullOrEmpty() ? null : "| transitions: ";
            using (unlockedTransitions.Pool(out var transitionsPool))
            {
                transitions += transitionsPool.ConcatToString(",");
            }

            var removed = this.removed ? "(removed) " : null;
            return $"{removed}{roomId} | pool: {poolId} | from: {direction} {transitions}";
        }
    }
}
