using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace JalriRen.Components.Extensions
{
    /// <summary>
    ///     Расширения для строк, чисел и элементов WPF.
    /// </summary>
    internal static class ObjectExtensions
    {
        public static string ToStringOrEmpty(this object value)
        {
            return value?.ToString() ?? string.Empty;
        }

        public static string TrimNewLine(this string value)
        {
            return value.Trim().Replace("\r", string.Empty).Replace("\n", string.Empty);
        }

        public static string Format(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static double Round(this double value, int digits)
        {
            return Math.Round(value, digits);
        }

        /// <summary>
        ///     All descendants of type T, walking the logical tree, so inlines of a TextBlock that
        ///     is not shown yet are found too.
        /// </summary>
        public static IEnumerable<T> GetVisualTreeObjects<T>(this DependencyObject parent) where T : DependencyObject
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is T found)
                    yield return found;

                foreach (var descendant in child.GetVisualTreeObjects<T>())
                    yield return descendant;
            }
        }

        public static List<T> GetAllChildrenOfType<T>(this DependencyObject parent) where T : DependencyObject
        {
            return parent.GetVisualTreeObjects<T>().ToList();
        }
    }
}
