/*
 * Turns an agent SOAP progress report into a read-only snapshot for display. The constructor first
 * rejects impossible input, then copies the core counters and parses the status strings. It then
 * copies share, mount and virtual-machine details inside a try block that swallows any failure. If
 * any of those getters throws, every field after it keeps its default, so the optional details may
 * be partly filled. Nothing changes the object after construction.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Utility;
using System;

namespace TalviVel.UI.Shared.Business.Processes
{
	public class Progress : BusinessObject
	{
		public enum ProcessStatusType
		{
			/// <summary>
			/// UNDEFINED is the fallback passed to the parser when the status text is read.
			/// </summary>
			UNDEFINED = -1,
			LAUNCH = 0,
			OPERATOR_REQUEST = 1,
			ACTIVE = 2,
			FINISHED = 3
		}

		public enum ProgressObjectStatus
		{
			UNDEFINED = -1,
			NORMAL = 0,
			DEFERRED = 1,
			SKIPPED = 2
		}

		private bool isAlive;

		private ProcessStatusType status;

		private string statusMessage;

		private string objectName;

		private long objectProgress;

		private FileSize totalBytes;

		private FileSize safesetBytes;

		private FileSize objectSize;

		private int totalObjects;

		private ProgressObjectStatus objectStatus;

        /// <summary>
        /// Built from SharePath when present, otherwise from MountedVolumes. When both are empty,
        /// it holds a single empty string.
        /// </summary>
        private string[] sharePathList;

		private string shareUser = string.Empty;

		private bool localMount;

		private string restoredVmName;

		private string sourceVmName;

		private string sourceVmUUid;

		private RVMRStatus rvmrStatus;

		private RVMRMigrationStatus rvmrMigrationStatus;

		private string permanentDatastoreName;

		private string permanentDatastoreUUID;

		private string temporaryDatastoreUUID;

		private string hostName;

		private string permanentDatastoreSubpath;

		private string temporaryDatastoreName;

		private string temporaryDatastoreSubpath;

		public ProcessStatusType Status
		{
			get
			{
				return status;
			}
		}

		public ProgressObjectStatus ObjectStatus
		{
			get
			{
				return objectStatus;
			}
		}

		public bool IsAlive
		{
			get
			{
				return isAlive;
			}
		}

		public string StatusMessage
		{
			get
			{
				return statusMessage;
			}
		}

		public string ObjectName
		{
			get
			{
				return objectName;
			}
		}

		public long ObjectProgress
		{
			get
			{
				return objectProgress;
			}
		}

		public FileSize TotalBytes
		{
			get
			{
				return totalBytes;
			}
		}

		public int TotalObjects
		{
			get
			{
				return totalObjects;
			}
		}

		public FileSize SafesetBytes
		{
			get
			{
				return safesetBytes;
			}
		}

		public FileSize ObjectSize
		{
			get
			{
				return objectSize;
			}
		}

		public string[] SharePathList
		{
			get
			{
				return sharePathList;
			}
		}

		public bool LocalMount
		{
			get
			{
				return localMount;
			}
		}

		public string RestoredVmName
		{
			get
			{
				return restoredVmName;
			}
		}

		public string SourceVmName
		{
			get
			{
				return sourceVmName;
			}
		}

		public string SourceVmUUid
		{
			get
			{
				return sourceVmUUid;
			}
		}

		public RVMRStatus RvmrStatus
		{
			get
			{
				return rvmrStatus;
			}
		}

		public RVMRMigrationStatus RvmrMigrationStatus
		{
			get
			{
				return rvmrMigrationStatus;
			}
		}

		public string PermanentDatastoreName
		{
			get
			{
				return permanentDatastoreName;
			}
		}

		public string PermanentDatastoreUUID
		{
			get
			{
				return permanentDatastoreUUID;
			}
		}

		public string TemporaryDatastoreUUID
		{
			get
			{
				return temporaryDatastoreUUID;
			}
		}

		public string HostName
		{
			get
			{
				return hostName;
			}
		}

		public string HostUUID { get; private set; }

		public string PermanentDatastoreSubpath
		{
			get
			{
				return permanentDatastoreSubpath;
			}
		}

		public string TemporaryDatastoreName
		{
			get
			{
				return temporaryDatastoreName;
			}
		}

		public string TemporaryDatastoreSubpath
		{
			get
			{
				return temporaryDatastoreSubpath;
			}
		}

		internal Progress(TalviVel.Shared.AgentAPI.SOAP.Progress progress)
		{
			if (progress == null)
			{
				throw new ArgumentNullException("Progress");
			}
			// Only an empty status is rejected; a null status reaches the parser.
			if (progress.status == string.Empty)
			{
				throw new ArgumentException("status cannot be empty");
			}
			// The two negative-count checks pass their text as the parameter name argument of
			// ArgumentOutOfRangeException.
			if (progress.totalBytes < 0)
			{
				throw new ArgumentOutOfRangeException("totalBytes cannot be less than 0");
			}
			if (progress.totalObjects < 0)
			{
				throw new ArgumentOutOfRangeException("totalObjects cannot be less than 0");
			}
			isAlive = progress.alive;
			status = EnumParser.Parse(progress.status, ProcessStatusType.UNDEFINED);
			statusMessage = progress.statusMessage;
			totalBytes = new FileSize(progress.totalBytes);
			safesetBytes = new FileSize(progress.safesetBytes);
			objectSize = new FileSize(progress.objectSize);
			totalObjects = progress.totalObjects;
			objectName = progress.objectName;
			objectProgress = progress.objectProgress;
			// Parsed with UNDEFINED as the fallback, like the process status above.
			objectStatus = EnumParser.Parse(progress.objectStatus, ProgressObjectStatus.UNDEFINED);
						try
						{
							string sharePath = string.Empty;
							string mountedVolumes = string.Empty;

							// A null SharePath makes Trim throw. The catch then leaves the empty
							// string, so the code falls through to MountedVolumes.
							try { sharePath = progress.SharePath.Trim(); }
							catch {}

							try { mountedVolumes = progress.MountedVolumes; }
							catch {}
                            
							// SharePath wins if it is non-empty. It is split on CRLF with empty
							// lines dropped, so "C:\a\r\n\r\nD:\b" gives ["C:\a", "D:\b"].
							// Otherwise a non-empty MountedVolumes is split on commas. If neither
							// applies, the list holds one empty string rather than being null or
							// empty.
							sharePathList = (!string.IsNullOrEmpty(sharePath) ? sharePath.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries) :
							    (!string.IsNullOrEmpty(mountedVolumes) ? getMountedVolumes(mountedVolumes) : new string[] { string.Empty }));
							try
							{
								// Has its own catch so a failure here leaves localMount false
								// without skipping the fields below.
								localMount = progress.LocalMount;
							}
							catch
							{
							}
							restoredVmName = progress.RestoredVMName;
							sourceVmName = progress.SourceVMName;
							sourceVmUUid = progress.SourceVMUUid;
							rvmrStatus = progress.RVMRStatus;
							rvmrMigrationStatus = progress.RVMRMigrationStatus;
							permanentDatastoreName = progress.PermanentDatastoreName;
							permanentDatastoreUUID = progress.PermanentDatastoreUUID;
							temporaryDatastoreUUID = progress.TemporaryDatastoreUUID;
							hostName = progress.HostName;
							HostUUID = progress.HostUUID;
							permanentDatastoreSubpath = progress.PermanentDatastoreSubpath;
							temporaryDatastoreName = progress.TemporaryDatastoreName;
							temporaryDatastoreSubpath = progress.TemporaryDatastoreSubpath;
						}
						catch
						{
						}
        }

        private string[] getMountedVolumes(string progressMountedVolumes)
        {
            // Each comma-separated piece is trimmed, but empty pieces are kept. For example, "E:,
            // ,F:" gives ["E:", "", "F:"].
            string[] mountedVolumeList = progressMountedVolumes.Split(',');
            for (int i = 0; i < mountedVolumeList.Length; i++)
            {
                mountedVolumeList[i] = mountedVolumeList[i].Trim();
            }
            return mountedVolumeList;
        }
	}
}
