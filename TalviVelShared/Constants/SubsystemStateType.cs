namespace TalviVel.Shared.Constants
{
    public enum SubsystemStateType
    {
        Active
    }
}
