/*
 * Carries no message, data or inner exception of its own. Its only constructor takes no arguments,
 * so Message is the default text of the base Exception, and a handler can recognise it only by its
 * type.
 */
using System;

namespace TalviVel.Utility
{
    /// <summary>
    /// NLog work is currently embedded in agent code in different layer
    /// of the agent. as of 2013/04/04, neither the log structure nor
    /// test coverage has enough information for team to address this issue.. 
    /// Since the agent is actually very complicated in logic, it is 
    /// necessary to keep this exception and replace web portal code
    /// and shared code that not going to be ported to Xcode.
    /// it is not a good idea to send clear text password to agent as a string.
    ///       parameter collection is the secret and more secure way doing the job.
    ///       parameter collection is totally out of the scope of WelsaNex. 
    ///       specifcally it should be handled in PasswordEngine of agent.
    /// </summary>
    public class PasswordException : System.Exception
    {
        public PasswordException()
        {
        }
    }
}
