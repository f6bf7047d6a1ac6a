/*
 * Shows a mission sheet's first objective as text, alongside the icon of its first reward. SetUp
 * first releases any sprite handle kept from the previous call. It then clears every output when
 * the sheet is null or has no objectives. Otherwise it loads the reward's icon through
 * Addressables, waits for the load to finish, pushes the sprite to both the image and the sprite
 * target, and formats the objective text. The kept handle is released by the next SetUp or by
 * OnDestroy.
 */
using System;
using Rentetor.Tools;
using Rentetor.Tools.GUI.Popups;
using Rentetor.Tools.Localization;
using Rentetor.Tools.References;
using Rentetor.Tools.ValueTarget;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

namespace Rentetor.ValleLia.Missions.UI
{
    internal class MissionMainObjectivesView : MissionSheetUiElement
    {
        [SerializeField] private Image _icon;
        [SerializeField] private SpriteTarget _iconTarget;
        [SerializeField] private RentetorText _text;

        [Obsolete("Use a MissionRewardReference or a StrategicMapNodeUI to retrieve the picked rewards.")]
        [SerializeField] private MissionRewardUiView _reward;

        [SerializeField] private MissionObjectiveFormatter _formatter;

        /// <summary>
        /// True only while _spriteLoadOperation holds a handle that has not yet been released, so
        /// UnloadSprite releases each load once.
        /// </summary>
        private bool _hasSpriteLoadOperation;
        private AsyncOperationHandle<Sprite> _spriteLoadOperation;

        private void UnloadSprite()
        {
            if (_hasSpriteLoadOperation)
            {
                _hasSpriteLoadOperation = false;
                Addressables.Release(_spriteLoadOperation);
                _icon.SafeSetSpriteOrClear(null);
                _iconTarget.SafeSetValue(null);
            }
        }

        private void OnDestroy() => UnloadSprite();

        protected override void SetUp(MissionSheet instance)
        {
            // Releases the previous call's sprite before anything else, so repeated SetUp calls do
            // not pile up loaded handles.
            UnloadSprite();

            if (instance == null || instance.Objectives.IsNullOrEmpty())
            {
                _icon.SafeSetSpriteOrClear(null);
                _iconTarget.SafeSetValue(null);
                _text.SafeSetText(null);
                SetReward(null);
                return;
            }

            // Only the first reward supplies the icon and is forwarded to the reward view.
            var reward = instance.Rewards.SafeGet(0);

            Sprite sprite = null;
            if (reward.Safe() && reward.Safe().IconRef.RuntimeKeyIsValid())
            {
                _spriteLoadOperation = Addressables.LoadAssetAsync<Sprite>(reward.Safe().IconRef.RuntimeKey);
                // WaitForCompletion blocks until the load ends, so the sprite is ready to assign
                // within this same call.
                _spriteLoadOperation.WaitForCompletion();
                _hasSpriteLoadOperation = true;
                sprite = _spriteLoadOperation.Result;
            }

            SetReward(reward);
            _icon.SafeSetSpriteOrClear(sprite);
            _iconTarget.SafeSetValue(sprite);


            // The guard above ensures at least one objective exists, so index 0 is always present
            // here.
            var objective = instance.Objectives[0];
            var text = _formatter.Format(objective);
            _text.SafeSetText(text);
        }

        private void SetReward(MissionReward reward)
        {
            // The reward view is optional; when it is unassigned, forwarding the reward is
            // skipped.
            if (_reward.IsNull()) return;
            _reward.SetInstance(reward);
        }
    }
}
