/*
 * Holds one job status log entry as a serializable business object, filled either through its
 * setters or by copying a JobStatusLogDto.
 */
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Utility;
using System;

namespace TalviVel.UI.Shared.Business.Jobs
{
	[Serializable]
	public class JobStatusLogInfo : BusinessObject
	{
		// Properties - P
		public int JobStatusLogId{get; set;}
	
		public char Activity{get;set;}
		
		public DateTime CreatedOn { get; set; }
		
		public string JobId { get; set; }
	
		public Guid AgentId { get; set; }
		
		public JobStatusType Type { get; set; }
		
		public JobStatus.JobStatusResult Result {get;set;}
		
		public DateTime DateTime {get;set;}
		
		public long OriginalSize {get;set;}
		
		public int Errors {get;set;}
		
		public int Warnings {get;set;}
		
		public string LogFile {get;set;}
		
		public bool IsDeferred {get;set;}

		public JobStatusLogInfo()
		{
		}

		/// <summary>
		/// Copies the DTO field by field. Only Type and Result are converted: EnumParser turns each
		/// into its enum, with UNDEFINED given as the default value.
		/// </summary>
		public JobStatusLogInfo(JobStatusLogDto log)
		{
			this.JobStatusLogId = log.JobStatusLogId;
			this.Activity = log.Activity;
			this.CreatedOn = log.CreatedOn;
			this.JobId = log.JobId;
			this.AgentId = log.AgentId;
			this.Type = EnumParser.Parse<JobStatusType>(log.Type, JobStatusType.UNDEFINED);
			this.Result = EnumParser.Parse<JobStatus.JobStatusResult>(log.Result, JobStatus.JobStatusResult.UNDEFINED);
			this.DateTime = log.DateTime;
			this.OriginalSize = log.OriginalSize;
			this.Errors = log.Errors;
			this.Warnings = log.Warnings;
			this.LogFile = log.LogFile;
			this.IsDeferred = log.IsDeferred;
		}
	}
}
