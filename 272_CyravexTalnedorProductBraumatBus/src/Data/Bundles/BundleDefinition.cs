/*
 * Holds one bundle as read from JSON: the server kinds it applies to, its devices and its image
 * id. BundleId is set afterwards from the dictionary key.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles
{
  internal class BundleDefinition
  {
    public string BundleId { get; set; }
    public List< ServerKind > ServerKinds { get; set; }
    public BundleDevice[] Devices { get; set; }
    public string ImageId { get; set; }
  }
}
