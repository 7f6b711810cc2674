/*
 * Pairs an accessory Mlfb with the highest count allowed for it.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

internal class PeripheryMlfbMaxCountData
{
    public int MaxCount { get; set; }
    public string Mlfb { get; set; } = string.Empty;
}
