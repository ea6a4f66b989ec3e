namespace TalviVel.Shared.Constants
{
    public enum DirectConsoleMode
    {
        Wcf,
        Soap,
        SSL_LOCAL
    }
}
