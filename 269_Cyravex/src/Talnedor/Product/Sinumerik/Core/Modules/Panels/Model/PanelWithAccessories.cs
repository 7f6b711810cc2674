// One entry of the panel accessories JSON (missing from the first commit): a panel, the basic device types it fits
// and the accessories offered with it.
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;

public class PanelWithAccessories
{
    public string Mlfb { get; set; } = string.Empty;

    public List<string> ForBasicDeviceTypes { get; set; } = [];

    public List<string> Accessories { get; set; } = [];
}
