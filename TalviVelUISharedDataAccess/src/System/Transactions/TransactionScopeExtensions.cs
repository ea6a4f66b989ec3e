/*
 * Rollback only disposes the scope, and disposing without Complete aborts the transaction.
 */
namespace System.Transactions
{
    internal static class TransactionScopeExtensions
    {
        public static void Rollback(this TransactionScope transaction)
        {
            transaction.Dispose();
        }
    }
}
