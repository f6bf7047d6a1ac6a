using System;

namespace Rentetor.ValleLia.LevelBuilding
{
    /// <summary>
    /// The seeds of a room being built.
    /// </summary>
    [Serializable]
    public class RoomSeedsConfig
    {
        public int completionCount;
    }
}
