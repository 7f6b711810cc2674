/*
 * Exercises common frontend view models on small inputs. A numeric input item must not write back
 * the value it loads, and pinable doubles that compare equal must share a hash code. The
 * multi-select provider must build its view model once its spec turns available. The single-select
 * factories reuse a provider for an unchanged value list but rebuild its items for a changed one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.DimensionSpecification;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Frontend.Helpers;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Common.UI.Frontend.ViewModels.InputItems;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Desktop.UI.Frontend.Tests;

public class CommonFrontendViewModelTests
{
    /// <summary>
    /// Translation echoes the text id, and every other call returns the invariant culture, so the
    /// results do not depend on the machine's culture.
    /// </summary>
    private static readonly ISizerGlobalization Globalization = Fake<ISizerGlobalization>.Of((m, args) => m == "GetTranslatedText" ? args[0] : CultureInfo.InvariantCulture);

    [Fact]
    public void Numeric_input_item_does_not_store_back_the_value_it_loads()
    {
        var stored = new List<NumericInputValue>();
        // The item's write-back goes to stored.Add, so any store made during Initialize would show
        // up in the list.
        var item = new SingleInputItem<NumericInputValue>(
            new NumericInputValue(new SZDouble(1.5, 2), UnitId.Millimeter, UnitGroupId.l, null, null), stored.Add);
        var viewModel = new NumericInputItemViewModel("name", "unit", item);

        viewModel.Initialize();

        Assert.Empty(stored);
        Assert.Equal(1.5, viewModel.ValueAsDouble);
    }

    [Fact]
    public void Equal_pinable_doubles_have_equal_hash_codes()
    {
        // The two values differ by 0.0001 and in two other arguments, yet they must compare equal,
        // so GetHashCode has to ignore every difference that Equals ignores.
        var a = new NullablePinableDoubleViewModel(1.0, true, true, true, false, 3, CalculationValidationProperty.Empty, 0, 10);
        var b = new NullablePinableDoubleViewModel(1.0001, true, true, true, false, 4, CalculationValidationProperty.Empty, 0, 20);

        Assert.Equal(a, b);
        Assert.Equal(a.GetHashCode(), b.GetHashCode());
    }

    [Fact]
    public void Text_filter_starts_with_the_given_text()
    {
        var filter = new FilterPureTextViewModel("name", "", new ControllerUpdateContextHandler(), "1FK7");

        Assert.Equal("1FK7", filter.TextValue);
    }

    [Fact]
    public void Multi_select_provider_created_unavailable_builds_its_view_model_once_available()
    {
        // The spec offers Monday and Tuesday, persists Tuesday as the selection and ignores
        // writes; only its availability varies.
        MultiSelectWithPersistenceDimSpec<DayOfWeek> Spec(bool isAvailable) =>
            new(isAvailable, [DayOfWeek.Monday, DayOfWeek.Tuesday], () => [DayOfWeek.Tuesday], _ => { });
        // The provider starts from an unavailable spec, and passing an available one must build
        // its view model showing the persisted Tuesday.
        var provider = new MultiSelectWithPersistenceProvider<DayOfWeek>(
            SelectableEnumItemFactory.CreateItemList(Spec(true).ValueList, d => d.ToString()), "Any", ", ", Spec(false), Globalization);

        provider.DimSpecChanged(Spec(true));

        Assert.Equal("Tuesday", provider.ViewModel.TextOfAllSelectedValues);
    }

    [Fact]
    public void Single_select_factories_rebuild_a_provider_only_for_a_changed_value_list()
    {
        SingleSelectWithNewUpdateArticleDimSpec<DayOfWeek> UpdateSpec(params DayOfWeek[] values) =>
            new(true, true, values, () => values[0], (_, _) => { }, null);
        var updateFactory = new SingleSelectWithNewUpdateArticleProviderFactory(null, Globalization);
        var updateProvider = updateFactory.CreateOrUpdateSingleSelectDimSpecProvider(UpdateSpec(DayOfWeek.Monday), d => d.ToString(), null);

        // An equal value list returns the very same provider instance.
        Assert.Same(updateProvider, updateFactory.CreateOrUpdateSingleSelectDimSpecProvider(UpdateSpec(DayOfWeek.Monday), d => d.ToString(), updateProvider));
        // Adding Friday yields a provider whose items follow the new list.
        Assert.Equal(["Monday", "Friday"], updateFactory.CreateOrUpdateSingleSelectDimSpecProvider(
            UpdateSpec(DayOfWeek.Monday, DayOfWeek.Friday), d => d.ToString(), updateProvider).ItemList.Select(i => i.TextId));

        SingleSelectWithPersistenceDimSpec<DayOfWeek> Spec(params DayOfWeek[] values) => new(true, true, values, () => values[0], _ => { });
        var factory = new SingleSelectWithPersistenceProviderFactory(Globalization);
        var provider = factory.CreateOrUpdateSingleSelectDimSpecProvider(Spec(DayOfWeek.Monday), d => d.ToString(), null);

        Assert.Equal(["Monday", "Friday"], factory.CreateOrUpdateSingleSelectDimSpecProvider(
            Spec(DayOfWeek.Monday, DayOfWeek.Friday), d => d.ToString(), provider).ItemList.Select(i => i.TextId));
    }
}
