/*
 * Restore options for the ExchangeMAPI data source; only the type of selection collection differs
 * from the base.
 */
using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	[Serializable]
	public class ExchangeMAPIRestoreOptions : AbstractRestoreOptions
	{
		internal ExchangeMAPIRestoreOptions()
		{
			restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.ExchangeMAPI);
		}
	}
}
