using System;
using System.Text;

using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Log.Reader;
using TalviVel.UI.Shared.DataAccess;

using SOAPFileInfo = TalviVel.Shared.AgentAPI.SOAP.FileInfo;

namespace TalviVel.UI.Shared.Business.Log
{
	/// <summary>
	/// This class represents a log file on an agent.
	/// </summary>
	public abstract class AbstractLogFile : BusinessObject, ILogFile
	{
		#region Fields

		internal IAgentInternal agent;
		protected string name;
		private FileSize size;
		private DateTime date;
		private string path;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Sets the file associated with the instance.
		/// </summary>
		internal AbstractLogFile( IAgentInternal agent, SOAPFileInfo fileInfo, string path )
		{
			if( agent == null )
			{
				throw new ArgumentNullException( "agent" );
			}
			if( fileInfo == null )
			{
				throw new ArgumentNullException( "fileInfo" );
			}
			// A null name is reported under the parameter name "fileInfo", which is the object
			// passed in.
			if( fileInfo.name == null )
			{
				throw new ArgumentNullException( "fileInfo" );
			}
			if( fileInfo.name == String.Empty )
			{
				throw new ArgumentException( "name cannot be empty" );
			}
			if( fileInfo.size < 0 )
			{
				throw new ArgumentOutOfRangeException( "fileInfo", "size must be greater than or equal to 0" );
			}
			if( path == null )
			{
				throw new ArgumentNullException( "path" );
			}

			this.agent = agent;
			this.name = fileInfo.name;
			this.size = new FileSize( fileInfo.size );
			// The date is parsed from the agent's format by AgentDateTime.
			AgentDateTime dateTime = new AgentDateTime( fileInfo.date );
			this.date = dateTime.DateTime;
			this.path = path;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the name of the file.
		/// </summary>
		/// <value>
		/// The name of the file.
		/// </value>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// Gets the size of the file.
		/// </summary>
		/// <value>
		/// The size of the file.
		/// </value>
		public FileSize Size
		{
			get { return this.size; }
		}

		/// <summary>
		/// Gets the display size of the file.
		/// </summary>
		/// <value>
		/// The display size of the file.
		/// </value>
		public string DisplaySize
		{
			get { return this.size.ToLocalizedString(); }
		}

		/// <summary>
		/// Gets the date.
		/// </summary>
		/// <value>
		/// The date.
		/// </value>
		public DateTime Date
		{
			get { return this.date; }
		}

		/// <summary>
		/// Gets the path.
		/// </summary>
		/// <value>
		/// The path.
		/// </value>
		public string Path
		{
			get { return this.path; }
		}

		#endregion Properties

		#region Methods

		public abstract ILogFileLineReader GetLineReader();

		public abstract ILogFilePageReader GetPageReader();

		#endregion Methods

		#region Object: Equals, GetHashCode, ToString

		/// <inheritdoc />
		public override bool Equals( object obj )
		{
			AbstractLogFile other = obj as AbstractLogFile;
			if( other == null )
				return false;

			// Sizes are compared by OriginalSize, so two files whose sizes display the same but
			// differ in bytes are not equal.
			return this.name == other.name &&
				this.size.OriginalSize == other.size.OriginalSize &&
				this.date == other.date &&
				this.path == other.path;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			return this.name.GetHashCode() ^
				this.size.OriginalSize.GetHashCode() ^
				this.date.GetHashCode() ^
				this.path.GetHashCode();
		}

		/// <inheritdoc />
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( "name=" + this.name );
			sb.Append( ", size=" + this.size.ToLocalizedString() );
			sb.Append( ", date=" + this.date );
			sb.Append( ", path=" + this.path );
			return sb.ToString();
		}

		#endregion

	}
}
