namespace Desktop.Common.UI.Backend.Controller.MigrateProducts;

/// <summary>
/// One product a migrator replaces: its order number and that of its successor (null when none is known).
/// </summary>
public class MigratedProduct
{
    public MigratedProduct(string oldOrderNumber, string newOrderNumber)
    {
        OldOrderNumber = oldOrderNumber;
        NewOrderNumber = newOrderNumber;
    }

    public string OldOrderNumber { get; }

    public string NewOrderNumber { get; }
}
