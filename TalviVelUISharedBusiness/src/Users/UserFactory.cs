/*
 * Picks the user class for a loaded UserDto: a non-empty externalUserId yields an ExternalUser,
 * anything else a plain User, both given the same repositories.
 */
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Users
{
  class UserFactory
  {
    internal static IUser Create(UserDto userDto, IUserRepository userRepository, IAgentRepository agentRepository = null)
    {
      User user = null;
      if (!string.IsNullOrEmpty(userDto.externalUserId))
      {
        user = new ExternalUser(userDto, userRepository, agentRepository);
      }
      else
      {
        user = new User(userDto, userRepository, agentRepository);
      }
      return user;
    }
  }
}
