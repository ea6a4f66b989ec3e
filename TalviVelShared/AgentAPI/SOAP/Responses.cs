namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;

    [Serializable]
    public partial class LoadAgentConfigurationResponse
    {
        public Result Result;
        public AgentConfiguration AgentConfiguration;
    }

    [Serializable]
    public partial class SaveAgentConfigurationResponse
    {
        public Result Result;
        public string Signature;
    }

    [Serializable]
    public partial class LoadJobConfigurationResponse
    {
        public Result Result;
        public JobConfig JobConfig;
    }

    [Serializable]
    public partial class SaveExistingJobConfigurationResponse
    {
        public Result Result;
        public string Signature;
    }

    [Serializable]
    public partial class SaveNewJobConfigurationResponse
    {
        public Result Result;
        public string JobId;
        public string Signature;
    }

    [Serializable]
    public partial class SaveBackupPlanResponse
    {
        public Result Result;
        public Pair[] VaultIds;
    }

    [Serializable]
    public partial class StartJobResponse
    {
        public Result Result;
        public int ProcessId;
    }
}
