/*
 * Checks that the frequency converter validation strategy, once registered for events, treats a
 * notification on its axis as needing a new calculation. The axis fake answers only its id and
 * GetFrequencyConverter, so the strategy has to reach the converter through that call.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.Infrastructure.Broker.FrequencyConverter.ValidateFreqConv;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Brokers.Tests;

public class ValidateFreqConvBrokerTests
{
    [Fact]
    public void FreqConvStrategy_RebindsToTheAxisFrequencyConverter_WhenTheAxisReportsAConverterChange()
    {
        var freqConv = Fake<IFrequencyConverter>.Of((name, _) => name == "get_Id" ? "fc1" : null);
        // The axis has no generic converter to hand out; only its frequency converter is set.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetFrequencyConverter" => freqConv,
            _ => null
        });
        var strategy = new ValidateFreqConvBrokerStrategy(Fake<IChangeObserver>.Of(), axis, null, null, null, null, null);
        // RegisterForEvents runs before Notify, so the strategy is already listening when the axis
        // notification arrives.
        strategy.RegisterForEvents();

        strategy.Notify(new HashSet<OccurredNotifications> { new("ax1", new HashSet<int> { 20003 }) });

        Assert.True(strategy.IsCalculationNecessary());
    }
}
