/*
 * Immutable record pairing a load type with display text; tech preview defaults to false.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Common.ViewModels
{
    public record LoadTypeOptionViewModel(CpdElectricalLoadType LoadType, string DisplayName, bool IsTechPreview = false);
}
