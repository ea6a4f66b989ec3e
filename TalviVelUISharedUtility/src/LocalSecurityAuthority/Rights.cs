namespace TalviVel.UI.Shared.Utility.LocalSecurityAuthority
{
    /// <summary>
    /// Account logon rights, spelled as LSA names them.
    /// </summary>
    public enum Rights
    {
        SeBatchLogonRight,
        SeDenyBatchLogonRight,
        SeDenyInteractiveLogonRight,
        SeDenyNetworkLogonRight,
        SeDenyRemoteInteractiveLogonRight,
        SeDenyServiceLogonRight,
        SeInteractiveLogonRight,
        SeNetworkLogonRight,
        SeRemoteInteractiveLogonRight,
        SeServiceLogonRight
    }
}
