/*
 * Login settings group with one flag, which Reset sets to true.
 */
namespace JalriRen.Models.Single.Settings.User
{
    internal sealed class LogInSettings : BaseSettings
    {
        public bool KeepMeLoggedIn { get; set; }

        public override void Reset()
        {
            KeepMeLoggedIn = true;
        }
    }
}
