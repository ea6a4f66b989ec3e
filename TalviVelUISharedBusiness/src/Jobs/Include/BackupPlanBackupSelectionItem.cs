/*
 * Normal selection item that also carries a vault task id, kept in the SOAP selector's first spec
 * as an alternate field named VaultTaskId.
 */
using System;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  [Serializable]
  public class BackupPlanBackupSelectionItem : NormalBackupSelectionItem
  {
    public Guid VaultTaskId { get; set; }

    public BackupPlanBackupSelectionItem()
    {}  

    /// <summary>
    /// The base constructor reads the selector before these checks run. First throws if no
    /// alternate is named VaultTaskId, and an empty value gives Guid.Empty.
    /// </summary>
    internal BackupPlanBackupSelectionItem(ObjectSelector objectSelector)
      : base(objectSelector)
    {
      if(objectSelector.specs[0].alternates == null || objectSelector.specs[0].alternates.Length == 0)
      {
        throw new ArgumentException("alternates field cannot be empty or null");
      }
      var alternateValue = objectSelector.specs[0].alternates.Where(alt => alt.field == "VaultTaskId").Select(alt => alt.value).First();
      VaultTaskId = !string.IsNullOrEmpty(alternateValue) ? new Guid(alternateValue) : Guid.Empty;
    }

    /// <summary>
    /// Replaces the base result's alternates with the single VaultTaskId pair, which the selector
    /// constructor reads back.
    /// </summary>
    internal override ObjectSelector ToSoapObject()
    {
      var so = base.ToSoapObject();
      var alternate = new Pair("VaultTaskId", VaultTaskId.ToString());
      so.specs[0].alternates = new[] { alternate };
      return so;
    }
  }
}
