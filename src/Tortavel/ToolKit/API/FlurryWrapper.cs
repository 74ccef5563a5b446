/*
 * Sends analytics events to Flurry, starting the session with the API key from APISettings when
 * Init runs.
 */
using System.Collections.Generic;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Analytics events to Flurry; the session starts at Setup.
	/// </summary>
	public class FlurryWrapper : APIWrapper<FlurryWrapper>, IAnalyticsWrapperInterface
	{
		#region Init
		protected override void Setup()
		{
			Flurry.startSession(SimpleSingleton<APISettings>.Instance.FlurryAPIKey);
		}
		#endregion

		#region IAnalyticsWrapperInterface
		public void LogEvent(string eventName)
		{
			// AnalyticsAPIGroup takes this overload when an event has no key-value pairs, so null
			// stands for no parameters.
			Flurry.logEvent(eventName, null);
		}

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			Flurry.logEvent(eventName, parameters);
		}
		#endregion

		#region Event Listeners
		protected override void CreateEventListeners()
		{
		}

		protected override void RemoveEventListeners()
		{
		}
		#endregion
	}
}
