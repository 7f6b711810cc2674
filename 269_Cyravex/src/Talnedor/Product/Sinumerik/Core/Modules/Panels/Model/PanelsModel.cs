// The panels chosen for a Sinumerik controller (missing from the first commit), as the persistence loads and saves them.
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;

public class PanelsModel
{
    public List<Panel> Panels { get; set; } = [];
}
