/*
 * Stores one data source of a job, with selections, parameters, the container and app-aware
 * settings kept as XML strings. ToJobSourceSoapObject builds the agent API's JobSource from it. It
 * parses the data source name into DataSourceType and deserialises each non-empty XML string into
 * its SOAP type. It wraps the credentials in a one-element array. For app-aware settings, it
 * chooses the vCenter or Hyper-V type by a marker in the XML and converts the stored user names
 * with EncryptionHelper.UnprotectDataUsingMachineKey. Non-empty app-aware XML that matches neither
 * marker throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Utility.Xml;
using JobSource = TalviVel.Shared.AgentAPI.SOAP.JobSource;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobSourceDto
    {
        public string JobId { get; set; }
        public Guid AgentId { get; set; }
        public int JobSurrogateId { get; set; }
        public int JobSourceId { get; set; }
        public CredentialDto Credentials { get; set; }
        public string DataSource { get; set; }
        public bool ReplaceLockedFiles { get; set; }
        public string IncludeSelectionItems { get; set; }
        public string ExcludeSelectionItems { get; set; }
        public string Parameters { get; set; }
        public string TopLevelContainer { get; set; }
        public bool UseOriginalDirectories { get; set; }
        public bool CreateSubDirectories { get; set; }
        public DateTime LastUpdatedOn { get; set; }
        public string AppAwareSettings { get; set; }

        public JobSourceDto()
        {
        }

        public JobSource ToJobSourceSoapObject()
        {
            var jobSource = new JobSource
            {
                DataSource = EnumParser.Parse(DataSource, DataSourceType.Unknown)
            };
            // The string field is filled from the parsed enum rather than the raw input, so both
            // fields carry the same name. If the result is Unknown, dataSource is "Unknown".
            jobSource.dataSource = jobSource.DataSource.ToString();
            jobSource.ReplaceLockedFiles = ReplaceLockedFiles;

            // Null or empty XML skips this block, and include stays unset. If the helper returns
            // null, include is set to null rather than an empty array. Exclude and parameters
            // follow the same rule.
            if (!string.IsNullOrEmpty(IncludeSelectionItems))
            {
                List<ObjectSelector> includeSelectionItems = XmlHelper.DeserializeArrayOf<ObjectSelector>("includeSelectionItemsTemp", IncludeSelectionItems);
                jobSource.include = includeSelectionItems == null ? null : includeSelectionItems.ToArray();
            }

            if (!string.IsNullOrEmpty(ExcludeSelectionItems))
            {
                List<ObjectSelector> excludeSelectionItems = XmlHelper.DeserializeArrayOf<ObjectSelector>("excludeSelectionItemsTemp", ExcludeSelectionItems);
                jobSource.exclude = excludeSelectionItems == null ? null : excludeSelectionItems.ToArray();
            }

            if (!string.IsNullOrEmpty(Parameters))
            {
                List<Pair> parameters = XmlHelper.DeserializeArrayOf<Pair>("parametersTemp", Parameters);
                jobSource.parameters = parameters == null ? null : parameters.ToArray();
            }

            if (!string.IsNullOrEmpty(TopLevelContainer))
            {
                jobSource.topLevelContainer = XmlHelper.Deserialize<ObjectSpec>("topLevelContainerTemp", TopLevelContainer);
            }

            jobSource.UseOriginalDirectories = UseOriginalDirectories;
            jobSource.CreateSubDirectories = CreateSubDirectories;

            // Credentials are sent as an array holding exactly one converted entry. If Credentials
            // is null, the credentials field is left unset.
            if (Credentials != null)
            {
                jobSource.credentials = new[] {Credentials.ToCredentialSoapObject()};
            }

            if (!string.IsNullOrEmpty(AppAwareSettings))
            {
                // string.Contains is an ordinal, case-sensitive substring test. vCenter is checked
                // first, so XML containing both markers is treated as vCenter settings.
                if (AppAwareSettings.Contains("vCenterVMsAppAwareSettings"))
                {
                    vCenterVMsAppAwareSettings vCenterVMsAppAwareSettings = XmlHelper.Deserialize<vCenterVMsAppAwareSettings>("appAwareSettingsTemp", AppAwareSettings);
                    // The generic user name and each per-VM user name are converted with the same
                    // purpose list, { "AppAwareSettings" }.
                    vCenterVMsAppAwareSettings.genericusername = EncryptionHelper.UnprotectDataUsingMachineKey(vCenterVMsAppAwareSettings.genericusername, new[] { "AppAwareSettings" });

                    // A null vmsettings list is skipped. Otherwise each per-VM entry is changed in
                    // place before the whole object is attached to jobSource.
                    if (vCenterVMsAppAwareSettings.vmsettings != null)
                    {
                        foreach (vCenterPerVMAppAwareSettings vCenterPerVMAppAwareSettings in vCenterVMsAppAwareSettings.vmsettings)
                        {
                            vCenterPerVMAppAwareSettings.username = EncryptionHelper.UnprotectDataUsingMachineKey(vCenterPerVMAppAwareSettings.username, new[] { "AppAwareSettings" });
                        }
                    }
                    jobSource.VCenterVMsAppAwareSettings = vCenterVMsAppAwareSettings;
                }
                else if (AppAwareSettings.Contains("HyperVAppAwareSettings"))
                {
                    // Same steps as the vCenter branch, applied to the Hyper-V settings types.
                    HyperVAppAwareSettings hyperVVMsAppAwareSettings = XmlHelper.Deserialize<HyperVAppAwareSettings>("appAwareSettingsTemp", AppAwareSettings);
                    hyperVVMsAppAwareSettings.genericusername = EncryptionHelper.UnprotectDataUsingMachineKey(hyperVVMsAppAwareSettings.genericusername, new[] { "AppAwareSettings" });

                    if (hyperVVMsAppAwareSettings.vmsettings != null)
                    {
                        foreach (HyperVPerVMAppAwareSettings hyperVPerVMAppAwareSettings in hyperVVMsAppAwareSettings.vmsettings)
                        {
                            hyperVPerVMAppAwareSettings.username = EncryptionHelper.UnprotectDataUsingMachineKey(hyperVPerVMAppAwareSettings.username, new[] { "AppAwareSettings" });
                        }
                    }
                    jobSource.HyperVAppAwareSettings = hyperVVMsAppAwareSettings;
                }
                else
                {
                    // Reached only when AppAwareSettings is non-empty and contains neither marker
                    // string.
                    throw new ArgumentException(@"AppAwareSettings contains unknown XML", "AppAwareSettings");
                }
            }

            return jobSource;
        }
    }
}
