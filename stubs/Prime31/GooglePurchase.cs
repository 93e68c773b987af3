// Stand-in for Prime31's GooglePurchase: a purchase as the billing events hand it over.
public class GooglePurchase
{
	public string productId;

	public GooglePurchase(string productId)
	{
		this.productId = productId;
	}

	public override string ToString()
	{
		return "GooglePurchase " + productId;
	}
}
