/*
 * Three tests check that base converter view models raise PropertyChanged for the property that a
 * controller event changes. Two private subclasses expose protected handlers so the test can fire
 * them directly. The selected base type subclass passes nulls to its base and gives empty bodies
 * to the abstract members.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Converter.UI.Tests;

public class ConverterBaseViewModelNotificationTests
{
    /// <summary>
    /// Exposes OnDimSpecsChanged so the test can run the handler without a real change.
    /// </summary>
    private sealed class DimSpecsViewModel(BaseDimSpecsController controller) : BaseDimSpecsViewModel(controller)
    {
        public void RaiseDimSpecsChanged() => OnDimSpecsChanged(null, EventArgs.Empty);
    }

    private sealed class SelectedBaseTypeViewModel() : BaseSelectedBaseTypeViewModel(null, null, null)
    {
        /// <summary>
        /// Wraps the state in ControllerStrategyEventArgs, the form the handler receives it in.
        /// </summary>
        public void RaiseState(SearchServiceState state) => OnStateChanged(null, new ControllerStrategyEventArgs(state));
        protected override void InitializeVM() { }
        protected override void DeinitializeVM() { }
        protected override void UpdateContent() { }
        protected override void OnRemoveSelectedBaseTypeCommandExecute() { }
    }

    [Fact]
    public void Dim_specs_refresh_notifies_the_low_voltage_supply_system()
    {
        // The converter answers only GetIsLowVoltageSupplySystem, with true.
        var converter = Fake<IConverter>.Of((m, _) => m == "GetIsLowVoltageSupplySystem" ? true : null);
        var viewModel = new DimSpecsViewModel(new BaseDimSpecsController(Fake<IChangeObserver>.Of(), converter));
        var changed = new List<string>();
        viewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        viewModel.RaiseDimSpecsChanged();

        Assert.True(viewModel.IsLowVoltageSupplySystem);
        Assert.Contains(nameof(viewModel.IsLowVoltageSupplySystem), changed);
    }

    [Fact]
    public void Product_articles_change_notifies_the_product_numbers()
    {
        // The controller is given a null second argument. Notify is later called with an empty
        // set, so even a notification with no entries must refresh ProductNumbers.
        var controller = new BaseProductArticlesController(Fake<IChangeObserver>.Of(), null);
        var viewModel = new BaseProductArticlesViewModel(controller, null);
        // Initialize runs before the listener subscribes, so only the change caused by Notify is
        // checked.
        viewModel.Initialize();
        var changed = new List<string>();
        viewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        controller.Notify(new HashSet<OccurredNotifications>());

        Assert.Contains(nameof(viewModel.ProductNumbers), changed);
    }

    [Fact]
    public void Failed_search_notifies_the_error_flag_of_the_selected_base_type()
    {
        var viewModel = new SelectedBaseTypeViewModel();
        var changed = new List<string>();
        viewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        // A ServiceFailed state must both set ErrorOccured and announce it.
        viewModel.RaiseState(SearchServiceState.ServiceFailed);

        Assert.True(viewModel.ErrorOccured);
        Assert.Contains(nameof(viewModel.ErrorOccured), changed);
    }
}
