/*
 * Pairs a language's display name with its culture string; ToString returns the name, so controls
 * that show items by ToString display it.
 */
using JetBrains.Annotations;

namespace JalriRen.Models.Single.Views
{
	internal sealed class LangModel
	{
		public LangModel(string name, string culture)
		{
			Name = name;
			Culture = culture;
		}

		public string Name { get; }
		public string Culture { get; }

		#region Все публичные методы класса

		/// <summary>Переопределение базового метода
		/// string Object.ToString()</summary>
		/// <returns>Возвращает необходимую строку объекта</returns>
		[NotNull]
		public override string ToString()
		{
			return Name;
		}
		#endregion
	}
}
