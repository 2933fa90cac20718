/*
 * Holds one analytics event: a null category or action throws ArgumentNullException, while the
 * label and the extra values may be null.
 */
using System;
using System.Collections.Generic;

namespace JalriRen._modules.AppAnalytics.Models
{
    sealed class EventAppLog
    {
        public string Category { get; }
        public string Action { get; }
        public string Label { get; }
        public Dictionary<string, object> AdditionalDictionary { get; }


        public EventAppLog
                (string category, string action, string label=null,
                 Dictionary<string, object> additionalDictionary=null)
        {
            this.Category = category ?? throw new ArgumentNullException(nameof(category));
            this.Action = action ?? throw new ArgumentNullException(nameof(action));
            this.Label = label;
            // The caller's dictionary is kept by reference, so later changes to it show here.
            this.AdditionalDictionary = additionalDictionary;
        }
    }
}
