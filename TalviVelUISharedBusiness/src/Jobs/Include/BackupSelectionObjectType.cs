/*
 * Wraps ObjectType values as EnumeratedType instances so that selection items can carry their
 * object type. Each static instance passes an ObjectType and its name to the base. A string is
 * turned into an ObjectType by name when possible; otherwise the base gets null, and the string is
 * kept as the name.
 */
using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  [Serializable]
  public class BackupSelectionObjectType : EnumeratedType
  {
    //undefined
    public static readonly BackupSelectionObjectType Undefined = new BackupSelectionObjectType(ObjectType.Undefined);

    //agent files and OS dirs
    public static readonly BackupSelectionObjectType File = new BackupSelectionObjectType(ObjectType.File);
    public static readonly BackupSelectionObjectType Directory = new BackupSelectionObjectType(ObjectType.Directory);
    public static readonly BackupSelectionObjectType Device = new BackupSelectionObjectType(ObjectType.Device);

    public static readonly BackupSelectionObjectType SqlInstance = new BackupSelectionObjectType(ObjectType.SQLInstance);
    public static readonly BackupSelectionObjectType SqlDatabase = new BackupSelectionObjectType(ObjectType.SQLDatabase);

    //VMware per-VM backup
    public static readonly BackupSelectionObjectType VMServer = new BackupSelectionObjectType(ObjectType.VMServer);
    public static readonly BackupSelectionObjectType VM = new BackupSelectionObjectType(ObjectType.VM);
    public static readonly BackupSelectionObjectType VMTemplate = new BackupSelectionObjectType(ObjectType.Template);

    public static readonly BackupSelectionObjectType DatasetId = new BackupSelectionObjectType(ObjectType.DatasetId);

    public static readonly BackupSelectionObjectType HyperVVM = new BackupSelectionObjectType(ObjectType.HyperVVM);

    public static readonly BackupSelectionObjectType VolumeImageVolume = new BackupSelectionObjectType(ObjectType.VolumeImageVolume);
    /// <summary>
    /// Built from a string, then the object initializer, which runs after the constructor, sets the
    /// inherited enumerationValue to that same string, whatever the constructor stored.
    /// </summary>
    public static readonly BackupSelectionObjectType SqlVolumes        = new BackupSelectionObjectType("VOLUMEIMAGE_SQLVOLUMES") {enumerationValue = "VOLUMEIMAGE_SQLVOLUMES"};

    public static readonly BackupSelectionObjectType ExchangeVssServer   = new BackupSelectionObjectType(ObjectType.ExchangeVSSServer);
    public static readonly BackupSelectionObjectType Exchange2010Server  = new BackupSelectionObjectType(ObjectType.Exchange2010Server);
    public static readonly BackupSelectionObjectType Exchange2010Database = new BackupSelectionObjectType(ObjectType.Exchange2010Database);

    /// <summary>
    /// The name given to the base is the enum member's name; for example, ObjectType.File gives
    /// "File".
    /// </summary>
    public BackupSelectionObjectType(ObjectType objectType)
      : base(objectType, objectType.ToString())
    {
    }

    public BackupSelectionObjectType(string value) : base(GetObjectTypeFromString(value), value) {}

    /// <summary>
    /// Enum.Parse here is case-sensitive and also accepts numeric strings. Null, empty or unknown
    /// names throw, and the catch turns every such failure into null.
    /// </summary>
    private static object GetObjectTypeFromString(string value) {
      try {
        return (ObjectType)Enum.Parse(typeof(ObjectType), value);
      } catch {
        return null;
      }
    }
  }
}
