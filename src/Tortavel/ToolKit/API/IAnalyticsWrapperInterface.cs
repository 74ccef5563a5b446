/*
 * Logs named analytics events, with or without string key-value parameters.
 */
using System.Collections.Generic;

namespace Tortavel.ToolKit.API
{
	public interface IAnalyticsWrapperInterface
	{
		void LogEvent(string eventName);
		void LogEvent(string eventName, Dictionary<string, string> parameters);
	}
}
