/*
 * Base for settings view models. Load, Save and Reset are overridable no-ops, and Save reports
 * false unless overridden. Change detection keeps a JSON snapshot taken by StoreSettings and
 * compares it with a fresh serialization in HasSettingsChanged. CreateUrlTextBlock builds a
 * formatted text block whose single hyperlink opens a URL that is computed when it is clicked.
 */
using JalriRen.Components.Extensions;
using JalriRen.Models.Single.Settings;
using JalriRen.Properties;
using JalriRen.Services.Single.Security;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Documents;

namespace JalriRen.ViewModels.Windows.Settings
{
    internal abstract class BaseSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Null until StoreSettings runs, so HasSettingsChanged compares against null before the
        /// first snapshot.
        /// </summary>
        private string _storedSettings;


        public virtual void Load()
        {
        }

        public virtual bool Save()
        {
            return false;
        }

        public virtual void Reset()
        {
        }


        protected void StoreSettings(BaseSettings settings)
        {
            this._storedSettings = Serialize(settings);
        }

        protected bool HasSettingsChanged(BaseSettings settings)
        {
            // This is a string comparison of the two serialized forms, so only differences that
            // appear in the JSON count as changes.
            return _storedSettings != Serialize(settings);
        }



        /// <summary>
        /// Requires non-empty text, a non-null urlFunc and exactly one hyperlink in the parsed
        /// text. Zero or two or more hyperlinks lead to InvalidOperationException. urlFunc is
        /// called on each click, not here, so the opened URL reflects the state at click time.
        /// </summary>
        protected TextBlock CreateUrlTextBlock(string formattedText, Func<string> urlFunc)
        {
            if (string.IsNullOrEmpty(formattedText))
            {
                throw new ArgumentNullException(nameof(formattedText));
            }

            if (urlFunc == null)
            {
                throw new ArgumentNullException(nameof(urlFunc));
            }

            var textBlock = FindTextBlock(formattedText, out var hyperlinks);
            if (textBlock == null)
            {
                throw new ArgumentNullException(nameof(textBlock));
            }

            if (hyperlinks != null && hyperlinks.Count == 1)
            {
                hyperlinks[0].Click += (sender, e) =>
                {
                    GoUrl(urlFunc());
                };
                return textBlock;
            }

            throw new InvalidOperationException(Resources.FormatGetFormattedTextBlockWithFirstUrlFunc);
        }

        protected TextBlock FindTextBlock(string text, out List<Hyperlink> hyperlinks)
        {
            // Prepends the formatted-marker resource before passing the text to the factory.
            // Hyperlinks are then collected from all descendants of the resulting block.
            text = Resources.WindowTextMarkerFormatted + text;
            var textBlock = SystemFactory.GetFormattedPlainTextBlock(text);
            hyperlinks = textBlock.GetAllChildrenOfType<Hyperlink>();

            return textBlock;
        }


        private string Serialize(BaseSettings settings)
        {
            return JalriRen._modules.JsonHelper.Serialize(settings);
        }
    }
}
