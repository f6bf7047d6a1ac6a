/*
 * Stores a mission layout as a grid of cells plus directed transitions between grid positions, and
 * walks it to produce room ids. Each cell names a room pool or is empty. FirstId finds the start
 * cell, one that no transition points into. NextId follows a transition out of a pool's cell and
 * picks a room from the target pool. The remaining-transition methods compare a pool's outgoing
 * transitions with those a path entry has already unlocked. Room choice goes through each pool's
 * GetRandom, which keeps its first pick, so repeated calls for one pool give the same room.
 */
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.ValleLia.Pathfinding;
using Rentetor.Tools;
using Rentetor.Tools.ResourceHandling;
using Rentetor.Tools.Serialization;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Rentetor.ValleLia.Missions
{
    public class MissionPaths : RentetorScriptableObject
    {
        /// <summary>
        /// FormerlySerializedAs lets data saved under the name _patronMatrix load into this field.
        /// </summary>
        [SerializeField] [HideInInspector]
        [FormerlySerializedAs("_patronMatrix")]
        private EPatronEntryMatrix _patron;

        [SerializeField][HideInInspector]
        private List<Transition> _transitions;

        /// <summary>
        /// Reads and writes the grid size through the matrix wrapper, which PatronMatrix creates
        /// first if needed.
        /// </summary>
        private Vector2Int Size
        {
            set
            {
                PatronMatrix.Size = value;
            }
            get
            {
                return PatronMatrix.Size;
            }
        }

        /// <summary>
        /// Creates a 1x1 matrix holding one empty cell when no wrapper exists, so every reader gets
        /// a non-null wrapper.
        /// </summary>
        private EPatronEntryMatrix PatronMatrix
        {
            get
            {
                if (_patron == default)
                {
                    _patron = new EPatronEntryMatrix(new EPatronEntry[1, 1] { { new EPatronEntry() { entry = null } } });
                }
                return _patron;
            }
        }

        /// <summary>
        /// Same fallback for the inner array: a null matrix is replaced in place by a 1x1 empty
        /// grid, so the scans below always see at least one cell.
        /// </summary>
        private EPatronEntry[,] Patron
        {
            get
            {
                EPatronEntry[,] matrix = PatronMatrix.Matrix;

                if (matrix == null)
                {
                    PatronMatrix.Matrix = matrix = new EPatronEntry[1, 1] { { new EPatronEntry() { entry = null } } };
                }

                return matrix;
            }
        }

        /// <summary>
        /// Scans x in the outer loop and y in the inner loop. Returns a room from the first filled
        /// cell that no transition targets, with that cell's pool name in poolId. Both are null
        /// when no such cell exists.
        /// </summary>
        public string FirstId(out string poolId)
        {
            EPatronEntry[,] patron = Patron;

            int maxPatronLength = patron.GetUpperBound(0);
            int maxPatronHeight = patron.GetUpperBound(1);

            for (int x = patron.GetLowerBound(0); x <= maxPatronLength; ++x)
            {
                for (int y = patron.GetLowerBound(1); y <= maxPatronHeight; ++y)
                {
                    EPatronEntry dropDownEntry = patron[x, y];

                    if (dropDownEntry.entry != null)
                    {

                        // Cells are compared by reference. With a transition from (0,0) to (1,0),
                        // cell (1,0) is skipped, and (0,0) is returned if it is filled.
                        if (_transitions.Find(t => Patron[t.to.x, t.to.y] == dropDownEntry) == null)
                        {
                            poolId = dropDownEntry.entry?.poolName;
                            return dropDownEntry.entry?.GetRandom()?.Id;
                        }
                    }
                }
            }

            poolId = null;

            return null;
        }

        /// <summary>
        /// Gathers the transitions leaving the pool's cell and chooses one. With EDirection.None it
        /// takes the first, and logs an error unless exactly one exists; otherwise it takes the
        /// first transition whose direction matches. If no transition is chosen, the result is a
        /// null id, direction None and a null pool.
        /// </summary>
        public string NextId(
            string roomId,
            string poolId,
            EDirection requestedDirection,
            out EDirection direction,
            out string nextPool)
        {
            MissionRoomPool poolFrom = GetPool(poolId);

            using (PoolableList<Transition>.Pool(out var transitions))
            {
                GetTransitionsFrom(poolFrom, transitions);

                Transition nextTransition = null;

                if(requestedDirection == EDirection.None)
                {
                    // With two or more transitions it logs and uses the first. With zero it logs,
                    // and SafeGet(0) gives null, which leads to the no-transition return below.
                    var availableTransitions = transitions.SafeCount();
                    if(availableTransitions > 1)
                    {
                        Debug.LogError($"You try to request the Next room in None direction. But there is {availableTransitions} transition(s) available." +
                            $"\nWe will use the first transition available {transitions.SafeGet(0).direction}", this);
                    }
                    else if(availableTransitions < 1)
                    {
                        Debug.LogError($"You try to request the Next room in None direction. But there is {availableTransitions} transition(s) available.", this);
                    }
                    //if you hit the transition throug an unkwown vector, we let the first transition be taken
                    nextTransition = transitions.SafeGet(0);
                }
                else
                {
                    foreach (Transition transition in transitions)
                    {
                        if (transition.direction == requestedDirection)
                        {
                            nextTransition = transition;
                            break;
                        }
                    }
                }

                if (nextTransition == null)
                {
                    //no more transitions
                    direction = EDirection.None;
                    nextPool = null;
                    return null;
                }

                // The transition's to position indexes the grid to find the target pool. That
                // pool's picked room id and name are returned, and the direction comes from the
                // transition.
                MissionRoomPool toPoolEntry = Patron[nextTransition.to.x, nextTransition.to.y]?.entry;
                
                string nextId = toPoolEntry.GetRandom()?.Id;

                direction = nextTransition.direction;
                nextPool = toPoolEntry.poolName;

                return nextId;
            }
        }

        /// <summary>
        /// True when at least one outgoing transition of the entry's pool uses a direction the
        /// entry has not unlocked. With transitions East and North, and only East unlocked, the
        /// result is true; with both unlocked it is false. The pooled list is released with Free
        /// before returning.
        /// </summary>
        public bool HasRemainingTransitions(MissionPathEntry pathEntry)
        {
            MissionRoomPool poolFrom = GetPool(pathEntry.poolId);

            var transitions = PoolableList<Transition>.Pool();

            GetTransitionsFrom(poolFrom, transitions.List);

            bool has = false;

            foreach (Transition transition in transitions.List)
            {
                if(pathEntry.HasTransition(transition.direction) == false)
                {
                    has = true;
                    break;
                }
            }

            transitions.Free();

            return has;
        }

        /// <summary>
        /// Appends, without clearing, each outgoing direction the entry has not unlocked, in
        /// transition list order; with the East/North example and East unlocked, only North is
        /// added.
        /// </summary>
        public void FillRemainingTransitionDirections(MissionPathEntry pathEntry, List<EDirection> directions)
        {
            MissionRoomPool poolFrom = GetPool(pathEntry.poolId);

            var transitions = PoolableList<Transition>.Pool();

            GetTransitionsFrom(poolFrom, transitions.List);

            foreach (Transition transition in transitions.List)
            {
                if (pathEntry.HasTransition(transition.direction) == false)
                {
                    directions.Add(transition.direction);
                }
            }

            transitions.Free();
        }

        /// <summary>
        /// Calls GetRandom on every filled cell only for its side effect. Each pool without a
        /// matching override caches its pick now, so later FirstId, NextId and FillPickedRooms
        /// calls see those same rooms.
        /// </summary>
        public void ForcePickAllRooms()
        {
            EPatronEntry[,] patron = Patron;

            int maxPatronLength = patron.GetUpperBound(0);
            int maxPatronHeight = patron.GetUpperBound(1);

            for (int x = patron.GetLowerBound(0); x <= maxPatronLength; ++x)
            {
                for (int y = patron.GetLowerBound(1); y <= maxPatronHeight; ++y)
                {
                    EPatronEntry dropDownEntry = patron[x, y];

                    if (dropDownEntry.entry != null)
                    {
                        _ = dropDownEntry.entry.GetRandom();
                    }
                }
            }
        }

        /// <summary>
        /// Lists the picked room of every filled cell, scanning x then y; a cell whose pool picks no
        /// room is skipped.
        /// </summary>
        public void FillPickedRooms(List<string> ids)
        {
            EPatronEntry[,] patron = Patron;

            int maxPatronLength = patron.GetUpperBound(0);
            int maxPatronHeight = patron.GetUpperBound(1);

            for (int x = patron.GetLowerBound(0); x <= maxPatronLength; ++x)
            {
                for (int y = patron.GetLowerBound(1); y <= maxPatronHeight; ++y)
                {
                    EPatronEntry dropDownEntry = patron[x, y];

                    if (dropDownEntry.entry != null)
                    {
                        // GetRandom also caches a pick for pools that have none yet, so listing
                        // the rooms fixes them as well.
                        var room = dropDownEntry.entry.GetRandom();
                        if (room != null)
                            ids.Add(room.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Finds a transition between two positions in either orientation, creating the list when
        /// it is null; a stored (0,0) to (1,0) is also found for (1,0), (0,0).
        /// </summary>
        private Transition GetTransition(Vector2Int a, Vector2Int b)
        {
            _transitions = _transitions ?? new List<Transition>(10);

            return _transitions.Find(t => ((t.from == a && t.to == b) || (t.from == b && t.to == a)));
        }

        /// <summary>
        /// Returns the pool of the first filled cell, scanning x then y, whose poolName equals
        /// poolId, or null if there is none.
        /// </summary>
        private MissionRoomPool GetPool(string poolId)
        {
            EPatronEntry[,] patron = Patron;

            int maxPatronLength = patron.GetUpperBound(0);
            int maxPatronHeight = patron.GetUpperBound(1);

            for (int x = patron.GetLowerBound(0); x <= maxPatronLength; ++x)
            {
                for (int y = patron.GetLowerBound(1); y <= maxPatronHeight; ++y)
                {
                    EPatronEntry dropDownEntry = patron[x, y];

                    if(dropDownEntry.entry != null)
                    {
                        if(dropDownEntry.entry.poolName == poolId)
                        {
                            return dropDownEntry.entry;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the position of the cell that holds this exact pool object, then adds, without
        /// clearing t, every transition starting there. The break leaves only the y loop, so a
        /// later x holding the same pool overwrites the position. If the pool is not found,
        /// fromPoolPos stays (-1,-1), which matches no grid position, so nothing is added.
        /// </summary>
        private void GetTransitionsFrom(MissionRoomPool entry, List<Transition> t)
        {
            var maxPatronLength = Patron.GetLength(0);
            var maxPatronHeight = Patron.GetLength(1);

            var fromPoolPos = new Vector2Int(-1, -1);

            for (int x = 0; x < maxPatronLength; ++x)
            {
                for (int y = 0; y < maxPatronHeight; ++y)
                {
                    ref EPatronEntry dropDownEntry = ref Patron[x, y];

                    if (dropDownEntry.entry == entry)
                    {
                        fromPoolPos = new Vector2Int(x, y);
                        break;
                    }
                }
            }

            foreach (Transition tr in _transitions)
            {
                if (tr.from == fromPoolPos)
                {
                    t.Add(tr);
                }
            }
        }

        /// <summary>
        /// One grid cell: a room pool, or null for empty. mission is not serialized. When mission
        /// is set, ToString removes the mission's name from the pool name, so pool "M1_Start" with
        /// mission "M1" shows "_Start".
        /// </summary>
        [Serializable] public class EPatronEntry
        {
            public MissionRoomPool entry;
            [NonSerialized] public MissionSheet mission;

            public override string ToString()
            {
                if (entry == null) return "None";

                if(mission != null)
                {
                    return entry.name.Replace(mission?.name, string.Empty);
                }

                return entry.name;
            }
        }

        /// <summary>
        /// Directed link from one grid position to another, labelled with its exit direction;
        /// GetTransitionsFrom matches on from, and FirstId on to.
        /// </summary>
        [Serializable]
        public class Transition
        {
            public Vector2Int from;
            public Vector2Int to;
            public EDirection direction = EDirection.None;

            public Transition(Vector2Int f, Vector2Int t, EDirection d)
            {
                from = f;
                to = t;
                direction = d;
            }

            public override string ToString()
            {
                return $"{from} {direction} {to}";
            }
        }

        /// <summary>
        /// Concrete serializable subclass of the generic SerializedMatrix for cells; it adds only
        /// the constructor.
        /// </summary>
        [Serializable]
        public class EPatronEntryMatrix : SerializedMatrix<EPatronEntry>
        {
            public EPatronEntryMatrix(EPatronEntry[,] matrix)
                : base(matrix)
            {
            }
        }
    }
}
