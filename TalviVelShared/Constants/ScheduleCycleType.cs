namespace TalviVel.Shared.Constants
{
    public enum ScheduleCycleType
    {
        Custom,
        Daily,
        Monthly
    }
}
