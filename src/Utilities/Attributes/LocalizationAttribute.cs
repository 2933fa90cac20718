using System;

namespace JalriRen.Utilities.Attributes
{
    /// <summary>
    /// Marks a view model whose texts come from the language resources and follow a language
    /// change (SetCultureChanged).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class LocalizationAttribute : Attribute
    {
    }
}
