/*
 * Loads a reward's icon sprite through Addressables and pushes it to a sprite target. Each SetUp
 * first releases the handle kept from the previous load and clears the target. It then loads
 * synchronously, but only when a reward is present and its icon has a valid runtime key. Otherwise
 * nothing is loaded and the target keeps whatever UnloadSprite left. OnDestroy releases the last
 * handle.
 */
using Rentetor.Tools;
using Rentetor.Tools.References;
using Rentetor.Tools.ValueTarget;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Rentetor.ValleLia.Missions.UI
{
    internal class MissionRewardIconElement : MissionRewardUiElement
    {
        [SerializeField] private SpriteTarget _target;

        /// <summary>
        /// Marks that _spriteLoadOperation holds a live handle that must be released.
        /// </summary>
        private bool _hasSpriteLoadOperation;
        private AsyncOperationHandle<Sprite> _spriteLoadOperation;

        private void OnDestroy() => UnloadSprite();

        private void UnloadSprite()
        {
            if (_hasSpriteLoadOperation)
            {
                _hasSpriteLoadOperation = false;
                Addressables.Release(_spriteLoadOperation);
                _target.SafeSetValue(null);
            }
        }

        protected override void SetUp(MissionReward instance)
        {
            UnloadSprite();
            // With no reward or no valid key, no load starts and the flag stays false.
            if (instance.Safe() && instance.Safe().IconRef.RuntimeKeyIsValid())
            {
                _spriteLoadOperation = Addressables.LoadAssetAsync<Sprite>(instance.Safe().IconRef.RuntimeKey);
                _spriteLoadOperation.WaitForCompletion();
                _hasSpriteLoadOperation = true;
                _target.SafeSetValue(_spriteLoadOperation.Result);
            }
        }
    }
}
