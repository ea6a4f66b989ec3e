namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    /// <summary>
    /// Outcome of saving a user. The numbers are written into the SQL batch of SaveUserCommand and
    /// read back from it.
    /// </summary>
    public enum SaveUserResult
    {
        Success = 0,
        UserNameExists = 1,
        ExternalUserIDExists = 2,
        UserWasNotFound = 3
    }
}
