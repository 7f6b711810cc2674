// One offered value of a ListOption (missing from the first commit).
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Structure;

public class ListValue
{
    public ListValue(string id)
    {
        Id = id;
    }

    public string Id { get; }
}
