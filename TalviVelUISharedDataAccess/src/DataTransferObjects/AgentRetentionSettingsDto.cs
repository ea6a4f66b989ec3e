namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;

    using TalviVel.Shared.AgentAPI.SOAP;

    /// <summary>
    /// One retention setting of a master or surrogate agent, as stored and as sent to the agent.
    /// </summary>
    public class AgentRetentionSettingsDto
    {
        /// <summary>
        /// Values expected in retentionType; any other string is not recognised by these constants.
        /// </summary>
        public const string DefaultRetentionType = "DEFAULT";
        public const string IntraDailyRetentionType = "INTRADAILY";

        /// <summary>
        /// The unique identifier of the record in the database.
        /// </summary>
        public int agentRetentionSettingsId;

        /// <summary>
        /// The master or surrogate agent to which this retention setting belongs.
        /// </summary>
        public int agentSurrogateId;

        /// <summary>
        /// The friendly name of the retention setting.
        /// </summary>
        public string name;

        /// <summary>
        /// The number of backup session copies to retain online.
        /// </summary>
        public int onlineCopies;

        /// <summary>
        /// The number of days to retain backup sessions online.
        /// </summary>
        public int onlineDays;

        /// <summary>
        /// The number of days to retain archived data.
        /// </summary>
        public int archiveDays;

        /// <summary>
        /// The date created.
        /// </summary>
        public DateTime createdOn;

        /// <summary>
        /// The date last updated.
        /// </summary>
        public DateTime lastUpdatedOn;

        /// <summary>
        /// Passed through to the protocol message as PolicyId.
        /// </summary>
        public Guid policyId;

        /// <summary>
        /// The user-specified surrogate-unique identifier for the retention setting on the
        /// agent.
        /// </summary>
        public string agentRetentionId;

        /// <summary>
        /// To store the 0,10,20 based retentionSetting Id as per AgentAPI doc.
        /// </summary>
        public int defaultRetentionId;

        /// <summary>
        /// To store DEFAULT and INTRADAILY based retention type settings
        /// </summary>
        public string retentionType;

        public AgentRetentionSettingsDto()
        {
        }

        /// <summary>
        /// Builds a soap object out of a <see cref="AgentRetentionSettingsDto" />.
        /// </summary>
        /// <returns>An instance of <see cref="RetentionSettings" /> used as a return value
        /// for Agent API.</returns>
        public RetentionSettings ToSoapObject()
        {
            return new RetentionSettings
                       {
                           archiveDays = this.archiveDays,
                           id = this.agentRetentionId,
                           name = this.name,
                           onlineCopies = this.onlineCopies,
                           onlineDays = this.onlineDays,
                           PolicyId = this.policyId
                       };
        }
    }
}
