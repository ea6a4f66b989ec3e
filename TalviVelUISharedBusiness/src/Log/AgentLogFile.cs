/*
 * Agent-wide log file whose line and page readers are built from the owning agent and the file
 * name only, without the path or a job reference.
 */
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Log.Reader;
using TalviVel.UI.Shared.DataAccess;

using SOAPFileInfo = TalviVel.Shared.AgentAPI.SOAP.FileInfo;

namespace TalviVel.UI.Shared.Business.Log
{
	public class AgentLogFile : AbstractLogFile
	{
		#region Constructors

		/// <summary>
		/// Instantiates a new <see cref="AgentLogFile"/> instance.
		/// </summary>
		/// <param name="fileInfo">The file.</param>
		internal AgentLogFile( IAgentInternal agent, SOAPFileInfo fileInfo, string path )
			: base( agent, fileInfo, path )
		{
		}

		/// <inheritdoc />
		public override ILogFileLineReader GetLineReader()
		{
			// Each call returns a new reader, so callers get independent read positions.
			return new AgentLogFileLineReader( agent, this.name );
		}

		/// <inheritdoc />
		public override ILogFilePageReader GetPageReader()
		{
			return new AgentLogFilePageReader( agent, this.name );
		}
		#endregion Constructors

	}

}
