namespace TalviVel.Shared.Constants
{
    public enum SystemArchitectures
    {

    }
}
