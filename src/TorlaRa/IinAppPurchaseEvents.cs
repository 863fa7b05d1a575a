namespace TorlaRa
{
	/// <summary>
	/// Told by AndroidInAppPurchases when a bought item has been consumed.
	/// </summary>
	public interface IinAppPurchaseEvents
	{
		void PurchaseSuccessful (string sku);
	}
}
