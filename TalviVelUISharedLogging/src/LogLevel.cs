/*
 * Severity levels, lowest first; NLogFactory maps each onto an NLog level.
 */
namespace TalviVel.UI.Shared.Logging
{
	public enum LogLevel
	{
		Trace,
		Info,
		Warning,
		Error
	}
}
