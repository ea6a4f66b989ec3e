namespace TalviVel.Shared.Constants
{
    public enum StatusParameterType
    {
        ID
    }
}
