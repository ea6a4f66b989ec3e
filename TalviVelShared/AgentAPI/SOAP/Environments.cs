namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;
    using TalviVel.Shared.Constants;

    [Serializable]
    public partial class Environment
    {
        public string id;
        public string agentId;
        public string name;
        public string fqdn;
        public bool isCluster;
        public string osType;
        public string osVersion;
        public short osMajorVersion;
        public short osMinorVersion;
    }

    [Serializable]
    public partial class EnvironmentRegistration
    {
        public string id;
        public string name;
        public Credentials credentials;
    }

    [Serializable]
    public partial class Node
    {
        public string nodeId;
        public string dnsHostName;
        public string osName;
        public string[] ipV4Addresses;
        public NodeStatus Status;
    }

    [Serializable]
    public partial class NodeCredentials
    {
        public Node node;
        public Credentials credentials;
    }

    [Serializable]
    public partial class Volume
    {
        public string volumeId;
        public string ownerId;
        public string[] userFriendlyNames;
        public ulong capacityInBytes;
        public ulong availableSpaceInBytes;
        public bool isLocal;
        public VolumeType Type;
    }

    [Serializable]
    public partial class VirtualMachine
    {
        public string virtualMachineId;
        public string name;
        public string parentEnvironmentId;
        public VirtualMachineGuestInfo guestInfo;
        public JobStatus backupStatus;
        public VirtualMachineJobInfo[] jobsInfos;
    }

    [Serializable]
    public partial class RestorableVirtualMachine
    {
        public string virtualMachineId;
        public string name;
        public JobStatus backupStatus;
        public VirtualMachineJobInfo[] jobsInfos;
    }

    [Serializable]
    public partial class VirtualMachineGuestInfo
    {
        public string osName;
        public string osVersion;
        public string primaryAddress;
        public string dnsFullyQualifiedName;
        public VirtualMachineState Availability;
    }

    [Serializable]
    public partial class VirtualMachineJobInfo
    {
        public string jobId;
        public string jobName;
        public string computerId;
    }

    [Serializable]
    public partial class VirtualMachineSafesetInfo
    {
    }

    [Serializable]
    public partial class VirtualServerInfo
    {
        public string systemName;
        public string fqdn;
        public string ipAddress;
        public string location;
        public string[] locationChoices;
        public string status;
    }

    [Serializable]
    public partial class NewVirtualServer
    {
        public string agentId;
        public string systemName;
        public string fqdn;
        public string ipAddress;
        public string location;
    }
}
