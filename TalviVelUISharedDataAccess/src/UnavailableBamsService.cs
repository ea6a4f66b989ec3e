using TalviVel.Shared.AgentAPI.SOAP;

using System;


namespace TalviVel.UI.Shared.DataAccess
{
   /// <summary>
   /// Represents an Agent Service that is not available and should not be used.
   /// </summary>
   [Serializable]
   public class UnavailableBamsService : IBamsService
   {
      /// <summary>
      /// Construction is internal, so only this assembly can create instances.
      /// </summary>
      internal UnavailableBamsService()
      {
      }

      /// <summary>
      /// Never returns, always throws a <see cref="NotSupportedException"/>.
      /// </summary>
      /// <exception cref="NotSupportedException">Always thrown.</exception>
      public Ibuagent_management Reference
      {
         get
         {
            // Any access to Reference throws, so callers must not use this service for agent
            // calls.
            throw new NotSupportedException("This agent is unavailable.");
         }
      }

      /// <summary>
      /// An unavailable agent has no address; always throws a <see cref="NotSupportedException"/>.
      /// </summary>
      public void SetUrl(string url)
      {
         throw new NotSupportedException("This agent is unavailable.");
      }
   }
}
