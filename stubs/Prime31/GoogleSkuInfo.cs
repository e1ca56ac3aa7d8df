// Stands in for Prime31's GoogleSkuInfo: a product's details in the billing plugin.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId;

		public override string ToString ()
		{
			return "<GoogleSkuInfo> productId: " + productId;
		}
	}
}
