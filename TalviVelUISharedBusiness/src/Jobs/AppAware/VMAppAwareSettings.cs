/*
 * Maps log truncation modes to and from the vSphere and Hyper-V VSS sync types, and builds the
 * job-wide app-aware SOAP settings for either platform. VMAppAwareSettings holds the generic
 * credentials, the truncation mode and a per-VM list. Each ToSoap method sends the mode as the
 * name of the mapped SOAP enum and converts every per-VM entry through the matching
 * IndividualVMAppAwareSettings method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.AppAware
{
    public static class LogTruncationModeExtensions
    {
        /// <summary>
        /// Each known mode maps to its like-named VSS sync type; any other value, including
        /// LogTruncationMode.Undefined, falls to the default and yields Undefined.
        /// </summary>
        public static vCenterVSSSyncType ToVSphereSoapEnum(this LogTruncationMode mode)
        {
            switch (mode)
            {
                case LogTruncationMode.LogTruncation:
                    return vCenterVSSSyncType.LogTruncate;
                case LogTruncationMode.CopyOnlyBackUp:
                    return vCenterVSSSyncType.CopyOnly;
                case LogTruncationMode.CrashConsistent:
                    return vCenterVSSSyncType.ConCrash;
                default:
                    return vCenterVSSSyncType.Undefined;
            }
        }

        public static HyperVVSSSyncType ToHyperVSoapEnum(this LogTruncationMode mode)
        {
            switch (mode)
            {
                case LogTruncationMode.LogTruncation:
                    return HyperVVSSSyncType.LogTruncate;
                case LogTruncationMode.CopyOnlyBackUp:
                    return HyperVVSSSyncType.CopyOnly;
                case LogTruncationMode.CrashConsistent:
                    return HyperVVSSSyncType.ConCrash;
                default:
                    return HyperVVSSSyncType.Undefined;
            }
        }

        /// <summary>
        /// The string is first parsed into the vSphere enum and then mapped back; any parsed value
        /// other than the three known ones gives LogTruncationMode.Undefined. For example, a string
        /// that Parse turns into CopyOnly gives CopyOnlyBackUp.
        /// </summary>
        public static LogTruncationMode FromVSphereString(this string mode)
        {
            switch (Parse.vCenterVSSSyncType(mode))
            {
                case vCenterVSSSyncType.ConCrash:
                    return LogTruncationMode.CrashConsistent;
                case vCenterVSSSyncType.CopyOnly:
                    return LogTruncationMode.CopyOnlyBackUp;
                case vCenterVSSSyncType.LogTruncate:
                    return LogTruncationMode.LogTruncation;
                default:
                    return LogTruncationMode.Undefined;
            }
        }

        /// <summary>
        /// Hyper-V counterpart of FromVSphereString, with the same three mappings and Undefined for
        /// everything else.
        /// </summary>
        public static LogTruncationMode FromHyperVString(this string mode)
        {
            switch (Parse.HyperVVSSSyncType(mode))
            {
                case HyperVVSSSyncType.ConCrash:
                    return LogTruncationMode.CrashConsistent;
                case HyperVVSSSyncType.CopyOnly:
                    return LogTruncationMode.CopyOnlyBackUp;
                case HyperVVSSSyncType.LogTruncate:
                    return LogTruncationMode.LogTruncation;
                default:
                    return LogTruncationMode.Undefined;
            }
        }
    }

    [Serializable]
    public class VMAppAwareSettings : IAppAwareSettings
    {
        /// <summary>
        /// The per-VM list is created here and its setter is private, so callers add to this list
        /// rather than replace it.
        /// </summary>
        public VMAppAwareSettings()
        {
            IndividualVMsAppAwareSettings = new List<IndividualVMAppAwareSettings>();
        }

        public string UserName { get; set; }
        public string Password { get; set; }
        public LogTruncationMode LogTruncationMode { get; set; }
        public  List<IndividualVMAppAwareSettings> IndividualVMsAppAwareSettings { get; private set; }

        /// <summary>
        /// The mode travels as text: CopyOnlyBackUp becomes vCenterVSSSyncType.CopyOnly and then
        /// the string "CopyOnly". An empty per-VM list yields an empty vmsettings array.
        /// </summary>
        public vCenterVMsAppAwareSettings ToSoapVCenterObject()
        {
            return new vCenterVMsAppAwareSettings
                       {
                           genericusername = UserName,
                           genericpassword = Password,
                           vsssyncoption = LogTruncationMode.ToVSphereSoapEnum().ToString(),
                           vmsettings = IndividualVMsAppAwareSettings.Select(s => s.ToSoapVCenterObject()).ToArray()
                       };
        }

        public HyperVAppAwareSettings ToSoapHyperVObject()
        {
           return new HyperVAppAwareSettings
                       {
                           vsssyncoption = LogTruncationMode.ToHyperVSoapEnum().ToString(),
                           genericpassword = Password,
                           genericusername = UserName, 
                           vmsettings = IndividualVMsAppAwareSettings.Select(i => i.ToSoapHyperVObject()).ToArray()
                       };
            
        }
    }
}
