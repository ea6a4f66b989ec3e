using System;

namespace TalviVel.UI.Shared.I18NBridge
{
	public class I18NLogger : IDisposable
	{
		internal TalviVel.I18N.I18NLogger logger;

		// I use a default constructor since the I18N Translator and Logger COM is non-Marshal-By-Value and may not be 
		// used across machine boundaries since we don't want to have to pipe all of those calls to the originating machine.
		// Instead of doing that, we instantiate it once on whatever machine we are currently on.
		public I18NLogger()
		{
			try
			{
				logger = new TalviVel.I18N.I18NLogger();
			}
			catch( TalviVel.I18N.I18NException ex )
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException(ex.Message, ex );
			}
		}

		public void Dispose()
		{
			if ( logger != null )
			{
				logger.Dispose();
				logger = null;
			}
		}
	}
}
