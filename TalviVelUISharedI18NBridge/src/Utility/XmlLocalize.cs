/*
 * Turns XML message strings into localized text and builds those XML messages from message ids or
 * result statuses. XmlLocalize keeps one native translator per culture in a static Hashtable, so
 * each culture's translator is opened once and then reused. XMLMessageObj wraps a native message
 * object. Its first instance creates a static logger and registers it with I18N_Message.SetLogger.
 * Messages are built either from an explicit id or from the first error of a ResultStatus.
 * XMLMessageMap resolves resource names to numeric message ids by a linear table scan, and returns
 * NotFound when no name matches.
 */
using TalviVel.UI.Shared.Logging;
using System;
using System.IO;
using System.Configuration;
using System.Collections;
using TalviVel.UI.Shared.I18NBridge;

namespace TalviVel.UI.Shared.I18NBridge.Utility
{
	/// <summary>
	/// Only static members do real work here; the instance constructor has an empty body.
	/// </summary>
	public class XmlLocalize
	{
		public XmlLocalize()
		{
		}
		
		/// <summary>
		/// NOTE:
		/// Translate the message.
		/// The cultures should be opened just once.
		/// It's very expensive to open the native unmanaged objects.
		/// </summary>
		static Hashtable translators = new Hashtable();

		/// <summary>
		/// Set includePrefix to get TranslateToPrefixMsg output, or leave it false to get
		/// TranslateToPureMsg output. Set multipleLines to translate each '\n'-separated line on
		/// its own. If any I18NException or other exception occurs, the error is logged and the
		/// untouched input is returned in place of a partial result.
		/// </summary>
		public static string translateXML( string culture, bool includePrefix, string xml, bool multipleLines )
		{
			// Text with no "<M" is taken as already plain and is returned as is. For example,
			// "Backup done" comes back unchanged, and no translator is created for it.
			if ( xml.IndexOf("<M") < 0 )
				return xml;

			string localizedVersion = string.Empty;
			try
			{
				// The first call for a culture builds the native translator here. If that
				// construction throws, the catch blocks below log the error and hand back the
				// original xml.
				I18NTranslator rr = getTranslator(culture);
				if ( !multipleLines )
				{
					if ( xml != string.Empty )
					{
						if ( includePrefix )
						{
							localizedVersion = rr.TranslateToPrefixMsg(xml);
						}
						else
						{
							localizedVersion = rr.TranslateToPureMsg(xml);
						}
					}
					return localizedVersion;
				}
				else
				{
					// Each line is translated separately, and empty lines are kept. For example,
					// "<M a/>\n\n<M b/>" splits into three parts and becomes T(a) + "\n" + "" +
					// "\n" + T(b). Unlike the single-line path, a non-empty line goes to the
					// translator even if it contains no "<M".
					string[] strsep = xml.Split( '\n' );
					if (strsep.Length > 0)
					{
						string localized = string.Empty;
						for ( int x=0; x < strsep.Length; x++ )
						{
							if ( strsep[x] == string.Empty )
							{
								localized = strsep[x];
							}
							else if ( includePrefix )
							{
								localized = rr.TranslateToPrefixMsg( strsep[x] );
							}
							else
							{
								localized = rr.TranslateToPureMsg( strsep[x] );
							}
							// Results are appended in their original order. A '\n' is added after
							// every line except the last, so the line count stays the same as the
							// input.
							localizedVersion += localized;
							// no carriage return on the last line.
							if ( x != (strsep.Length-1)) 
							{
								localizedVersion = localizedVersion + "\n";
							}
						}
					}
				}
			}
			catch ( I18NException  e)
			{
				// One failing line discards the output already translated for earlier lines, and
				// the whole input comes back.
				LogManager.Logger.Error( e );
				// Failed translating the message.
				return xml;	// Returns the original XML.
			}
			catch ( Exception e)
			{
				LogManager.Logger.Error( e );
				return xml;
			}
			return localizedVersion;
		}

		/// <summary>
		/// Returns the cached translator for the culture, creating and caching one on a miss. The
		/// Hashtable indexer gives null for a missing key, and the 'as' cast turns that null into a
		/// miss. Both "en-GB" and "en-US" share the single translator stored under "en-US".
		/// </summary>
		private static I18NTranslator getTranslator(string culture)
		{
			// I18N dlls don't distinguish between en-US and en-GB, so only ask for en-US
			culture = (culture == "en-GB") ? "en-US" : culture;

			I18NTranslator rr = translators[culture] as I18NTranslator;
			if ( rr == null )
			{
				// The translator's stores location comes from the LogTranslationDllsPath app
				// setting. A relative value is resolved against the application's base directory,
				// so the result does not depend on the current working directory.
				string nativeDLLpath = ConfigurationManager.AppSettings["LogTranslationDllsPath"];

				//If the current nativeDLLpath is not absolute path
				//Resolve this path into an absolute path
				if (!Path.IsPathRooted(nativeDLLpath))
					nativeDLLpath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nativeDLLpath));

				rr = new I18NTranslator(culture, nativeDLLpath);
				// The translator is cached under the mapped culture key. Later calls for that
				// culture reuse this instance and do not open a new native object.
				translators[culture] = rr;
			}
			return rr;
		}
	}
	//Allows a caller to use the talvivel.Utility.ResultStatus.ResultStatus without knowing anything about
	//native code nor marshalling.  Wraps I18NObjects and SetLogger call in a static block
	public class XMLMessageObj
	{
		/// <summary>
		/// The logger is static and shared by every XMLMessageObj. init() creates it once, the
		/// first time any constructor runs.
		/// </summary>
		private static I18NLogger logger;
		private I18N_Message message;
		private string xmlString;

		public I18N_Message RawMessage
		{
			get{ return message; }
		}

		/// <summary>
		/// init() runs first, so the native logger is registered before any message is created. A
		/// non-empty parameter array selects the constructor overload that takes parameters. A null
		/// or empty array selects the overload without them.
		/// </summary>
		public XMLMessageObj(int messageID, string component, ErrorSeverity severity, params object[] parameters)
		{
			init();
			if ( message == null )
			{
				if ( parameters != null && parameters.Length > 0 )
					message = new I18N_Message(messageID, component, getI18NSeverity( severity ), parameters);
				else
					message = new I18N_Message(messageID, component, getI18NSeverity( severity ));
			}
		}

		/// <summary>
		/// Builds the message from the status's first error only. If the status succeeded with no
		/// warnings, message stays null, and generateXMLMessage then returns null. A status with no
		/// errors also leaves message null.
		/// </summary>
		public XMLMessageObj(TalviVel.Utility.ResultStatus.ResultStatus status)
		{
			init();
			if (status.IsSuccessfull && status.AreWarnings == false)
				return;

			if (status.AreErrors && status.Errors.Count > 0)
			{
				TalviVel.Utility.ResultStatus.StatusInfo st = status.Errors[0] as TalviVel.Utility.ResultStatus.StatusInfo;
				if ((st.Arguments == null) || (st.Arguments.Length == 0))
				{
					// When the error has no arguments, its StatusId is looked up as a resource
					// name. A miss is retried through patchNotFoundStatusCodeMessages.
					int i18NID = XMLMessageMap.getXMLID(st.StatusId);
					if (i18NID == XMLMessageMap.NotFound)
					{
						i18NID = patchNotFoundStatusCodeMessages(st.StatusCode);
					}
					if (i18NID == XMLMessageMap.NotFound)
					{
						// If there is still no match, the NotFound id is used and the numeric
						// StatusCode is passed as its single parameter, so the code still shows in
						// the text.
						message = new I18N_Message(i18NID, getI18NSeverity(ErrorSeverity.Error), new object[] { st.StatusCode });
					}
					else
					{
						message = new I18N_Message(i18NID, getI18NSeverity(ErrorSeverity.Error));
					}
				}
				else
				{
					//Retrieve from the status code any parameter information which needs to be converted?
					System.Collections.Generic.List<TalviVel.Shared.AgentStatusCodes.Pair> p = TalviVel.Shared.AgentStatusCodes.argumentLookup(st.StatusCode);
					// If the lookup returns no argument descriptions for the status code, no
					// message is created and message stays null.
					if (p != null && p.Count > 0)
					{
						// Iterate through the first parameter.
						int cnt = 0;
						foreach (TalviVel.Shared.AgentStatusCodes.Pair pair in p)
						{
							// Descriptions beyond the number of supplied arguments are skipped, so
							// indexing stays within st.Arguments.
							if (st.Arguments.Length - 1 >= cnt)
							{
                                TalviVel.Shared.Constants.StatusParameterType pairType = pair.Type;
                                // If its an ID
                                if (pairType == TalviVel.Shared.Constants.StatusParameterType.ID)
                                {
                                    // If its a file ID
                                    if (pair.SubType == TalviVel.Utility.Constants.IDType.FileID.ToString())
                                    {
                                        // A file-ID argument is left-padded with zeros to eight
                                        // characters and written back into st.Arguments. For
                                        // example, "1A3" becomes "000001A3". A value already eight
                                        // or more characters long is left unchanged.
                                        st.Arguments[cnt] = st.Arguments[cnt].PadLeft(8,'0');
									}
								}
							}
							cnt++;
						}
						// Only the first argument is passed to the message. The id here comes
						// straight from getXMLID without the fallback for site codes.
						message = new I18N_Message(XMLMessageMap.getXMLID(st.StatusId), getI18NSeverity(ErrorSeverity.Error), new object[] { st.Arguments[0] });
					}

				}
			}
		}
        
        /// <summary>
        /// Status codes below 200000 fall back to the GENERAL_FAILURE_SITE id, 8216. All other
        /// codes stay NotFound. For example, 150000 gives 8216, and 250000 gives 7073.
        /// </summary>
        private static int patchNotFoundStatusCodeMessages(int id)
        {
            int msgID = XMLMessageMap.NotFound;
            if (id < 200000) // Any status codes less than 200000 are site related
            {
                msgID = XMLMessageMap.getXMLID("GENERAL_FAILURE_SITE");
            }
            return msgID;
        }

		/// <summary>
		/// The finalizer calls Terminate on the wrapped message when the garbage collector runs it,
		/// on the finalizer thread.
		/// </summary>
		~XMLMessageObj()
		{
			if ( message != null )
				message.Terminate();
		}
		/// <summary>
		/// The logger is created and passed to I18N_Message.SetLogger only while the static field
		/// is null. Later instances reuse the same registration.
		/// </summary>
		private void init()
		{
			if ( logger == null )
			{
                logger = new I18NLogger();
                I18N_Message.SetLogger(logger);
			}
		}

		/// <summary>
		/// Each call re-renders the message and caches the result in xmlString. If no message was
		/// built, xmlString is never assigned, so the method returns null.
		/// </summary>
		public string generateXMLMessage()
		{
			if ( message != null )
			{
				xmlString = message.To_String();
			}
			return xmlString;
		}

		/// <summary>
		/// The date is formatted as year-month-day, a literal 'T', 24-hour time, hundredths of a
		/// second, and the UTC offset, for example "...T14:05:09.37+02:00". The method returns
		/// this, so calls can be chained.
		/// </summary>
		public XMLMessageObj addDateTimeParameter(DateTime dateTime)
		{
			message.AddDateTimeParameter( dateTime.ToString( "yyyy-MM-ddTHH:mm:ss.ffzzz" ));
			return this;
		}

		/// <summary>
		/// Nests another message's native object as a parameter. Both objects must hold a message.
		/// The method returns this for chaining.
		/// </summary>
		public XMLMessageObj addMessageParameter(XMLMessageObj messageParameter)
		{
			message.AddMessageParameter( messageParameter.RawMessage );
			return this;
		}

		/// <summary>
		/// Maps each ErrorSeverity member to the I18NSeverity member with the same number. Any
		/// value outside the enum, such as (ErrorSeverity)9, falls back to I.
		/// </summary>
		private I18NSeverity getI18NSeverity( ErrorSeverity severity )
		{
			switch( severity )
			{
				case ErrorSeverity.Debug: 
					return I18NSeverity.D;
				case ErrorSeverity.Information: 
					return I18NSeverity.I;
				case ErrorSeverity.Warning: 
					return I18NSeverity.W;
				case ErrorSeverity.Error: 
					return I18NSeverity.E;
				case ErrorSeverity.Fail: 
					return I18NSeverity.F;
				case ErrorSeverity.Severe: 
					return I18NSeverity.S;
			}
			return I18NSeverity.I;
		}
	}

	public class XMLMessageMap
	{
		/// <summary>
		/// Pairs a numeric message id with a resource name and a define name. getXMLID reads only
		/// xmlMessageId and resourceId.
		/// </summary>
		struct MessageIdMap
		{
			public MessageIdMap(int messageID, string resourceID, string hDefine)
			{
				xmlMessageId = messageID;
				resourceId = resourceID;
				hFileDefine = hDefine;
			}

			public int xmlMessageId;
			public string resourceId;
			public string hFileDefine;
		}
 
		// Generated from the messages defined in sourcesafe:/Java/trunk/TalviVel_Documents/Console_v6_0
		static MessageIdMap[] idMaps = new MessageIdMap[]{
				new MessageIdMap(4096,"string1","MSG_GLOBAL__VV_STR1"),
				new MessageIdMap(7687,"propagate_Header1_String","MSG_PROP__HEADER1_STRING"),
				new MessageIdMap(7073,"status_TextAsError","MSG_PROP__TEXTASERROR"),
				new MessageIdMap(7036,"propagate_Header_Requested","MSG_PROP__HEADER_REQUESTED"),
				new MessageIdMap(7037,"propagate_Header_User","MSG_PROP__HEADER_USER"),
				new MessageIdMap(7038,"propagate_Header_Agent","MSG_PROP__HEADER_AGENT"),
				new MessageIdMap(7039,"propagate_Header_Job","MSG_PROP__HEADER_JOB"),
				new MessageIdMap(7041,"propagate_Header_Vault","MSG_PROP__HEADER_VAULT"),
				new MessageIdMap(7042,"propagate_Header_VaultIp","MSG_PROP__HEADER_VAULTIP"),
				new MessageIdMap(7043,"propagate_Header_ListStart","MSG_PROP__HEADER_LISTSTART"),
				new MessageIdMap(7044,"propagate_On","MSG_PROP__ON"),
				new MessageIdMap(7045,"propagate_Off","MSG_PROP__OFF"),
				new MessageIdMap(7054,"propagate_Header_Schedule","MSG_PROP__HEADER_SCHEDULE"),
				new MessageIdMap(7067,"propagate_Info_Completed","MSG_PROP__INFO_COMPLETED"),
				new MessageIdMap(7068,"propagate_Info_Errors","MSG_PROP__INFO_ERRORS"),
				new MessageIdMap(7069,"propagate_Info_Warnings","MSG_PROP__INFO_WARNINGS"),
				new MessageIdMap(7070,"propagate_Info_UserStopped","MSG_PROP__INFO_USERSTOPPED"),
				new MessageIdMap(7071,"propagate_Info_Started","MSG_PROP__INFO_STARTED"),
				new MessageIdMap(7072,"propagate_Warn_VaultRegistered","MSG_PROP__WARN_VAULTREGISTERED"),
				new MessageIdMap(7667,"propagate_NumberOfRetentions_Maxed","MSG_PROP__NUMBEROFRETENTIONS_MAXED"),
				new MessageIdMap(7668,"propagate_JobExists_But_AnotherVault","MSG_PROP__JOBEXISTS_BUT_ANOTHERVAULT"),
				new MessageIdMap(7669,"propagate_JobExists_But_NoVault","MSG_PROP__JOBEXISTS_BUT_NOVAULT"),
				new MessageIdMap(7670,"propagate_Info_Started_Conf","MSG_PROP__INFO_STARTED_CONFIGURATION"),
				new MessageIdMap(7671,"propagate_Separator","MSG_PROP__HORIZONTALSEPARATOR"),
				new MessageIdMap(7672,"propagate_Header_VaultAccount","MSG_PROP__HEADER_VAULTACCOUNT"),
				new MessageIdMap(7673,"propagate_Header_VaultUser","MSG_PROP__HEADER_VAULTUSER"),
				new MessageIdMap(7674,"propagate_Header_RetentionsListStart","MSG_PROP__HEADER_RETENTIONSLISTSTART"),
				new MessageIdMap(7676,"propagate_Header_NotificationOff","MSG_PROP__HEADER_NOTIFICATIONOFF"),
				new MessageIdMap(8637,"propagate_Header_NotifyStart","MSG_PROP__HEADER_NOTIFYSTART"),
				new MessageIdMap(8638,"propagate_Header_NotifyOn","MSG_PROP__HEADER_NOTIFYON"),
				new MessageIdMap(7678,"propagate_Header_NotifyOnSuccess","MSG_PROP__HEADER_NOTIFYONSUCCESS"),
				new MessageIdMap(7679,"propagate_Header_NotifyOnFailure","MSG_PROP__HEADER_NOTIFYONFAILURE"),
				new MessageIdMap(7680,"propagate_Header_NotifyOnBoth","MSG_PROP__HEADER_NOTIFYONBOTH"),
				new MessageIdMap(7681,"propagate_Header_NotifyFrom","MSG_PROP__HEADER_NOTIFYFROM"),
				new MessageIdMap(7682,"propagate_Header_NotifyMailServer","MSG_PROP__HEADER_NOTIFYMAILSERVER"),
				new MessageIdMap(7683,"propagate_Header_NotifyRecipients","MSG_PROP__HEADER_NOTIFYRECIPIENT"),
				new MessageIdMap(7684,"propagate_Header_BandwidthUnlimited","MSG_PROP__HEADER_BANDWIDTHUNLIMITED"),
				new MessageIdMap(7685,"propagate_Header_BandwidthLimitedTo","MSG_PROP__HEADER_BANDWIDTHLIMITEDTO"),
				new MessageIdMap(8636,"propagate_Header_CannotPropagateFileLockManagerSettings","MSG_PROP__HEADER_CANNOTPROPAGATEFILELOCKMANAGERSETTINGS"),
				new MessageIdMap(8624,"propagate_Header_FileLockManagerStart","MSG_PROP__HEADER_FILELOCKMANAGERSTART"),
				new MessageIdMap(8625,"propagate_Header_FileLockManagerName","MSG_PROP__HEADER_FILELOCKMANAGERNAME"),
				new MessageIdMap(8626,"propagate_Header_FileLockManagerCacheSize","MSG_PROP__HEADER_FILELOCKMANAGERCACHESIZE"),
				new MessageIdMap(8627,"propagate_Header_FileLockManagerCacheLocation_AgentDirectory","MSG_PROP__HEADER_FILELOCKMANAGERCACHELOCATION_AGENTDIRECTORY"),
				new MessageIdMap(8631,"propagate_Header_FileLockManagerCacheLocation_DefaultDirectory","MSG_PROP__HEADER_FILELOCKMANAGERCACHELOCATION_DEFAULTDIR"),
				new MessageIdMap(8632,"propagate_Header_FileLockManagerQuiescentWaitPeriod","MSG_PROP__HEADER_FILELOCKMANAGERQUIESCENTWAITPERIOD"),
				new MessageIdMap(8633,"propagate_Header_FileLockManagerActivityTimeout","MSG_PROP__HEADER_FILELOCKMANAGERACTIVITYTIMEOUT"),
				new MessageIdMap(8634,"propagate_Header_FileLockManagerAbortOption_LogAndAbort","MSG_PROP__HEADER_FILELOCKMANAGERABORTOPTION_LOGANDABORT"),
				new MessageIdMap(8635,"propagate_Header_FileLockManagerAbortOption_LogAndContinue","MSG_PROP__HEADER_FILELOCKMANAGERABORTOPTION_LOGANDCONTINUE"),
				new MessageIdMap(7688,"DowLongSunday","MSG_GENERAL__DOWLONGSUNDAY"),
				new MessageIdMap(7689,"DowLongMonday","MSG_GENERAL__DOWLONGMONDAY"),
				new MessageIdMap(7690,"DowLongTuesday","MSG_GENERAL__DOWLONGTUESDAY"),
				new MessageIdMap(7691,"DowLongWednesday","MSG_GENERAL__DOWLONGWEDNESDAY"),
				new MessageIdMap(7692,"DowLongThursday","MSG_GENERAL__DOWLONGTHURSDAY"),
				new MessageIdMap(7693,"DowLongFriday","MSG_GENERAL__DOWLONGFRIDAY"),
				new MessageIdMap(7694,"DowLongSaturday","MSG_GENERAL__DOWLONGSATURDAY"),
				new MessageIdMap(7422,"CANNOT_REGISTER_JOB_TO_VAULT","MSG_BAMS__CANNOT_REGISTER_JOB_TO_VAULT"),
				new MessageIdMap(7424,"CANNOT_SAVE_JOB_CONFIG","MSG_BAMS__CANNOT_SAVE_JOB_CONFIG"),
				new MessageIdMap(7425,"CANNOT_SAVE_RESTORE_OPTIONS","MSG_BAMS__CANNOT_SAVE_RESTORE_OPTIONS"),
				new MessageIdMap(7426,"CANNOT_SAVE_BACKUP_OPTIONS","MSG_BAMS__CANNOT_SAVE_BACKUP_OPTIONS"),
				new MessageIdMap(7427,"CANNOT_LOAD_SAFESET_LIST","MSG_BAMS__CANNOT_LOAD_SAFESET_LIST"),
				new MessageIdMap(7428,"REMOVE_JOB_SCHEDULE_FAILED","MSG_BAMS__REMOVE_JOB_SCHEDULE_FAILED"),
				new MessageIdMap(7429,"SCHEDULE_BAD_JOB_NAME","MSG_BAMS__SCHEDULE_BAD_JOB_NAME"),
				new MessageIdMap(7430,"CANNOT_REMOVE_VAULT_WITH_JOBS","MSG_BAMS__CANNOT_REMOVE_VAULT_WITH_JOBS"),
				new MessageIdMap(7431,"CANNOT_LOAD_VAULT_CONFIG","MSG_BAMS__CANNOT_LOAD_VAULT_CONFIG"),
				new MessageIdMap(7432,"CANNOT_LOAD_VAULT_FEATURES","MSG_BAMS__CANNOT_LOAD_VAULT_FEATURES"),
				new MessageIdMap(7540,"CANNOT_LOAD_AGENT_CONFIGURATION","MSG_BAMS__CANNOT_LOAD_AGENT_CONFIGURATION"),
				new MessageIdMap(7541,"CANNOT_SAVE_AGENT_CONFIGURATION","MSG_BAMS__CANNOT_SAVE_AGENT_CONFIGURATION"),
				new MessageIdMap(7607,"LOAD_JOB_SCHEDULE_FAILED","MSG_BAMS__LOAD_JOB_SCHEDULE_FAILED"),
				new MessageIdMap(7608,"SAVE_JOB_SCHEDULE_FAILED","MSG_BAMS__SAVE_JOB_SCHEDULE_FAILED"),
				new MessageIdMap(7619,"CANNOT_REGISTER_AGENT_TO_VAULT","MSG_BAMS__CANNOT_REGISTER_AGENT_TO_VAULT"),
                new MessageIdMap(8216,"GENERAL_FAILURE_SITE","MSG_PROP__GENERAL_FAILURE_SITE")
			};
		/// <summary>
		/// 7073 is also the id that the table gives "status_TextAsError", so looking up that name
		/// cannot be told apart from a miss.
		/// </summary>
		public static int NotFound = 7073;

		public static string PROPAGATION="PROP";
		public static string BAMS="BAMS";

		//Gets the XML message from the resource's ID
		public static int getXMLID(string id)
		{
			// Scans the table in order and stops at the first entry whose resourceId equals id,
			// using case-sensitive comparison. For example, "DowLongMonday" gives 7689, and
			// "dowlongmonday" or null gives NotFound.
			int xid=NotFound;
			foreach (MessageIdMap idmap in idMaps)
			{
				if (idmap.resourceId == id)
				{
					xid = idmap.xmlMessageId;
					break;
				}
			}
			return xid;
		}
	}
}
