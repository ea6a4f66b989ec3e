/*
 * Chooses the Original datastore (0, so the default) or an Alternate one (1).
 */
namespace TalviVel.UI.Shared.Business.Agents.Vsphere
{
    public enum DestinationDatastoreType
    {
        Original,
        Alternate
    }
}
