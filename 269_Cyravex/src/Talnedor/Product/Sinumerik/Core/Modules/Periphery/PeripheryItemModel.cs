/*
 * Plain data record holding an Id, an Mlfb, and accessory counts keyed by string.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

public class PeripheryItemModel
{
    public Guid Id { get; set; }
    public string Mlfb { get; set; } = string.Empty;
    public Dictionary<string, int> Accessories { get; set; } = new();
}
