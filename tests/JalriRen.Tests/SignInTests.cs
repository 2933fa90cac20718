using System;
using JalriRen.Autofac;
using JalriRen.Services.Single.Common;
using JalriRen.Services.Single.JSON;
using JalriRen.Services.Single.Security;
using Xunit;

namespace JalriRen.Tests
{
    public class SignInTests
    {
        private const string Stamp = "stamp-4711", Email = "user@example.test";

        private static AuthService NewAuth()
        {
            Injection.Resolve<IFingerPrintService>().Initialize();
            return new AuthService(Injection.Resolve<IEncryptService>(), Injection.Resolve<IFingerPrintService>(),
                                   Injection.Resolve<IJsonSerializeService>(), Injection.Resolve<IPathService>());
        }

        private static AuthService LogInKept(bool keep)
        {
            Setting.InitializeSettings();
            Setting.User.LogIn.KeepMeLoggedIn = keep;
            var auth = NewAuth();
            auth.LogIn(Stamp, Email);
            Setting.App.LoadAuth();
            return auth;
        }

        [Fact]
        public void Kept_sign_in_is_stored_encrypted_and_restored_by_a_fresh_service()
        {
            LogInKept(true);
            var stored = Setting.App.Auth;
            Assert.NotNull(stored.Key);
            Assert.NotEqual(Stamp, stored.Stamp);
            Assert.NotEqual(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Stamp)), stored.Stamp);

            var fresh = NewAuth();
            fresh.Initialize();
            Assert.True(fresh.IsLogIn);
            Assert.Equal(Stamp, fresh.Stamp);
            Assert.Equal(Email, fresh.Email);

            fresh.LogOut();
            Assert.False(fresh.IsLogIn);
            Setting.App.LoadAuth();
            Assert.Null(Setting.App.Auth.Key);
            Assert.Null(Setting.App.Auth.Stamp);
        }

        [Fact]
        public void Sign_in_without_keep_stores_nothing_and_erases_what_was_kept()
        {
            LogInKept(true);
            var auth = LogInKept(false);
            Assert.True(auth.IsLogIn);
            Assert.Null(Setting.App.Auth.Key);
            Assert.Null(Setting.App.Auth.Stamp);
            Assert.Null(Setting.App.Auth.Email);
        }

        [Fact]
        public void Kept_sign_in_that_no_longer_decrypts_is_wiped()
        {
            LogInKept(true);
            // 20 bytes: no whole cipher block, as data encrypted elsewhere would not fit this key.
            Setting.App.Auth.Stamp = Convert.ToBase64String(new byte[20]);
            Setting.App.Save();

            var fresh = NewAuth();
            fresh.Initialize();
            Assert.False(fresh.IsLogIn);
            Assert.Null(fresh.Email);
            Setting.App.LoadAuth();
            Assert.Null(Setting.App.Auth.Key);
        }

        [Fact]
        public void Fingerprint_is_saved_kept_for_the_next_instance_and_long_enough_for_the_key()
        {
            Setting.InitializeSettings();
            Setting.App.Auth.SetHWID(null);
            var first = new FingerPrintService();
            first.Initialize();
            Assert.False(string.IsNullOrEmpty(first.HWID));
            Assert.True(first.StampHWID.Length >= 33);

            Setting.App.LoadAuth();
            Assert.Equal(first.HWID, Setting.App.Auth.GetHWID());

            Setting.App.Auth.SetHWID("hwid-of-first-run");
            var next = new FingerPrintService();
            next.Initialize();
            Assert.Equal("hwid-of-first-run", next.HWID);
            Assert.Equal(first.StampHWID, next.StampHWID);
        }
    }
}
