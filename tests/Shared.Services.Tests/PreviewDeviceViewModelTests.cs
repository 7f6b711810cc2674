using System;
using System.Collections.Generic;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Xunit;

namespace Shared.Services.Tests;

public class PreviewDeviceViewModelTests
{
    /// <summary>
    /// Both lines of a device are priced in EUR; when a price update finds no price for one of them any more, the
    /// device shows no total instead of one summed from that line's old price.
    /// </summary>
    [Fact]
    public void A_device_total_is_not_shown_once_a_line_has_lost_its_price()
    {
        var prices = new Dictionary<string, CommercialData>
        {
            ["A"] = new CommercialData("A", "EUR", "", 10, 1),
            ["B"] = new CommercialData("B", "EUR", "", 10, 1),
        };
        Action pricesUpdated = null;
        var texts = Fake<ITextAppComponent>.Of((name, _) => name == "GetText" ? "Price not found" : null);
        var core = Fake<IUserSelectionConfiguratorCore>.Of((name, args) => name switch
        {
            "get_TextAppComponent" => texts,
            "GetPrice" => prices[(string)args[0]],
            "add_PricesUpdated" => pricesUpdated += (Action)args[0],
            _ => null,
        });
        var device = new PreviewDeviceViewModel(new PreviewDevice("Station", "S1", [new PreviewArticle("A", 1), new PreviewArticle("B", 1)]), core);
        Assert.True(device.TotalPriceAvailable);

        prices["B"] = new CommercialData("B", "EUR", "", 0, 1) { PriceFound = false };
        pricesUpdated();

        Assert.False(device.TotalPriceAvailable);
    }
}
