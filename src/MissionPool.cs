/*
 * Lists the missions available for a biome, with an optional single override. When the override is
 * set, filling, picking and membership consider only the override; otherwise they use the sheet
 * list.
 */
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.Tools;
using Rentetor.Tools.ResourceHandling;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Rentetor.ValleLia.Missions
{
    public class MissionPool : RentetorScriptableObject
    {
        [SerializeField] private BiomeSheet _biome;
        [SerializeField] private List<MissionSheet> _sheets;

        [SerializeField] private MissionSheet _override;

        public BiomeSheet Biome => _biome;

        /// <summary>
        /// Copies the given list, so later changes to the caller's list don't reach the pool; the
        /// override is left unchanged.
        /// </summary>
        internal void SetUp(BiomeSheet biome, List<MissionSheet> missions)
        {
            _biome = biome;
            _sheets = new List<MissionSheet>(missions);
        }

        /// <summary>
        /// Appends to the caller's list. The sheet path skips nulls and sheets already present, but
        /// the override is added even if the list already has it.
        /// </summary>
        public void FillMissions(List<MissionSheet> missions)
        {
            if (_override != null)
            {
                missions.Add(_override);
            }
            else
            {
                missions.AddRangeNotNullNoDuplicate(_sheets);
            }
        }

        public MissionSheet GetMission()
        {
            return _override != null ? _override : _sheets.Random();
        }

        public bool Contains(MissionSheet mission)
        {
            return _override != null ? _override == mission : _sheets.Contains(mission);
        }

        public override string ToString()
        {
            return name.Split('.')[0];
        }
    }
}
