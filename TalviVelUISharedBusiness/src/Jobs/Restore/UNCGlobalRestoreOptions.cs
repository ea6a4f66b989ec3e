/*
 * Builds the global SOAP RestoreOptions for a UNC restore.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Log;
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore {
    using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

    public class UNCGlobalRestoreOptions {
        public string Destination { get; set; }

        /// <summary>
        /// Sets the destination and renames incoming files on collision. It adds one data source
        /// with two parameters: retry-ignore off and checkpoint restart on.
        /// </summary>
        internal RestoreOptions ToSoapObject() {
            var toReturn = new RestoreOptions();
            toReturn.destination = Destination;
            toReturn.ExistingFileAction = RestoreCollisionAction.RENAME_INCOMING.ToString();
            toReturn.dataSources = new JobSource[1];
            toReturn.dataSources[0] = new JobSource();
            // bool.ToString gives "False" and "True", so the values are lower-cased to "false" and
            // "true".
            toReturn.dataSources[0].parameters = new Pair[] 
            {  
                new Pair(FieldNames.RETRY_IGNORE.ToString(), false.ToString().ToLowerInvariant()),
                new Pair(FieldNames.CHECKPOINT_RESTART.ToString(), true.ToString().ToLowerInvariant())
            };

            return toReturn;
        }
    }
}
