/*
 * Checks rules applied to names and values before they leave the launcher. The tests cover
 * analytics event names looked up by class and method, and length and name limits on events built
 * from the private nested types of GA4_AppAnalyticsService. They also cover query-string decoding,
 * host comparison, and culture selection with its change event. The nested types are not public,
 * so Create builds them by reflection. The language test changes the thread cultures and restores
 * them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using JalriRen._modules;
using JalriRen._modules.AppAnalytics;
using JalriRen.Services.Single.Views;
using Xunit;

namespace JalriRen.Tests
{
    public class RulesTests
    {
        [Fact]
        public void Logged_commands_map_through_the_shipped_events_map_and_unmapped_names_are_rejected()
        {
            Assert.Equal("app_start", GA4_AppHelper.GetName("App_ViewModel", "StartCommand"));
            Assert.Equal("login", GA4_AppHelper.GetName("LogIn_MainViewModel", "LogInCommand"));
            Assert.Equal("menu_last_news", GA4_AppHelper.GetName("AboutModule", "LastNews_Execute"));
            Assert.Equal("system_error_try_again", GA4_AppHelper.GetName("SystemError_MainViewModel", "TryAgain_Execute_EventHandler"));

            // Assert.Throws matches the exact exception type. An unknown method on a known class
            // gives a plain Exception, while a member that maps to no event, or an unknown class,
            // gives ArgumentException.
            Assert.Throws<Exception>(() => GA4_AppHelper.GetName("App_ViewModel", "FlyCommand"));
            Assert.Throws<ArgumentException>(() => GA4_AppHelper.GetName("App_ViewModel", "ShowAlert"));
            Assert.Throws<ArgumentException>(() => GA4_AppHelper.GetName("App", "StartCommand"));
        }

        private static object Create(string nestedType, params object[] args)
        {
            var type = typeof(GA4_AppAnalyticsService).GetNestedType(nestedType, BindingFlags.NonPublic);
            try
            {
                // A constructor run through Activator has its own exception wrapped in
                // TargetInvocationException, so the inner one is rethrown for Assert.Throws to
                // match its type.
                return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public, null, args, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void Analytics_events_shorten_values_and_reject_long_or_reserved_names()
        {
            var @params = new Dictionary<string, object> { { "label", new string('v', 150) }, { "count", 3 } };
            // A 50-character name comes out as 40 characters and the 150-character string value as
            // 100; the integer value passes through unchanged.
            object ev = Create("Event", new string('e', 50), @params, null);
            var sent = (Dictionary<string, object>)ev.GetType().GetProperty("Params").GetValue(ev);
            Assert.Equal(40, ((string)ev.GetType().GetProperty("Name").GetValue(ev)).Length);
            Assert.Equal(100, ((string)sent["label"]).Length);
            Assert.Equal(3, sent["count"]);

            // A 41-character parameter name, the parameter name "items" and an empty event name
            // are each refused.
            Assert.Throws<ArgumentException>(() => Create("Event", "event", new Dictionary<string, object> { { new string('p', 41), 1 } }, null));
            Assert.Throws<InvalidOperationException>(() => Create("Event", "event", new Dictionary<string, object> { { "items", 1 } }, null));
            Assert.Throws<ArgumentException>(() => Create("Event", "", @params, null));

            // The event type is private, so the array the Payload constructor takes is made by
            // reflection.
            var events = Array.CreateInstance(ev.GetType(), 1);
            events.SetValue(ev, 0);
            // Payload throws for an empty second argument and for an empty event array.
            Assert.Throws<ArgumentException>(() => Create("Payload", "client", "", events, null));
            Assert.Throws<ArgumentException>(() => Create("Payload", "client", "7", Array.CreateInstance(ev.GetType(), 0), null));
        }

        [Fact]
        public void Query_values_are_decoded_once_and_only_a_www_prefix_is_taken_off_a_host()
        {
            // Each value is decoded a single time, so "1%2B1%25" ends as "1+1%": the + stays a
            // plus and the % is not decoded again. The keys keep their order.
            var query = HttpUtils.ParseQuery("?q=a%26b%3Dc&p=1%2B1%25");
            Assert.Equal(new[] { "q", "p" }, query.AllKeys);
            Assert.Equal("a&b=c", query["q"]);
            Assert.Equal("1+1%", query["p"]);

            Assert.True(WebUtils.IsSameDomain("www.example.test", "example.test", false));
            Assert.False(WebUtils.IsSameDomain("httpbin.test", "bin.test", false));
            // For a www host, both that host and the bare host are candidates, in that order.
            Assert.Equal(new[] { "www.example.test", "example.test" },
                         WebUtils.GetCandidateUris(new Uri("https://www.example.test/"), false, true).Select(u => u.Host));
        }

        [Fact]
        public void Languages_are_picked_by_exact_culture_and_a_real_change_is_announced_once()
        {
            var service = new LangService();
            var languages = service.GetLanguages();
            Assert.Equal(new[] { "pt-BR", "ru-RU", "en-US" }, languages.Select(l => l.Culture));
            Assert.Equal("ru-RU", service.GetFirst(languages, "ru-RU").Culture);
            // Matching is by exact culture name, case included. No match, or null, gives the first
            // language, pt-BR.
            Assert.Equal("pt-BR", service.GetFirst(languages, "RU-RU").Culture);
            Assert.Equal("pt-BR", service.GetFirst(languages, null).Culture);

            var culture = Thread.CurrentThread.CurrentUICulture;
            int changes = 0;
            service.CultureChanged += () => changes++;
            try
            {
                service.SetCulture("ru-RU");
                // Setting the same culture a second time raises no event, so the count stays at
                // one.
                service.SetCulture("ru-RU");
                Assert.Equal(1, changes);
                Assert.Equal("ru-RU", CultureInfo.CurrentUICulture.Name);
                Assert.Equal("en-US", service.GetCurrentOrFirst(languages).Culture);

                // An unlisted culture still counts as a change and falls back to the first
                // language, pt-BR.
                service.SetCulture("de-DE");
                Assert.Equal(2, changes);
                Assert.Equal("pt-BR", CultureInfo.CurrentCulture.Name);
            }
            finally
            {
                // Restores the culture through the service and then on the thread directly, so
                // later tests start from the culture they had before.
                service.SetCulture(culture.Name);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
