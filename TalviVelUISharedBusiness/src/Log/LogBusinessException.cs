using System;

using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Log{
	/// <summary>
	/// An exception raised by the Business Log which contains:
	/// <ul>
	/// <li>A .NET Exception</li>
	/// <li>A ReasonType</li>
	/// <li>Formatable Object parameters</li>
	/// </ul>
	/// </summary>
	public class LogBusinessException : BusinessException<LogBusinessException.ReasonType>
	{
		private string logName;
		
		/// <summary>
		/// Instantiates a new <see cref="LogBusinessException"/>. Used when throwing a nested exception.
		/// </summary>
		/// <param name="reasonType">The <see cref="ReasonType"/> to key off of.</param>
		/// <param name="logName">The name of the log that was not found or cannot be accessed.</param>
		/// <param name="innerException">The <see cref="Exception"/>, which caused this
		/// <see cref="LogBusinessException"/> to be thrown.</param>
		public LogBusinessException( LogBusinessException.ReasonType reasonType, string logName, Exception innerException )
			: base(reasonType, innerException)
		{
			this.logName = logName;
		}

		/// <summary>
		/// Instantiates a new <see cref="LogBusinessException"/>. Used when throwing a nested exception.
		/// </summary>
		/// <param name="reasonType">The <see cref="ReasonType"/> to key off of.</param>
		/// <param name="innerException">The <see cref="Exception"/>, which caused this
		/// <see cref="LogBusinessException"/> to be thrown.</param>
		public LogBusinessException( LogBusinessException.ReasonType reasonType, Exception innerException )
			: this(reasonType, null, innerException)
		{
		}

		/// <summary>
		/// Instantiates a new <see cref="LogBusinessException"/>.
		/// </summary>
		/// <param name="reasonType">The <see cref="ReasonType"/> to key off of.</param>
		/// <param name="logname">The name of the log that was not found or cannot be accessed.</param>
		public LogBusinessException( LogBusinessException.ReasonType reasonType, string logname )
			: this(reasonType, logname, null)
		{
		}

		/// <summary>
		/// Instantiates a new <see cref="LogBusinessException"/>.
		/// </summary>
		/// <param name="reasonType">The <see cref="ReasonType"/> to key off of.</param>
		public LogBusinessException( LogBusinessException.ReasonType reasonType )
			: this(reasonType, null, null)
		{
		}
		
		/// <inheritdoc />
		protected override object[] GetMessageFormatObjects()
		{
			// When no log name was given, the single argument is null.
			return new object[]{logName};
		}

		/// <summary>
		/// An enumeration indicating all the reasons this exception was thrown.
		/// </summary>
		public enum ReasonType
		{
			/// <summary>
			/// An error occurred while retrieving a log.
			/// </summary>
			FailedToLoadLog = 0,
			/// <summary>
			/// Filtering is not supported on this type of log.
			/// </summary>
			FilteringNotSupported = 1,
			/// <summary>
			/// Invalid Log Type (Can be agent/job).
			/// </summary>
			InvalidLogType = 2
		}
	}
}
