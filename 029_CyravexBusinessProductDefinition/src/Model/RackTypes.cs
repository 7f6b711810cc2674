// RackTypes: kind of rack a graphic shows (missing from the first commit; 016's rack view model and image layout use it).
namespace Cyravex.Business.ProductDefinition.Model;

public enum RackTypes
{
    Unknown,
    Rail,
    Switch
}
