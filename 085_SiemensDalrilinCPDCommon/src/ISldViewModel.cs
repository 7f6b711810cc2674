/*
 * Exposes only the electrical standard, read-only, to code that holds this view model.
 */
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ISldViewModel
    {
        ElectricalStandard ElectricalStandard { get; }
    }
}
