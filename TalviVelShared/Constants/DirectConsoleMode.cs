namespace TalviVel.Shared.Constants
{
    public enum DirectConsoleMode
    {
        Wcf
    }
}
