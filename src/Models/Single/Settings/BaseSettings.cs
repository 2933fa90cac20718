/*
 * Base for settings groups; its constructor calls Reset, so each new instance starts from
 * defaults.
 */
namespace JalriRen.Models.Single.Settings
{
	internal abstract class BaseSettings
	{
		public abstract void Reset();

		protected BaseSettings()
		{
			Reset();
		}
	}
}
