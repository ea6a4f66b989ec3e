using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// A SQL Server instance or database of a job's selection; its container is the instance, shown
	/// by name even when a SQL Server 2012 path carries it encoded.
	/// </summary>
	[Serializable]
	public abstract class AbstractSqlBackupSelectionItem : NormalBackupSelectionItem
	{
		private const string EncodedInstanceMarker = "Instance=";

		protected AbstractSqlBackupSelectionItem()
		{
		}

		protected AbstractSqlBackupSelectionItem(ObjectSelector objectSelector, JobSource source)
			: base(objectSelector)
		{
			SetDisplayContainer(SoapHelper.GetLastSection(objectSelector.startLocation));
		}

		protected void SetDisplayContainer(string displayPath)
		{
			DisplayContainer = displayPath.Contains(EncodedInstanceMarker) ? Shim.FixSQL2012InstanceName(displayPath) : displayPath;
		}
	}
}
