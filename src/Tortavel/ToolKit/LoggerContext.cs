/*
 * Logging contexts iCloud and General, numbered 0 and 1.
 */
namespace Tortavel.ToolKit
{
	public enum LoggerContext
	{
		iCloud,
		General
	}
}
