/*
 * Wraps a single login token string in a public field.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class LoginTokenDto
    {
        public string tokenString;
        public LoginTokenDto() { }
    }
}
