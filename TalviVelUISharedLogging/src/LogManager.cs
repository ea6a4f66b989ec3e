/*
 * Global holder of the shared ILog, a NullLogger until a caller assigns one.
 */
namespace TalviVel.UI.Shared.Logging
{
	public class LogManager
	{
		private static ILog logger = new NullLogger();

		public static ILog Logger
		{
			get
			{
				return logger;
			}

			set
			{
				logger = value;
			}
		}
	}
}
