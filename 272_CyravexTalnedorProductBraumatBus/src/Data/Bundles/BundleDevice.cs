/*
 * Pairs a device type with the article lists that make up that device.
 */
namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles
{
  internal class BundleDevice
  {
    public ArticleList[] ArticleDefinitions { get; set; }
    public string DeviceType { get; set; }
  }
}
