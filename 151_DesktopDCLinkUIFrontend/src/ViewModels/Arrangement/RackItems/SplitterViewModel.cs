// Missing class written from its callers (RackItemViewModelFactory, DcLink24VRackItemViewModelFactory): the rack item for a splitter.
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

/// <summary>
/// Rack item for a splitter; it shows the base header details.
/// </summary>
public sealed record SplitterViewModel : RackItemViewModel
{
    public SplitterViewModel(ISizerGlobalization globalization)
        : base(globalization) { }
}
