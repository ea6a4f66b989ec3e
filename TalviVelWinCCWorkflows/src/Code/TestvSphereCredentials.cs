using System;
using System.Windows.Forms;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Has the agent check a vSphere account against its vCenter or ESX server.
    /// </summary>
    public class TestvSphereCredentials
    {
        /// <summary>
        /// True when the agent accepts the account. With showMessage the outcome, good or bad, is
        /// told in a message box over the owner window; without it a failure is only logged.
        /// </summary>
        public bool Validate(IntPtr owner, IAgentFactory agentFactory, Uri agentUri, string domain, string user, string password, bool showMessage)
        {
            NativeWindow ownerWindow = new NativeWindow();
            ownerWindow.AssignHandle(owner);
            try
            {
                agentFactory.GetDirectAgent(agentUri).VerifyCredentials(DataSourceType.VMwareVM, new DomainUserCredentials(user, password, domain));
                if (showMessage)
                {
                    MessageBox.Show(ownerWindow, Messages.CredentialsTestOk, Messages.CredentialsTestTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return true;
            }
            catch (Exception exception)
            {
                LogManager.Logger.Error(exception);
                if (showMessage)
                {
                    MessageBox.Show(ownerWindow, exception.Message, Messages.CredentialsTestTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            finally
            {
                ownerWindow.ReleaseHandle();
            }
        }
    }
}
