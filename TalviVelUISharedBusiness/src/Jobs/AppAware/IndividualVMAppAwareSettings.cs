/*
 * Carries one VM's id and credentials and turns them into either the vCenter or the Hyper-V per-VM
 * SOAP settings object. Both conversions copy the same three values into a new object, so one
 * instance can feed either platform.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.AppAware
{
    [Serializable]
    public class IndividualVMAppAwareSettings
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public vCenterPerVMAppAwareSettings ToSoapVCenterObject()
        {
            return new vCenterPerVMAppAwareSettings
                       {
                           id = Id,
                           username = UserName,
                           password = Password
                       };
        }

        public HyperVPerVMAppAwareSettings ToSoapHyperVObject()
        {
            return new HyperVPerVMAppAwareSettings
            {
                id = Id,
                username = UserName,
                password = Password
            };
        }
    }
}
