// Stand-in for the store plugin's SKProduct: one product's id, title, price text and description.
public class SKProduct
{
    public string ProductIdentifier;
    public string Title;
    public string FullPrice;
    public string Description;
}
