/*
 * Lists icon kinds for browse nodes, numbered implicitly from Device = 0, so Folder is 2 and txt
 * is 32.
 */
namespace TalviVel.UI.Shared.Business.Browsing
{
    public enum IconType
    {
        Device = 0,
        File,
        Folder,
        SqlServer,
        SqlInstance,
        SqlDatabase,
        SqlDatabaseIncomplete,
        VM,
        VMServer,
        /// <summary>
        /// More is 9 here but 17 in NodeType. The two enums do not share numbers, so map between
        /// them by name rather than by casting.
        /// </summary>
        More,
        VMDK,
        VMIncomplete,
        VMTemplate,
        Alternate,
        Wait,
        Exchange2003,
        Exchange2003MSInfoStore,
        Exchange2003StorageGroup,
        Exchange2003MailBoxFolder,
        Exchange2007Server,
        Exchange2007StorageGroup,
        Exchange2007Database,
        Exchange2007ServerIncomplete,
        Exchange2007StorageGroupIncomplete,
        Exchange2007DatabaseIncomplete,
        Exchange2010Server,
        Exchange2010Database,
        Exchange2010ServerIncomplete,
        Exchange2010DatabaseIncomplete,
        VolumeImage,
        VolumeImageIncomplete,
        VolumeImageFailed,
        /// <summary>
        /// Inserting a member above this one would shift every later value.
        /// </summary>
        txt
    }
}
