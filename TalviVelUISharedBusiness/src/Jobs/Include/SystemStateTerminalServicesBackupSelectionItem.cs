using System;

using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that represents the terminal services database of the system state.
	/// </summary>
	[Serializable]
	public class SystemStateTerminalServicesBackupSelectionItem : AbstractSystemStateBackupSelectionItem
	{
		public SystemStateTerminalServicesBackupSelectionItem(
			SelectionItemType selectionItemType)
			: base(selectionItemType, NodeType.SystemState_TerminalServices)
		{
			// The data source name serves as the internal name, matching the data source used when
			// rebuilding.
			InternalName = TalviVel.Shared.Constants.DataSourceType.SYSTEMSTATE_TERMINALSERVER_ODBC.ToString();
		}
	}
}
