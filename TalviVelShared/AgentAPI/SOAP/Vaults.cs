namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;

    [Serializable]
    public partial class VaultSettings
    {
        public string vaultGuid;
        public string vaultComputerId;
        public string serverName;
        public string[] networkAddresses;
        public int[] ports;
        public string account;
        public string username;
        public string password;
        public bool passwordChanged;
        public string computerName;
        public bool encryptionEnabled;
        public int tcpBufferSize;
        public int retryDelay;
        public int retryPeriod;
        public string signature;
    }

    [Serializable]
    public partial class VaultComputer
    {
        public string computerId;
        public string hostName;
        public string ipAddress;
        public string domain;
        public bool bypassSatellite;
        public uint customerLocationId;
    }
}
