using System;

namespace TalviVel.UI.Shared.I18NBridge
{
	public class I18NTranslator : IDisposable
	{
		private TalviVel.I18N.I18NTranslator translator;

		public I18NTranslator(string languageID, string storesLocation)
		{
			try
			{
				translator = new TalviVel.I18N.I18NTranslator(languageID, storesLocation);
			}
			catch( TalviVel.I18N.I18NException ex )
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException(ex.Message, ex );
			}
		}

		public string TranslateToPrefixMsg(string xmlMessage)
		{
			string retVal;
			try 
			{
				retVal = translator.TranslateToPrefixMsg(xmlMessage);
			}
			catch( TalviVel.I18N.I18NException ex) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException(ex.Message, ex );
			}
			return retVal;
		}

		public string TranslateToPureMsg(string xmlMessage)
		{
			string retVal;
			try 
			{
				retVal = translator.TranslateToPureMsg(xmlMessage);
			}
			catch( TalviVel.I18N.I18NException ex) 
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException(ex.Message, ex );
			}
			return retVal;
		}	

		public void Dispose()
		{
			if ( translator != null )
			{
				translator.Dispose();
				translator = null;
			}
		}
	}
}
