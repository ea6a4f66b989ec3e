namespace TalviVel.Shared.Constants
{
    public enum NodeStatus
    {
        Down,
        Up
    }
}
