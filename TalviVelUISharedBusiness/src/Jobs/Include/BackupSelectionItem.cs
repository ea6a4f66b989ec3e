/*
 * Abstract base whose subclasses each turn themselves into one SOAP ObjectSelector.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  [Serializable]
  public abstract class BackupSelectionItem
  {
    internal abstract ObjectSelector ToSoapObject();
  }
}
