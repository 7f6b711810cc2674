/*
 * Checks that a price delivered after the popup is built reaches its row. The mocked
 * ICommercialService keeps the callback passed to GetCommercialDataAsync, and the test builds the
 * popup for one article and listens to that row's PropertyChanged. It then invokes the callback
 * with one price. The row must announce only SinglePrice and show the text
 * CurrencyHelper.GetDisplayedPrize makes from that currency and amount.
 */
using System.Collections;
using System.ComponentModel;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The catalog assistant's popup of suggested articles, whose prices arrive after its rows are shown.</summary>
[Collection("ServiceLocator")]
public class AssistantArticlesPopupTests
{
    [Fact]
    public void APriceThatArrivesLaterIsAnnouncedOnItsRow()
    {
        Action<IEnumerable<CommercialData>> callback = null;
        var commercialService = new Mock<ICommercialService>();
        // Constant nulls in the setup match only calls that pass null for the last two arguments.
        // The Callback keeps the action it receives, so the test decides when prices arrive.
        commercialService.Setup(c => c.GetCommercialDataAsync(It.IsAny<IEnumerable<string>>(), It.IsAny<Action<IEnumerable<CommercialData>>>(), null, null))
            .Callback((IEnumerable<string> _, Action<IEnumerable<CommercialData>> action, object _, CancellationToken? _) => callback = action);
        Locator.Install(new Dictionary<Type, object>
        {
            [typeof(IProductService)] = Mock.Of<IProductService>(),
            [typeof(ILocaleAppComponent)] = Mock.Of<ILocaleAppComponent>(),
            [typeof(ICommercialService)] = commercialService.Object
        });
        // The popup and its rows are internal to 016, so they are reached through reflection.
        var popupType = typeof(FileOpenCommand).Assembly.GetType("Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups.AssistantArticlesPopupViewModel")!;
        // The array goes inside an object[] so Activator passes it as the one constructor argument
        // instead of spreading its articles over several.
        var popup = Activator.CreateInstance(popupType, new object[] { new[] { new Article("6ES7131-6BF00-0BA0") } })!;
        var row = ((IEnumerable)popupType.GetProperty("Articles")!.GetValue(popup)!).Cast<INotifyPropertyChanged>().Single();
        var changed = new List<string>();
        row.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        // The commercial service hands over its prices as a query over its cache.
        callback(new[] { new CommercialData("6ES7131-6BF00-0BA0", "EUR", "DI", 12.5, 1) }.Select(data => data));

        // The list must hold exactly one SinglePrice entry; a repeated notice or any other
        // property name fails.
        Assert.Equal(["SinglePrice"], changed);
        Assert.Equal(CurrencyHelper.GetDisplayedPrize("EUR", 12.5), row.GetType().GetProperty("SinglePrice")!.GetValue(row));
    }
}
