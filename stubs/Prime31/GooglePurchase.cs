// Stands in for Prime31's GooglePurchase: a purchase made in the billing plugin.
namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;

		public override string ToString ()
		{
			return "<GooglePurchase> productId: " + productId;
		}
	}
}
