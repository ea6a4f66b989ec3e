namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// A job whose selection is a dataset; its include list may be the single "*" selector.
    /// </summary>
    public interface IDatasetJob : IJob
    {
    }
}
