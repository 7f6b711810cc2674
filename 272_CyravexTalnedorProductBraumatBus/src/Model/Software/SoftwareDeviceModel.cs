// The software device's model (missing from the first commit), written from SoftwarePersistence, SoftwareResult and the
// software catalog: the ordered software articles with their quantities.
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Braumat.Business.Model.Software
{
    public class SoftwareDeviceModel
    {
        public List<DeviceSoftware> SoftwareList { get; } = new();
    }

    /// <summary>
    /// One software article of the device; Minimum and Maximum bound the quantity the user may enter.
    /// </summary>
    public class DeviceSoftware
    {
        public string Mlfb { get; set; }
        public int Quantity { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
    }
}
