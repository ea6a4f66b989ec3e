/*
 * Plugin identifiers numbered implicitly from UNDEFINED = 0 to NONE = 16. An unset value is
 * UNDEFINED, not NONE.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    public enum Plugins
    {
        UNDEFINED = 0,
        EXCH,
        EXCHMAPI,
        SQL_SERVER,
        SQL_2012,
        ORACLE,
        ORACLE_RMAN,
        OTM,
        VAULT,
        CLUSTER,
        VMWARE,///plugins_xml\vmware.xml
        SHAREPOINT,
        EXCHANGE_VSS,
        DPM,
        EXCHANGE_2010,
        VSPHERE,
        NONE
    }
}
