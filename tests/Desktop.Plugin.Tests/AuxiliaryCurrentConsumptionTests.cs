/*
 * Builds one converter consumer with a motor, two sensor modules and a hub, runs the auxiliary
 * current job over catalogue currents served by fakes, and checks how the needs are split and
 * summed. Each fake answers only the member name the job asks for and returns null for any other,
 * so the job reads its catalogue currents only from the converter database and the two providers.
 * The asserted totals follow from the numbers fed in here.
 */
using System.Collections.Generic;
using System.Threading;
using Dalrilin.CPD.Designer.Tests;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Plugin.Tests;

/// <summary>
/// The 24 V needs of a converter (the job that 190 registers for SS_GetAuxiliaryCurrentConsumption).
/// </summary>
public class AuxiliaryCurrentConsumptionTests
{
    [Fact]
    public void Converter_needs_hold_its_own_and_its_consumers_currents_and_the_totals_add_the_extra_currents()
    {
        // The list is chosen by the order number in the first argument. FC1 gives a 24V entry and
        // a Fan entry, HUB gives one entry, and any other number gives an empty list, which adds
        // nothing to the totals.
        var converterDb = Fake<IDBAdapterForFreqConv>.Of((name, args) => name == "GetAuxCurrentConsumptionsForFreqConv"
            ? (string)args[0] switch
            {
                "FC1" => new List<AuxCurrentConsumption> { new("24V", new SZDouble(1.0), new SZDouble(1.5)), new("Fan", new SZDouble(0.5), new SZDouble(0.5)) },
                "HUB" => new List<AuxCurrentConsumption> { new("24V", new SZDouble(0.2), new SZDouble(0.2)) },
                _ => new List<AuxCurrentConsumption>()
            }
            : null);
        // Ignores its arguments, so every motor query yields the same brake entry: 0.8 rated and
        // 1.0 peak.
        var motorProvider = Fake<IAuxiliaryCurrentDataProvider>.Of((name, _) => name == "GetAuxCurrentConsumption"
            ? new List<AuxCurrentConsumption> { new("Brake", new SZDouble(0.8), new SZDouble(1.0)) }
            : null);
        // Also ignores its arguments: whichever sensor module is asked about gets 0.3 rated and
        // 0.3 peak.
        var sensorProvider = Fake<IAuxiliaryCurrentDataProvider>.Of((name, _) => name == "GetAuxCurrentConsumption"
            ? new List<AuxCurrentConsumption> { new("SMC", new SZDouble(0.3), new SZDouble(0.3)) }
            : null);
        var logging = Fake<ISizerLogging>.Of((name, _) => name == "GetLogger" ? Fake<ISizerLogger>.Of() : null);
        // The job reaches the logger only through the infrastructure's SizerLogging property
        // getter.
        var job = new GetAuxiliaryCurrentConsumptionServiceJob(Fake<IServiceInfrastructure>.Of((name, _) => name == "get_SizerLogging" ? logging : null), converterDb);

        // The flag paired with each sensor module decides whether it becomes its own consumer. The
        // count of three asserted below holds only if SMC30, flagged true, is counted and SMI is
        // not.
        var consumer = new AuxPrimaryCurrentConsumer([("FC1", "")], ProductType.FrequencyConverter, null,
            [new AuxSecondaryCurrentConsumer("MOT1", "", ProductType.Motor, null)],
            [(new SmcFor24VInput { Name = "SMC30", OrderNumber = "SMC" }, true), (new SmcFor24VInput { Name = "SMI", OrderNumber = "SMI" }, false)],
            [], [new Simple24VConsumer("Hub", "HUB")]);
        var result = job.Execute(new GetAuxiliaryCurrentConsumptionInput(consumer, motorProvider, sensorProvider, new SZDouble(0.1), null),
            null, CancellationToken.None);

        var needs = result.ConsumerNeeds;
        // Only FC1's 24V entry is intrinsic, at 1.0. The Fan entry stays a separate sub-need.
        // Comparing to six places absorbs rounding in the summed doubles.
        Assert.Equal(1.0, needs.IntrinsicCurrentNeeds.RatedCurrent.Value, 6);
        Assert.Equal("Fan", Assert.Single(needs.SubConsumptionNeeds).Type);
        // Motor, the external sensor module and the hub; the sensor module in the motor is supplied with it.
        Assert.Equal(3, System.Linq.Enumerable.Count(needs.SecondaryConsumerNeeds));
        // Rated: 1.0 + 0.5 + 0.8 + 0.3 + 0.2, plus the extra 0.1; peak: 1.5 + 0.5 + 1.0 + 0.3 + 0.2.
        Assert.Equal(2.9, result.TotalRatedCurrentNeeds!.Value.Value, 6);
        Assert.Equal(3.5, result.TotalPeakCurrentNeeds!.Value.Value, 6);
    }
}
