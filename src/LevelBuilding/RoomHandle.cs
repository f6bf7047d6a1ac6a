using System;
using UnityEngine;

namespace Rentetor.ValleLia.LevelBuilding
{
    /// <summary>
    /// Points at a room by its id.
    /// </summary>
    [Serializable]
    public class RoomHandle
    {
        [SerializeField] private string _id;

        public string Id
        {
            get => _id;
            set => _id = value;
        }
    }
}
