/*
 * Checks that developer details loaded during Initialize, after a listener has subscribed, fill
 * DeveloperInfos and announce that list by name.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Converter.UI.Tests;

public class DeveloperInfoViewModelTests
{
    [Fact]
    public void Developer_info_loaded_after_binding_notifies_the_list()
    {
        // RequestSync returns one result holding an order number, and all other calls return null.
        var service = Fake<ISS_DEV_GetDetails4Developer>.Of((name, _) => name == "RequestSync" ? new DEV_GetDetails4DeveloperResult { OrderNumber = "6SL3210-1KE11-8UB2" } : null);
        var viewModel = new DeveloperInfoViewModel(Fake<IChangeObserver>.Of(), service, Fake<IReadOnlyAxis>.Of());
        var changed = new List<string>();
        viewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        viewModel.Initialize();

        Assert.NotEmpty(viewModel.DeveloperInfos);
        Assert.Contains(nameof(viewModel.DeveloperInfos), changed);
    }
}
