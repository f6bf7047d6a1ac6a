/*
 * Shows a mission sheet's secondary objective with the icon of its first secondary reward, and
 * sets a bool target to whether any secondary objective exists. SetUp first releases the sprite
 * handle kept from the previous call. It resets every output when the sheet is null or has no
 * secondary objectives. Otherwise it forwards the reward, loads its icon synchronously through
 * Addressables and formats the chosen objective's text. Subclasses can choose a different
 * objective by overriding GetSecondaryObjective.
 */
using Rentetor.Tools;
using Rentetor.Tools.GUI.Popups;
using Rentetor.Tools.References;
using Rentetor.Tools.ValueTarget;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Rentetor.ValleLia.Missions.UI
{
    public class MissionSecondaryObjectivesView : MissionSheetUiElement
    {
        [SerializeField] private Image _icon;
        [SerializeField] private SpriteTarget _iconTarget;
        [SerializeField] private RentetorText _text;
        [SerializeField] private BoolTarget _hasObjective;
        [SerializeField] private MissionRewardUiView _reward;
        [SerializeField] private MissionObjectiveFormatter _formatter;

        /// <summary>
        /// True only while _spriteLoadOperation holds an unreleased handle; UnloadSprite checks it
        /// so each load is released once.
        /// </summary>
        private bool _hasSpriteLoadOperation;
        private AsyncOperationHandle<Sprite> _spriteLoadOperation;

        private void OnDestroy() => UnloadSprite();

        protected override void SetUp(MissionSheet instance)
        {
            // Releases the previous sprite first so repeated SetUp calls do not pile up handles.
            UnloadSprite();
            if (instance == null || instance.SecondaryObjectives.IsNullOrEmpty())
            {
                _icon.SafeSetSpriteOrClear(null);
                _iconTarget.SafeSetValue(null);
                _text.SafeSetText(null);
                _hasObjective.SafeSetValue(false);
                SetReward(null);
                return;
            }

            _hasObjective.SafeSetValue(true);
            // Only the first secondary reward is used, whichever objective GetSecondaryObjective
            // picks below.
            var reward = instance.SecondaryRewards.SafeGet(0);
            SetReward(reward);
            Sprite sprite = null;
            if (reward.Safe() && reward.Safe().IconRef.RuntimeKeyIsValid())
            {
                _spriteLoadOperation = Addressables.LoadAssetAsync<Sprite>(reward.Safe().IconRef.RuntimeKey);
                // Blocks until the load ends, so the sprite is ready to assign within this call.
                _spriteLoadOperation.WaitForCompletion();
                _hasSpriteLoadOperation = true;
                sprite = _spriteLoadOperation.Result;
            }
            _icon.SafeSetSpriteOrClear(sprite);
            _iconTarget.SafeSetValue(sprite);
            
            // Goes through the virtual method instead of index 0, so an override decides whose
            // text appears.
            var objective = GetSecondaryObjective(instance);
            var text = _formatter.Format(objective);
            _text.SafeSetText(text);
        }
        
        /// <summary>
        /// Releases the last load and clears both icon outputs; with no handle held it does
        /// nothing, so SetUp and OnDestroy can both call it.
        /// </summary>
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

        private void SetReward(MissionReward reward)
        {
            // Forwarding the reward is optional; nothing happens when no reward view is assigned.
            if (_reward.IsNull()) return;
            _reward.SetInstance(reward);
        }

        /// <summary>
        /// By default returns the first secondary objective; SetUp only calls this after checking
        /// that the list is not empty.
        /// </summary>
        protected virtual MissionObjective GetSecondaryObjective(MissionSheet instance)
        {
            return instance.SecondaryObjectives.SafeGet(0);
        }
    }
}
