using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	/// <summary>
	/// Links a user to an agent the user may reach (dbo.UserAgent).
	/// </summary>
	[Table(Name="dbo.UserAgent")]
	public class UserAgent
	{
		private EntityRef<Agent> _Agent;

		[Column(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid UserID { get; set; }

		[Column(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid AgentID { get; set; }

		[Association(Name="Agent_UserAgent", Storage="_Agent", ThisKey="AgentID", OtherKey="agentID", IsForeignKey=true)]
		public Agent Agent
		{
			get { return this._Agent.Entity; }
			set { this._Agent.Entity = value; }
		}
	}

	/// <summary>
	/// One option of a feature an agent reports, keyed by the FeatureType name.
	/// </summary>
	[Table(Name="dbo.FeatureOption")]
	public class FeatureOption
	{
		private EntityRef<Agent> _Agent;

		[Column(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid AgentId { get; set; }

		[Column(IsPrimaryKey=true)]
		public string Key { get; set; }

		[Column(IsPrimaryKey=true)]
		public string Value { get; set; }

		[Association(Name="Agent_FeatureOption", Storage="_Agent", ThisKey="AgentId", OtherKey="agentID", IsForeignKey=true)]
		public Agent Agent
		{
			get { return this._Agent.Entity; }
			set { this._Agent.Entity = value; }
		}
	}

	/// <summary>
	/// The cached encryption method and passphrase hint of a job.
	/// </summary>
	[Table(Name="dbo.JobEncryption")]
	public class JobEncryption
	{
		private EntityRef<Job> _Job;

		[Column(DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int JobSurrogateId { get; set; }

		[Column]
		public string EncryptionMethod { get; set; }

		[Column]
		public string PasswordHint { get; set; }

		[Column]
		public DateTime CreatedOn { get; set; }

		[Column]
		public DateTime LastUpdatedOn { get; set; }

		[Column]
		public DateTime LastCacheUpdate { get; set; }

		[Association(Name="Job_JobEncryption", Storage="_Job", ThisKey="JobSurrogateId", OtherKey="JobSurrogateID", IsForeignKey=true)]
		public Job Job
		{
			get { return this._Job.Entity; }
			set { this._Job.Entity = value; }
		}
	}

	/// <summary>
	/// The most recent backup, and the most recent successful one, of a job.
	/// </summary>
	[Table(Name="dbo.JobLastBackup")]
	public class JobLastBackup
	{
		private EntityRef<Job> _Job;

		[Column(IsPrimaryKey=true)]
		public string JobId { get; set; }

		[Column(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid AgentId { get; set; }

		[Column]
		public DateTime LatestBackupTime { get; set; }

		[Column]
		public long LastBackupSize { get; set; }

		[Column]
		public long OriginalSize { get; set; }

		[Column]
		public int LastWarningNumber { get; set; }

		[Column]
		public int LastErrorNumber { get; set; }

		[Column]
		public string JobResult { get; set; }

		[Column]
		public long LastSuccessfulBackupSize { get; set; }

		[Column]
		public DateTime LastSuccessfulBackupTime { get; set; }

		[Association(Name="Job_JobLastBackup", Storage="_Job", ThisKey="JobId,AgentId", OtherKey="JobId,AgentId", IsForeignKey=true)]
		public Job Job
		{
			get { return this._Job.Entity; }
			set { this._Job.Entity = value; }
		}
	}

	/// <summary>
	/// When the logs of a job were last read, and whether the job was failing then.
	/// </summary>
	[Table(Name="dbo.JobLogsUpdated")]
	public class JobLogsUpdated
	{
		[Column(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid AgentID { get; set; }

		[Column(IsPrimaryKey=true)]
		public string JobID { get; set; }

		[Column(IsPrimaryKey=true)]
		public string Type { get; set; }

		[Column]
		public DateTime LogLastUpdated { get; set; }

		[Column]
		public bool IsFailingJob { get; set; }

		[Column]
		public DateTime BaseDate { get; set; }
	}

	/// <summary>
	/// One logged change of a job status; Activity is a one-character code.
	/// </summary>
	[Table(Name="dbo.JobStatusLog")]
	public class JobStatusLog
	{
		[Column(DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int JobStatusLogId { get; set; }

		[Column]
		public string JobId { get; set; }

		[Column]
		public Guid AgentId { get; set; }

		[Column]
		public string Type { get; set; }

		[Column]
		public char Activity { get; set; }

		[Column]
		public DateTime CreatedOn { get; set; }

		[Column]
		public string Result { get; set; }

		[Column]
		public DateTime DateTime { get; set; }

		[Column]
		public long OriginalSize { get; set; }

		[Column]
		public int Errors { get; set; }

		[Column]
		public int Warnings { get; set; }

		[Column]
		public string LogFile { get; set; }

		[Column]
		public bool IsDeferred { get; set; }
	}
}
