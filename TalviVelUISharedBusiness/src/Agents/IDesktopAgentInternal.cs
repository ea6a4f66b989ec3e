/*
 * Internal dataset persistence. An existing save passes the signature by ref. A new save returns
 * both dataset id and signature as out parameters.
 */
using TalviVel.UI.Shared.Business.Datasets;

namespace TalviVel.UI.Shared.Business.Agents
{
    internal interface IDesktopAgentInternal : IAgentInternal, IAgent, IDesktopAgent
    {
        void SaveExistingDataset(Dataset dataset, ref string signature);

        void SaveNewDataset(Dataset dataset, out string datasetId, out string signature);

        void RemoveDataset(string datasetId);
    }
}
