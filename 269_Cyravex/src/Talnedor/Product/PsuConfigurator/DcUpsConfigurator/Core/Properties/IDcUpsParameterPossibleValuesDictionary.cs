// IDcUpsParameterPossibleValuesDictionary: the property grid's possible combo box values per DC UPS requirement.
using System.Collections.Generic;
using Cyravex.PropertyGrid;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Properties;

/// <summary>
/// All values a requirement's combo box can offer, keyed by the requirement (see DcUsvPropertyGridPossibleValues).
/// </summary>
internal interface IDcUpsParameterPossibleValuesDictionary : IDictionary<DcUpsRequirementsParameter, IList<IPossibleValueItem>>
{
}
