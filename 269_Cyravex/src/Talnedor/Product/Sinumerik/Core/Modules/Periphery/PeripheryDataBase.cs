/*
 * Abstract base that pairs an Mlfb string with a list of accessory Mlfb and MaxCount entries.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

internal abstract class PeripheryDataBase
{
    public string Mlfb { get; set; } = string.Empty;
    
    public List<PeripheryMlfbMaxCountData> AccessoryList { get; set; } = new();
}
