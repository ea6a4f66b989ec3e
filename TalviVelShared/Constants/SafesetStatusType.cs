namespace TalviVel.Shared.Constants
{
    public enum SafesetStatusType
    {
        Online
    }
}
