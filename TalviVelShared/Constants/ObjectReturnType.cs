namespace TalviVel.Shared.Constants
{
    public enum ObjectReturnType
    {
        DIRECTORIES_ONLY,
        DirectoryItems,
        FILES_AND_DIRECTORIES,
        Folders,
        ForBackup,
        ObjectID,
        ObjectsAll,
        SELF_AND_CHILDREN,
        ShallowDescend,
        orDiskObject,
        orHotAddDriveOnly,
        orVolumeObject
    }
}
