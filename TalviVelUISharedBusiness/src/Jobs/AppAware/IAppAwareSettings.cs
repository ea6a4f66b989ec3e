/*
 * Holds application-aware settings for virtual machines: a list of per-VM entries, a log
 * truncation mode and user name and password. It converts to either the vCenter or the Hyper-V
 * SOAP shape.
 */
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.AppAware
{
    public interface IAppAwareSettings
    {
        vCenterVMsAppAwareSettings ToSoapVCenterObject();
        HyperVAppAwareSettings ToSoapHyperVObject();
        List<IndividualVMAppAwareSettings> IndividualVMsAppAwareSettings { get; }
        LogTruncationMode LogTruncationMode { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
    }
}
