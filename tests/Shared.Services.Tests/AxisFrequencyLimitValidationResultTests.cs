/*
 * Checks that an axis frequency limit result with no axes survives a serialization round trip,
 * both as the service job produces it and after Clone. ReadBack fills a SerializationInfo with
 * GetObjectData and rebuilds the object through its serialization constructor.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Shared.Services.Tests;

public class AxisFrequencyLimitValidationResultTests
{
    /// <summary>Writes the result and reads it back through its serialization constructor, as the
    /// control unit's stored validation result is read.</summary>
    private static AxisFrequencyLimitValidationResult ReadBack(AxisFrequencyLimitValidationResult result)
    {
        var info = new SerializationInfo(typeof(AxisFrequencyLimitValidationResult), new FormatterConverter());
        result.GetObjectData(info, default);
        // The constructor is non-public, so it is reached by reflection with instance and
        // non-public binding flags.
        return (AxisFrequencyLimitValidationResult)Activator.CreateInstance(typeof(AxisFrequencyLimitValidationResult),
            BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info, default(StreamingContext) }, null);
    }

    [Fact]
    public void A_frequency_limit_result_without_axes_and_its_clone_read_back_as_stored()
    {
        var logging = Fake<ISizerLogging>.Of((_, _) => Fake<ISizerLogger>.Of());
        // Only the logging property is answered, so the job can create a logger. Every other
        // infrastructure member returns null.
        var infrastructure = Fake<IServiceInfrastructure>.Of((name, _) => name == "get_SizerLogging" ? logging : null);
        var job = new AxisFrequencyLimitValidationServiceJob(infrastructure, Fake<IDBAdapterForControlElectronics>.Of());
        // A null input produces a result whose axis list is empty, not null.
        var result = job.Execute(null, null, CancellationToken.None);

        Assert.Empty(ReadBack(result).AxisValidations);
        Assert.Empty(ReadBack(result.Clone()).AxisValidations);
    }
}
