using System.Collections.Generic;
using Cyravex.PropertyGrid;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Properties;

/// <summary>
/// Property grid possible values
/// </summary>
class DcUsvPropertyGridPossibleValues: Dictionary<DcUpsRequirementsParameter, IList<IPossibleValueItem>>, IDcUpsParameterPossibleValuesDictionary
{
    /// <summary>
    /// Create new instance of a property grid possible values dictionary
    /// </summary>
    /// <param name="dictionary"></param>
    public DcUsvPropertyGridPossibleValues(IDictionary<DcUpsRequirementsParameter, IList<IPossibleValueItem>> dictionary) : base(dictionary)
    {
    }
}
