using System;

using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Log.Reader;
using TalviVel.UI.Shared.DataAccess;

using SOAPFileInfo = TalviVel.Shared.AgentAPI.SOAP.FileInfo;

namespace TalviVel.UI.Shared.Business.Log
{
	/// <summary>
	/// This class represents a job log file on an agent.
	/// </summary>
	public class JobLogFile : AbstractLogFile
	{
		#region Fields

		private Jobs.JobReference jobReference;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Sets the file associated with the instance.
		/// </summary>
		/// <param name="fileInfo">The soap log file associated with this object.</param>
		internal JobLogFile( IAgentInternal agent, Jobs.JobReference jobReference, SOAPFileInfo fileInfo, string path )
			: base( agent, fileInfo, path )
		{
			// The base constructor has already validated agent, fileInfo and path before this
			// check runs.
			if( jobReference == null )
			{
				throw new ArgumentNullException( "jobReference" );
			}

			this.jobReference = jobReference;
		}

		#endregion

		#region Methods

		/// <inheritdoc />
		public override ILogFileLineReader GetLineReader()
		{
			return new JobLogFileLineReader( agent, this.jobReference, this.name );
		}

		/// <inheritdoc />
		public override ILogFilePageReader GetPageReader()
		{
			return new JobLogFilePageReader( agent, this.jobReference, this.name );
		}

		#endregion Methods
	}

}
