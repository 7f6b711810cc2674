/*
 * Supplies the common sum-state view model with a frequency converter SumStateController built
 * from the given change observer and axis; it adds no members of its own.
 */
namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;

using Converter.UI.Backend.FrequencyConverter.Controllers;
using Converter.UI.Frontend.Common.ViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

public class SumStateViewModel(IChangeObserver changeObserver, IReadOnlyAxis axis, ISizerDesktopGlobalization globalization)
    : BaseSumStateViewModel(new SumStateController(changeObserver, axis), globalization) { }
