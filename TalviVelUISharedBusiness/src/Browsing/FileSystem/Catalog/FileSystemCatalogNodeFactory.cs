/*
 * Turns catalog entries returned by the agent into catalog device, folder and file nodes, and
 * builds the CatalogMore node for a paged browse. Create parses the entry's type string and
 * derives the node's id, names and paths. It uses the entry's location parts when present, and
 * otherwise the request's start location plus the entry name. The factory's agent and parent go to
 * every node it makes, and its job reference goes to devices and folders. Its job type only
 * chooses which location-part name builds file paths.
 */
using System;
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.DataAccess;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class FileSystemCatalogNodeFactory : ICatalogNodeFactory
    {
        private IAgentInternal agent;
        private IContainerNode parent;
        private JobReference jobReference;
        private JobType jobType;

        /// <summary>
        /// parent may be null, as the browse tree passes it; the job type starts as LocalFile.
        /// </summary>
        public FileSystemCatalogNodeFactory(IAgentInternal agent, IContainerNode parent, JobReference jobReference)
        {
            if (agent == null)
                throw new ArgumentNullException("agent");

            if (jobReference == null)
                throw new ArgumentNullException("jobReference");

            this.agent = agent;
            this.parent = parent;
            this.jobReference = jobReference;
            this.jobType = JobType.LocalFile;
        }

        /// <summary>
        /// Chaining to the public constructor runs its checks first, and then the given job type
        /// replaces LocalFile.
        /// </summary>
        internal FileSystemCatalogNodeFactory(IAgentInternal agent, IContainerNode parent, JobReference jobReference, JobType jobType) : 
            this (agent, parent, jobReference)
        {
            this.jobType = jobType;
        }

        public ICatalogNode Create(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
        {
            if (browseRequest == null)
                throw new ArgumentNullException("browseRequest");

            if (String.IsNullOrEmpty(separator))
                throw new ArgumentException("Cannot be null or empty.", "separator");

            if (entry == null)
                throw new ArgumentNullException("entry");

            // the type specified by the entry have to be converted from string to ObjectType
            ICatalogNode node;
            TalviVel.Shared.Constants.ObjectType objType;
            try
            {
                // A type string that does not parse is rethrown as NotSupportedException naming
                // the type. Unknown entries therefore surface as the same exception type as
                // unsupported parsed types.
                objType = Utility.EnumParser.Parse<TalviVel.Shared.Constants.ObjectType>(entry.type);
            }
            catch (Exception exception)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, exception);
            }

            // create the appropriate type of node
            switch (objType)
            {
                case TalviVel.Shared.Constants.ObjectType.Device:
                    node = CreateCatalogDevice(browseRequest, separator, entry);
                    break;

                case TalviVel.Shared.Constants.ObjectType.Folder:
                    node = CreateCatalogFolder(browseRequest, separator, entry);
                    break;

                case TalviVel.Shared.Constants.ObjectType.File:
                    node = CreateCatalogFile(browseRequest, separator, entry);
                    break;

                default:
                    throw new NotSupportedException("Object type not supported: " + objType.ToString());
            }

            // return the node created        
            return node;
        }

        /// <summary>
        /// Builds the node for the next page. The request's page number is advanced on the object
        /// itself, so the returned node carries a request already pointing at the following page.
        /// CatalogFolder.GetMoreNodes later browses from there.
        /// </summary>
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            if (browseRequest == null)
                throw new ArgumentNullException("browseRequest");
            if (position == null)
                throw new ArgumentNullException("position");

            // create node id from the startlocation and the separator
            string id = CreateMoreNodeId(browseRequest.StartLocation, position.separator);

            // increment the browse request page number for future use
            browseRequest.IncrementPageNumber();

            // get the safesetid from the browse request
            List<uint> safesetIds = new List<uint>(((ICatalogBrowseRequest)browseRequest).SafesetIds);
            // Only the first safeset id is used. The request must be an ICatalogBrowseRequest with
            // at least one safeset, or the cast or the index throws.
            uint safesetId = safesetIds[0];

            // create the catalog more node
            return new CatalogMore(id, safesetId, this.agent, this.parent, browseRequest);
        }

        /// <summary>
        /// Example with separator "/": start "docs" becomes "docs/" and then "docs//", and an empty
        /// start gives "/". The doubled separator keeps this id apart from the folder id "docs/" at
        /// the same path.
        /// </summary>
        private string CreateMoreNodeId(string startLocation, string separator)
        {
            string id = startLocation;

            // if the startLocation is something other than the initial location and doesn't end with the separator then append the separator
            if (id != string.Empty && !id.EndsWith(separator))
                id += separator;

            // append the separator since a more node exists at the same path as a folder
            id += separator;

            return id;
        }        

        /// <summary>
        /// Example with separator "/": start "docs" and name "a" give "docs/a", start "docs/" gives
        /// the same, and an empty start gives just "a".
        /// </summary>
        private string CreateNodeId(string startLocation, string separator, string name)
        {
            string id = startLocation;

            // if the startLocation is something other than the initial location and doesn't end with the separator then append the separator
            if (id != string.Empty && !id.EndsWith(separator))
                id += separator;

            // append the name
            id += name;

            return id;
        }

        /// <summary>
        /// With location parts, the id is the spec name and the display name comes from the last
        /// location part; otherwise the id is built from the start location. The paths are taken
        /// before the trailing separator is added. So for name "dev" at the empty start, the id is
        /// "dev/" while both paths stay "dev".
        /// </summary>
        private CatalogDevice CreateCatalogDevice(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
        {
            string id;
            string internalName;
            string displayName;
            string internalPath;
            string displayPath;
            
            if (entry.locationParts != null)
            {
                id = entry.spec.name;
                internalName = entry.spec.name;
                // A non-null locationParts must hold at least one element, or this index throws.
                displayName = entry.locationParts[entry.locationParts.Length - 1].name;
                internalPath = id;
                displayPath = id;
            }
            else 
            {
                id = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
                internalName = entry.spec.name;
                displayName = entry.spec.name;
                internalPath = id;
                displayPath = id;
            }
       
            // folders are within collections
            // thus all folders end with the separator 
            if (!id.EndsWith(separator))
                id += separator;

            return new CatalogDevice(id, internalName, displayName, internalPath, displayPath, entry.safesetId, this.GetNullableDateTime(entry.date), entry.size, jobReference, agent, parent);
        }

        /// <summary>
        /// Naming follows the device rules, but both paths are set from the id after the trailing
        /// separator is added. So folder "a" under "docs" with "/" gets id and paths "docs/a/".
        /// </summary>
        private CatalogFolder CreateCatalogFolder(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
        {
            string id;
            string internalName;
            string displayName;

            if (entry.locationParts != null)
            {
                id = entry.spec.name;
                internalName = entry.spec.name;
                displayName = entry.locationParts[entry.locationParts.Length - 1].name;
            }
            else
            {
                id = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
                internalName = entry.spec.name;
                displayName = entry.spec.name;
            }
       
            // folders are within collections
            // thus all folders end with the separator 
            if (!id.EndsWith(separator))
                id += separator;

            return new CatalogFolder(id, internalName, displayName, id, id, entry.safesetId, this.GetNullableDateTime(entry.date), entry.size, jobReference, agent, parent);
        }

        /// <summary>
        /// With location parts, the id is the spec name, the file name is its last
        /// separator-delimited segment, and the path joins every location part except the last.
        /// Example: spec name "docs/sub/a.txt" with three parts gives name "a.txt" and a path of
        /// the first two parts joined by the separator.
        /// </summary>
        private CatalogFile CreateCatalogFile(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
        {
            string id;
            string internalName;
            string displayName;
            string internalPath;
            string displayPath;

            if (entry.locationParts != null)
            {
                id = entry.spec.name;
                string[] parts = entry.spec.name.Split(new string[] { separator }, StringSplitOptions.None);
                internalName = parts[parts.Length - 1];
                displayName = internalName;
                
                List<string> pathParts = new List<string>();
                for(int i = 0; i < entry.locationParts.Length - 1; i++)
                {
                    // UNC jobs build the path from each part's name; other job types use its
                    // displayName.
                    if(this.jobType == JobType.Unc)
                    {
                        // UNC
                        pathParts.Add(entry.locationParts[i].name);
                    }
                    else
                    {
                        // local file source & System State
                        pathParts.Add(entry.locationParts[i].displayName);
                    }
                }
                internalPath = String.Join(separator, pathParts.ToArray());
                displayPath = internalPath;
            }
            else
            {
                // Without location parts, the separator is added even to an empty start, unlike
                // CreateNodeId. Start "" and name "a.txt" give "/a.txt", start "docs" gives
                // "docs/a.txt", and the path is the start location itself.
                id = browseRequest.StartLocation;

                // separate the start location from the file name
                if (!id.EndsWith(separator))
                    id += separator;

                id += entry.spec.name;
                internalName = entry.spec.name;
                displayName = internalName;
                internalPath = browseRequest.StartLocation;
                displayPath = internalPath;
            }

            // File ids also end with the separator, so "docs/a.txt" becomes "docs/a.txt/".
            if (!id.EndsWith(separator))
                id += separator;

            return new CatalogFile(id, internalName, displayName, internalPath, displayPath, entry.safesetId, this.GetNullableDateTime(entry.date), entry.size, agent, parent);
        }

        /// <summary>
        /// Any failure converting the agent's date string yields null. A bad date therefore leaves
        /// the node without a modification time instead of failing node creation.
        /// </summary>
        private DateTime? GetNullableDateTime(string dateTimeString)
        {
            try
            {
                return new AgentDateTime(dateTimeString).NullableDateTime;
            }
            catch
            {
                return null;
            }
        }
     }
}
