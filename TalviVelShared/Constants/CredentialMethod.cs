namespace TalviVel.Shared.Constants
{
    public enum CredentialMethod
    {
        INVALID,
        PASSWORD,
        STATIC,
        SharedSecret,
        User
    }
}
