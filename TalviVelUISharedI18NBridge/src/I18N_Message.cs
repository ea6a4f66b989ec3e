using System;

namespace TalviVel.UI.Shared.I18NBridge
{
	public class I18N_Message : IDisposable
	{
		private TalviVel.I18N.I18N_Message message;

		// You can create a message without parameters.
		public I18N_Message(int id, I18NSeverity severity)
		{
			try
			{
				message = new TalviVel.I18N.I18N_Message(id, severity);
			}
			catch( TalviVel.I18N.I18NException ex ) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}
		}

		// Or you can create a message with parameters.
		public I18N_Message(int id, I18NSeverity severity, object[] @params)
		{
			try
			{
				message = new TalviVel.I18N.I18N_Message(id, severity, @params);
			}
			catch( TalviVel.I18N.I18NException ex ) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}
		}

		// You can also create a message with a component name variable.
		public I18N_Message(int id, string component, I18NSeverity severity)
		{
			try
			{
				message = new TalviVel.I18N.I18N_Message(id, component, severity);
			}
			catch( TalviVel.I18N.I18NException ex ) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}
		}

		// With a component name variable and parameters.
		public I18N_Message(int id, string component, I18NSeverity severity, object[] @params)
		{
			try
			{
				message = new TalviVel.I18N.I18N_Message(id, component, severity, @params);
			}
			catch( TalviVel.I18N.I18NException ex ) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}
		}

		public void AddDateTimeParameter(string sDateTime)
		{
			try
			{
				message.AddDateTimeParameter(sDateTime);
			}
			catch( TalviVel.I18N.I18NException ex ) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}
		}

		public void AddMessageParameter(I18N_Message pMsg)
		{
			try
			{
				message.AddMessageParameter(pMsg.message);
			}
			catch( TalviVel.I18N.I18NException ex ) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}
		}

		public void Dispose()
		{
			if ( message != null )
			{
				message.Dispose();
				message = null;
			}
		}

		public static void SetLogger(I18NLogger logger)
		{
			try
			{
				TalviVel.I18N.I18N_Message.SetLogger(logger.logger);
			}
			catch( TalviVel.I18N.I18NException ex ) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}
		}

		// Once we are done with the message, we need to terminate it so that when COM deallocates the object
		// we don't attempt to free any memory which we already have freed manually in the Terminate call.
		public void Terminate()
		{
			try
			{
				if ( message != null )
				{
					message.Terminate();
				}
			}
			catch( TalviVel.I18N.I18NException ex )
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}
		}

		public string To_String()
		{
			string retVal;

			try 
			{
				retVal = message.To_String();
			}
			catch( TalviVel.I18N.I18NException ex ) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException( ex.Message, ex );
			}

			return retVal;
		}
	}
}
