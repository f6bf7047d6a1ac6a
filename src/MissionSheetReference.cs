/*
 * A reference asset points at a MissionSheet and also carries a biome value, and setting Biome
 * raises the reference's change notification.
 */
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionSheetReference", menuName = "ValleLia/Missions/MissionSheetReference")]
    public class MissionSheetReference : Reference<MissionSheet>
    {
        /// <summary>
        /// Has no SerializeField, so Unity does not save it with the asset.
        /// </summary>
        private EBiome _biome;
        public EBiome Biome { get => _biome; set { _biome = value; InvokeOnChanged(); } }

        public override void SetObject(MissionSheet obj)
        {
            base.SetObject(obj);
        }

        private void ShowBiome()
        {
            if (Object.IsNotNull())
                GUILayout.Label(Biome.ToString());
        }
    }
}
