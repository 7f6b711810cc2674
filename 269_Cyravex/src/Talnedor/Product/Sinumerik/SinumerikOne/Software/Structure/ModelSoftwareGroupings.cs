/*
 * Pairs a model string with its list of software groupings, and the constructor starts that list
 * empty so items can be added at once.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.Structure;

internal class ModelSoftwareGroupings
{
    public List<SoftwareGrouping> Groupings { get; set; }

    public string Model { get; set; }

    public ModelSoftwareGroupings()
    {
        Groupings = new List<SoftwareGrouping>();
    }
}
