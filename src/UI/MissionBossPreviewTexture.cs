/*
 * UI elements each push one value from a mission sheet into a target when SetUp receives a sheet.
 * They cover a boss preview texture looked up in a per-sheet table, the sheet's boss flag, and
 * membership in a configured list. A null sheet writes a neutral value, either a null texture or
 * false.
 */
using Rentetor.Tools.GUI;
using Rentetor.Tools.Tables.Generic;
using Rentetor.Tools.UI;
using Rentetor.Tools.ValueTarget;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.UI
{
    public class MissionBossPreviewTextureTable : TextureTable<MissionSheet> { }

    internal class MissionBossPreviewTexture : MissionSheetUiElement
    {
        [SerializeField]
        private MissionBossPreviewTextureTable _table;
        [SerializeField]
        private TextureTarget _texture;

        protected override void SetUp(MissionSheet instance)
        {
            // A sheet missing from the table also writes null, so an image from an earlier sheet
            // is not left showing.
            if (instance.IsNull() || !_table.TryGetValue(instance, out var texture))
            {
                _texture.SafeSetValueIfChange(null);
                return;
            }

            _texture.SafeSetValueIfChange(texture);
        }
    }

    internal class MissionIsBoss : MissionSheetUiElement
    {
        [SerializeField]
        private BoolTarget _isBoss;

        protected override void SetUp(MissionSheet instance)
        {
            if (instance.IsNull())
            {
                _isBoss.SafeSetValueIfChange(false);
                return;
            }

            _isBoss.SafeSetValueIfChange(instance.IsBossMission);
        }
    }

    internal class MissionIsSheet : MissionSheetUiElement
    {
        [SerializeField]
        private BoolTarget _isInList;
        [SerializeField]
        private List<MissionSheet> _validMissions;

        protected override void SetUp(MissionSheet instance)
        {
            if (instance.IsNull())
            {
                _isInList.SafeSetValueIfChange(false);
                return;
            }
            // True only when the sheet appears in the configured _validMissions list.
            bool isMatch = _validMissions.Contains(instance);
            _isInList.SafeSetValueIfChange(isMatch);
        }
    }
}
