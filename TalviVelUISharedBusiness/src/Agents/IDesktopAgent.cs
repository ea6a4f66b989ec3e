/*
 * Extends IAgent with dataset access: summaries, the full collection, one dataset by reference,
 * and creation of a new one.
 */
using TalviVel.UI.Shared.Business.Datasets;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IDesktopAgent : IAgent
    {
        DatasetSummaryCollection LoadDatasetSummaryCollection();

        Dataset LoadDataset(DatasetReference reference);

        DatasetCollection LoadDatasetCollection();

        Dataset CreateDataset();
    }
}
