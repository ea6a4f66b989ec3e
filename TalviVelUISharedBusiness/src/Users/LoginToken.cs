/*
 * Wraps a login token string taken either from a LoginTokenDto or given directly, rejecting a null
 * source in both constructors. It exposes the string read-only and turns it back into a fresh
 * transfer object.
 */
using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Users
{
  public class LoginToken : ILoginTokenInternal
  {
    private String tokenString;

    public LoginToken(LoginTokenDto loginTokenDto)
    {
      if(loginTokenDto == null)
      {
        throw new System.ArgumentNullException("loginTokenDto");
      }
      // Only the DTO itself is checked; a null tokenString inside it is stored as is.
      tokenString = loginTokenDto.tokenString;
    }

    public LoginToken(String loginToken)
    {
      if(loginToken == null)
      {
        throw new ArgumentNullException("loginToken");
      }
      tokenString = loginToken;
    }

    #region ILoginToken Members

    public String LoginTokenString
    {
      get
      {
        return tokenString;
      }
    }

    #endregion

    #region ILoginTokenInternal Members

    public LoginTokenDto ToDataTransferObject()
    {
      return new LoginTokenDto() { tokenString = tokenString };
    }

    #endregion
  }
}
