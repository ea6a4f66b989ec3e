namespace TalviVel.Shared.Constants
{
    public enum LiveObjectQueries_SQL
    {
        GET_ROOT_NODES
    }
}
