/*
 * Declares login state with the stamp and email given to LogIn, a bool change event, logout, and
 * saving into a settings folder.
 */
using System;

namespace JalriRen.Services.Single.Security {
    internal interface IAuthService {
        event Action<bool> IsLogInChanged;

        void Initialize();

        string Stamp { get; }
        string Email { get; }
        bool IsLogIn { get; }

        void LogIn(string stamp, string email);
        void LogOut();

        void SaveSession(string settingsFolder);
    }
}
