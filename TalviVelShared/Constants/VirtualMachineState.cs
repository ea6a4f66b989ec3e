namespace TalviVel.Shared.Constants
{
    public enum VirtualMachineState
    {
        Unknown,
        Offline,
        Online
    }
}
