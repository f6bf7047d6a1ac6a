// Small working replacement for the maker's toolkit (outside code): text components, keyword expansion and
// the contextualized-text types this module calls, written from their callers here.
using System;
using System.Collections.Generic;
using Rentetor.Tools.ContextualizedText;
using UnityEngine;
using UnityEngine.UI;

namespace Rentetor.Tools
{
    /// <summary>
    /// A text label on screen.
    /// </summary>
    public class RentetorText : MonoBehaviour
    {
        public string Text { get; private set; }

        public void SetText(string text) => Text = text;
    }

    /// <summary>
    /// Expands keyword tokens, written {UniqueId}, into the keyword's display name.
    /// </summary>
    public class Formatter : RentetorScriptableObject
    {
        [SerializeField] private List<KeywordAsset> _keywords;

        public string ExpandKeywords(string text)
        {
            foreach (var keyword in _keywords)
                text = text.Replace("{" + keyword.UniqueId + "}", keyword.DisplayName);
            return text;
        }
    }

    /// <summary>
    /// Marks a text field whose keywords are expanded when shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ContextualizedTextAttribute : Attribute
    {
    }

    public interface IUniqueId
    {
        string UniqueId { get; }
    }

    public static class TextExtensions
    {
        public static void SafeSetText(this RentetorText text, string value)
        {
            if (text.IsNotNull())
                text.SetText(value);
        }

        /// <summary>
        /// Shows the sprite, or clears and hides the image for none.
        /// </summary>
        public static void SafeSetSpriteOrClear(this Image image, Sprite sprite)
        {
            if (image.IsNull()) return;
            image.sprite = sprite;
            image.enabled = sprite;
        }
    }
}

namespace Rentetor.Tools.ContextualizedText
{
    /// <summary>
    /// Something a link or a tooltip can tell about.
    /// </summary>
    public interface IContextualizable
    {
        string DisplayName { get; }
    }

    /// <summary>
    /// A keyword of the game's texts: its id is the asset's name.
    /// </summary>
    public class KeywordAsset : RentetorScriptableObject, IContextualizable, IUniqueId
    {
        [SerializeField] private string _displayName;

        public string UniqueId => name;
        public string DisplayName => _displayName;
    }
}
