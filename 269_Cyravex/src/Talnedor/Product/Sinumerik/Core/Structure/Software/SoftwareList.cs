/*
 * Narrows a software list to entries for the currently selected CNC variant: an mlfb counts as
 * compatible only when a filter entry for it lists that variant.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Structure.Software;

internal class SoftwareList : SoftwareListBase
{
    private readonly FilterSoftwareModel _model;
    private readonly List<SoftwareFilter> _softwareFilters;

    public SoftwareList(FilterSoftwareModel model, ISinumerikDataProvider provider, List<SoftwareFilter> softwareFilters)
        : base(model, provider, softwareFilters)
    {
        _model = model;
        _softwareFilters = softwareFilters;
    }

    protected override bool IsCompatible(string mlfb)
    {
        // Only the first filter with a matching mlfb is used; later duplicates are ignored.
        var softwareFilter = _softwareFilters.FirstOrDefault(f => f.Mlfb == mlfb);
        if (softwareFilter is null)
        {
            // An mlfb with no filter entry is treated as incompatible.
            return false;
        }

        // The selected variant is read on each call, so results follow later selection changes.
        return softwareFilter.FilterVariants.Contains(_model.SelectedCncVariant);
    }
}
