/*
 * Holds one store transaction, with a commit callback set at construction.
 */
namespace RallaTo.Services.AppPurchases
{
	public class TransactionData
	{
		public readonly string productId;
		public readonly System.Action commitTransaction;

		public string transactionId = string.Empty;
		public string receipt = string.Empty;
		public object nativeData = null;

		public TransactionData(string id, System.Action action)
		{
			productId = id;
			commitTransaction = action;
		}

		public TransactionData(string id)
		{
			productId = id;
			// A no-op commit, so calling commitTransaction is always allowed even when there is
			// nothing to finish.
			commitTransaction = () => { };
		}
	}
}
