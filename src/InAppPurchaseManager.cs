/// <summary>
/// The products on sale; the no-ads product must stay at index 0.
/// </summary>
public class InAppPurchaseManager {
	public static string[] allSkus = { "noads" };
}
