using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using JetBrains.Annotations;
using Newtonsoft.Json;
using JalriRen.Models.Web;
using JalriRen.Services.Single.Common;
using JalriRen.ViewModels;
using Timer = System.Timers.Timer;

namespace JalriRen._modules.AppAnalytics
{
	/// <summary>
	/// Сервис приложения для аналитики, собирает и отправляет события о действиях в приложении в Google Analytics 4.
	/// <para>GA4 API: <a
	/// href="https://developers.google.com/analytics/devguides/collection/protocol/ga4/sending-events">см.</a>
	/// </para>
	/// <para>GA4 limits: <a href="https://support.google.com/analytics/answer/9267744#limits_in_the_api" /><br />Общие
	/// лимиты измерений Google Analytics: <a href="https://support.google.com/analytics/answer/6051727" /></para>
	/// </summary>
	[UsedImplicitly]
	internal sealed partial class GA4_AppAnalyticsService : IAppAnalyticsService
	{
		/// <summary>
		/// Класс, содержащий константы, объявленные в соответствии с ограничениями GA4
		/// <para>
		/// <a href="https://support.google.com/analytics/answer/9267744#limits_in_the_api" /><br />
		/// Ограничения из таблиц "Ограничения API", "Ограничения пользовательских свойств", "Лимиты экземпляров
		/// параметров"
		/// </para>
		/// </summary>
		private static partial class Limitations
		{
			public const int EVENT_NAME = 40;

			public const int USER_PROPERTIES = 25;
			public const int USER_PROPERTY_NAME = 24;
			public const int USER_PROPERTY_VALUE = 36;

			public const int PARAMETERS = 25;
			public const int PARAMETER_NAME = 40;
			public const int PARAMETER_VALUE = 100;

			public const int ITEMS = 25;
			public const int ITEM_PARAMETERS = 10;
			public const int ITEM_PARAMETER_NAME = 40;
			public const int ITEM_PARAMETER_VALUE = 100;

			/// <summary>
			/// Event names go through FitValue rather than ValidateName, so a long event name is
			/// fitted to 40 rather than rejected.
			/// </summary>
			public static string CheckEventName(string name) => FitValue(name, EVENT_NAME) as string;
			public static string CheckUserPropertyName(string name) => ValidateName(name, USER_PROPERTY_NAME);
			public static string CheckParameterName(string name) => ValidateName(name, PARAMETER_NAME);
			public static string CheckItemName(string name) => ValidateName(name, ITEM_PARAMETER_NAME);

			public static object FitUserPropertyValue(object val) => FitValue(val, USER_PROPERTY_VALUE);
			public static object FitParameterValue(object val) => FitValue(val, PARAMETER_VALUE);
			public static object FitItemValue(object val) => FitValue(val, ITEM_PARAMETER_VALUE);

			/// <summary>
			/// Null values are dropped before Take, so up to take non-null entries remain, in the
			/// dictionary's enumeration order. A null dictionary yields null.
			/// </summary>
			public static Dictionary<K, V> FitDictionary<K, V>(Dictionary<K, V> dictionary, int take)
				=>
					dictionary?.Where(w => w.Value != null).Take(take).ToDictionary(k => k.Key, v => v.Value);

			/// <summary>
			/// Names that don't fit throw instead of being shortened, while values pass through
			/// FitValue. A bad key therefore fails the whole Event or Payload.
			/// </summary>
			private static string ValidateName(string name, int length)
			{
				if (name.IsNullOrWhiteSpace())
					throw new ArgumentException("name is NullOrWhiteSpace", nameof(name));

				if (name.Length > length)
					throw new ArgumentException($"name '{name}' longer than {length}");

				return name;
			}
		}

		/// <summary>
		/// Объект данных, отправляемых на Google Analytics.
		/// </summary>
		private sealed class Payload
		{
			/// <summary>
			/// Уникальный идентификатор анонимного пользователя. Не должен содержать PII (персональные данные), в том
			/// числе IP-адреса или временные метки. См. также: <a
			/// href="https://developers.google.com/analytics/devguides/collection/protocol/ga4/cid-uid-relationship#client_id">
			/// идентификатор клиента</a>.
			/// </summary>
			[JsonProperty("client_id")]
			public string ClientId { get; set; }

			/// <summary>
			/// Уникальный идентификатор пользователя, отличный от идентификатора анонимного пользователя. Не должен
			/// содержать PII (персональные данные), в том числе IP-адреса или временные метки. См. также: <a
			/// href="https://developers.google.com/analytics/devguides/collection/protocol/ga4/cid-uid-relationship#user_id">
			/// идентификатор пользователя</a>.
			/// </summary>
			[JsonProperty("user_id")]
			public string UserId { get; set; }

			/// <summary>
			/// Timestamp, относящийся к событиям. Представляется в виде целого числа Unix в микросекундах. Примечание.
			/// Старше 72 часов события будут проигнорированы.
			/// </summary>
			[JsonProperty("timestamp_micros")]
			public string TimestampMicros { get; set; }

			/// <summary>
			/// События для отправки.
			/// </summary>
			[JsonProperty("events")]
			public Event[] Events { get; set; }

			/// <summary>
			/// Пользовательские свойства события. Пользовательские свойства — это данные, связанные с пользователем,
			/// которые затем можно сегментировать в отчетах. Устанавливая пользовательские свойства с помощью Measurement
			/// Protocol, вы можете объединять данные клиента из приложения и внеприложения.
			/// <para><a
			/// href="https://support.google.com/analytics/answer/9267744#limits_in_the_api&zippy=%2Cuser-property-limitations" />
			/// <br />Ограничения пользовательских свойств</para>
			/// </summary>
			[JsonProperty("user_properties")]
			[JsonIgnore]
			public Dictionary<string, UserProperty> UserProperties { get; set; }

			public Payload(string clientId,
			               string userId,
			               Event[] events,
			               Dictionary<string, UserProperty> userProperties = null)
			{
				// The timestamp is taken when the payload is built on the send thread, so it can
				// be up to one push interval later than the events it carries.
				TimestampMicros = GA4_AppHelper.GetTimestampMicros().ToString(CultureInfo.InvariantCulture);

				if (clientId.IsNullOrEmpty())
					throw new ArgumentException("clientId is NullOrEmpty", nameof(clientId));

				if (userId.IsNullOrEmpty())
					throw new ArgumentException("userId is NullOrEmpty", nameof(userId));

				if (events is null || !events.Any())
					throw new ArgumentException("events is NullOrEmpty", nameof(events));

				ClientId = clientId;
				UserId = userId;
				Events = events;
				// The 25-entry cut comes before the name check, so only names that survive the cut
				// can throw.
				UserProperties = Limitations.FitDictionary(userProperties, Limitations.USER_PROPERTIES)
				                            ?.ToDictionary(k => Limitations.CheckUserPropertyName(k.Key), v => v.Value);
			}
		}

		/// <summary>
		/// Объект, который представляет событие User Engagement (вовлечённость пользователя) или пользовательское
		/// событие. Вы можете задать эти события, а также предложенные события электронных рекомендаций и продаж.
		/// </summary>
		private sealed class Event
		{
			/// <summary>
			/// Название события. Если вы редактируете события в модели отчетов или самостоятельно, это название отобразится
			/// в отчетах как название события Measurement Protocol.
			/// <para><a
			/// href="https://support.google.com/analytics/answer/9267744?hl=ru&ref_topic=9756175#limits_in_the_api&zippy=%2C%D0%BA%D0%BE%D0%BD%D1%86%D0%B5%D0%BF%D1%86%D0%B8%D0%B8-%D0%B8-%D1%82%D0%B5%D1%80%D0%BC%D0%B8%D0%BD%D0%BE%D0%BB%D0%BE%D0%B3%D0%B8%D1%8F-%D1%81%D0%BE%D0%B1%D1%8B%D1%82%D0%B8%D0%B9" /><br />Ограничения
			/// API</para>
			/// </summary>
			[JsonProperty("name")]
			public string Name { get; }

			/// <summary>
			/// Параметры события. Вы можете включить до 25 пар "параметр/значение" в событие типа event_params.
			/// <para><a
			/// href="https://support.google.com/analytics/answer/9267744?hl=ru&ref_topic=9756175#limits_in_the_api&zippy=%2C%D0%9B%D0%B8%D0%BC%D0%B8%D1%82%D1%8B-%D1%8D%D0%BA%D0%B7%D0%B5%D0%BC%D0%BF%D0%BB%D1%8F%D1%80%D0%BE%D0%B2-%D0%BF%D0%B0%D1%80%D0%B0%D0%BC%D0%B5%D1%82%D1%80%D0%BE%D0%B2" /><br />Лимиты
			/// экземпляров параметров</para>
			/// </summary>
			[JsonProperty("params")]
			public Dictionary<string, object> Params { get; }

			/// <summary>
			/// The key "items" is reserved for the items array; a caller must pass items
			/// separately.
			/// </summary>
			public Event(string name,
			             Dictionary<string, object> @params,
			             Dictionary<string, object>[] items = null)
			{
				if (name.IsNullOrEmpty())
					throw new ArgumentException("name is NullOrEmpty", nameof(name));

				name = Limitations.CheckEventName(name);
				@params = Limitations.FitDictionary(@params, Limitations.PARAMETERS)
				                     .ToDictionary(k => Limitations.CheckParameterName(k.Key), v => Limitations.FitParameterValue(v.Value));
				// Item dictionaries that come back null are removed before Take, so up to 25
				// non-null items are kept.
				items = items is null
					? null
					: items.Select(item => Limitations.FitDictionary(item, Limitations.ITEM_PARAMETERS)
					               ?.ToDictionary(k => Limitations.CheckItemName(k.Key), v => Limitations.FitItemValue(v.Value)))
					       .Where(w => w != null)
					       .Take(Limitations.ITEMS)
					       .ToArray();

				Name = name;
				Params = new Dictionary<string, object>();

				// The items key is added first, so it comes first in Params.
				if (items?.Any() == true)
					Params.Add("items", items);

				foreach (var kvp in @params)
				{
					// The comparison is ordinal and case-sensitive, so a key such as "Items" is
					// accepted as an ordinary parameter.
					if (kvp.Key.Equals("items"))
						throw new InvalidOperationException("key 'items' is not allowed in @params");

					Params.Add(kvp.Key, kvp.Value);
				}
			}
		}

		/// <summary>
		/// Объект свойства пользователя. Предназначен для свойств, определяющих всех пользователей, таких как тип
		/// учетной записи, внутренний идентификатор пользователя или предпочтительный язык. Пользовательские атрибуты
		/// можно использовать для сегментирования в отчетах и аудиториях.
		/// </summary>
		private sealed class UserProperty
		{
			/// <summary>
			/// Значение свойства.
			/// </summary>
			[JsonProperty("value")]
			public object Value { get; }

			public UserProperty(string value)
			{
				if (value.IsNullOrEmpty())
					throw new ArgumentException("value is NullOrEmpty", nameof(value));

				Value = Limitations.FitUserPropertyValue(value);
			}
			/// <summary>
			/// Integer values are stored as they are and are not passed through the length fit.
			/// </summary>
			public UserProperty(int value) => Value = value;
		}


		private const string GA4_COLLECT_URL = "https://www.google-analytics.com/mp/collect";
		private const string GA4_COLLECT_DEBUG_URL = "https://www.google-analytics.com/debug/mp/collect";

		private const string MEASUREMENT_ID = "<MEASUREMENT_ID>";
		private const string API_SECRET = "<API_SECRET>";

		private static readonly Lazy<string> OUR_COLLECT_URL =
			new Lazy<string>(() => $"https://event.{GA4_AppHelper.SoapHost.Value}/collector/collect");
		private readonly Uri[] _collectUris;

		private readonly GA4_AppHelper.OsModel _os;
		private readonly List<Event> _events;

		private static Timer _intervalTimer;
		private const int PUSH_INTERVAL = 20; // sec.
		private const int MAX_EVENTS_FOR_PUSH = 20;

		public GA4_AppAnalyticsService(IDeviceService deviceService)
		{
			_collectUris = GetCollectUris();
			_events = new List<Event>();
			_os = GA4_AppHelper.GetOsModel(deviceService);

			StartTimer(Push);
		}

		/// <summary>
		/// If the event name can't be built, the event is dropped. A message box is shown only in
		/// the test environment, on its own thread so Log doesn't block on it.
		/// </summary>
		public void Log(string module, string command, [CanBeNull] object parameter = null)
		{
			string eventName;
			Dictionary<string, object> eventParams;

			try
			{
				eventName = GA4_AppHelper.GetName(module, command);
			}
			catch (Exception ex)
			{
				if (GA4_AppHelper.IsTestEnvironment.Value)
				{
					ThreadHelper.StartThread(()
						                         => MessageBox.Show(ex.ToString(), Properties.Resources.All_TextBlock_AppName,
						                                            MessageBoxButton.OK, MessageBoxImage.Hand),
					                         false);
				}

				return;
			}

			eventParams = new Dictionary<string, object>
			              {
				              {"engagement_time_msec", "100"},
				              {"session_id", Setting.Session.GA4_SessionId},
				              {"os_name", PlatformHelper.ResolveHostPath(_os.Name)},
				              {"app_version", Config.AppVersion.ToString()},
				              {"interface_language", Setting.User.General.Language.GetDescription()},
				              {"page_location", BaseViewModel.WindowName},
				              {"timestamp_micros", GA4_AppHelper.GetTimestampMicros().ToString(CultureInfo.InvariantCulture)}
			              };

			// The parameter is added only when a label name comes back non-empty. Its value is
			// parameter.ToString(), fitted to 100 characters by Event.
			var label = GA4_AppHelper.GetLabelName(parameter);
			if (!string.IsNullOrEmpty(label))
				eventParams.Add(label, parameter.ToString());

			// The check runs after the add, so the 20th queued event triggers the send and the
			// batch holds 20 events.
			AddEvent(new Event(eventName, eventParams), events => events.Count >= MAX_EVENTS_FOR_PUSH);
		}

		/// <summary>
		/// The timer calls this on every tick, and it sends whatever is queued, whatever the count.
		/// </summary>
		public void Push() => AddEvent(null, events => true);


		private void AddEvent(Event @event, Func<List<Event>, bool> mustPush)
		{
			Event[] eventsArray = null;

			// Take the snapshot and clear the queue under the lock, but send outside it, so
			// network work never holds the lock that Log and the timer both take.
			lock (_events)
			{
				if (@event != null)
					_events.Add(@event);

				// Each event is copied and cleared exactly once, so an event can't go out in two
				// batches even when the timer and Log race.
				if (mustPush(_events))
				{
					eventsArray = _events.ToArray();
					_events.Clear();
				}
			}

			// Push on an empty queue ends here, so a 20-second tick with no activity sends
			// nothing.
			if (eventsArray is null || !eventsArray.Any())
				return;

			// An empty dictionary is passed, so payloads carry no user properties.
			var userProperties = new Dictionary<string, UserProperty>();
			SendEvents(eventsArray, userProperties);
		}
		private void SendEvents(Event[] events, Dictionary<string, UserProperty> userProperties = null)
		{
			// The send runs on its own thread so Log and the timer tick never wait on the network;
			// WaitAll blocks only that thread until both posts finish.
			ThreadHelper.StartThread(() =>
			                         {
				                         var payload = new Payload(Setting.Common.GA4_AnonymousClientId,
				                                                   Setting.Session.UserId.ToString(CultureInfo.InvariantCulture),
				                                                   events, userProperties);

				                         var json = JsonHelper.Serialize(payload);

				                         // The same JSON goes to every collect URI, so the vendor
				                         // collector and Google receive identical batches.
				                         var tasks = _collectUris
				                                    .Select(uri => Task.Run(() => ServiceLocator.WebService.POST_Json(
					                                                            new RequestInfo(uri)
					                                                            {
						                                                            WebProxy = Config.GetServerWebProxy()
					                                                            }, json)))
				                                    .ToArray();

				                         Task.WaitAll(tasks);
			                         }, false);
		}

		private static Uri[] GetCollectUris()
		{
			var urisTemplates = new[] {OUR_COLLECT_URL.Value, GA4_COLLECT_URL};

			// On any host other than the production one, Google events go to the debug endpoint;
			// the vendor collector URI is unchanged.
			if (GA4_AppHelper.SoapHost.Value.StripProtocol() != "launcher-vendor.example")
				// GA_DEBUG view events: Admin page > Analytics account > ANALYTICS property 'JalriRen' > GA debug
				// view
				urisTemplates[1] = GA4_COLLECT_DEBUG_URL;

			// OfType drops null entries before a Uri is built from them.
			return urisTemplates
			      .OfType<string>()
			      .Select(CreateCollectUri)
			      .ToArray();
		}

		/// <summary>
		/// The vendor collector URL also gets api_secret and measurement_id, so both endpoints get
		/// the same query.
		/// </summary>
		private static Uri CreateCollectUri(string collectUrl)
		{
			var uri = new Uri(collectUrl);
			var query = new Dictionary<string, string>
			            {
				            {"api_secret", API_SECRET},
				            {"measurement_id", MEASUREMENT_ID}
			            };
			return HttpUtils.AppendQuery(uri, query);
		}

		/// <summary>
		/// The new timer starts before the old one stops, and the field is static, so building a
		/// second service instance stops the first one's timer. 20 s gives an interval of 20000 ms.
		/// </summary>
		private static void StartTimer(Action elapsedAction)
		{
			var timer = new Timer(TimeSpan.FromSeconds(PUSH_INTERVAL).TotalMilliseconds);

			timer.Elapsed += (o, e) => elapsedAction();
			timer.Start();

			_intervalTimer?.Stop();

			_intervalTimer = timer;
		}
	}
}
