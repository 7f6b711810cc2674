/*
 * Two checks on converter plug-in types. The line module data source must return no combi overview
 * for an axis missing from the validation result. The motor module must queue removal of its
 * stored adjusted rated power when a validation result brings none. Two DispatchProxy classes
 * stand in for the host's resolver and session storage, and the storage records every batch of
 * changes so the test can inspect them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.Converter.Infrastructure.PrintingNewGen;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Plugin.Mediator;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.PlugInTypes.Tests;

public class LineModuleDataSourceAndMotorModuleTests
{
    [Fact]
    public void LineModuleCombiOverview_IsNull_ForAnAxisThatTheValidationResultDoesNotHold()
    {
        // The only slot belongs to axis-2, so the lookup for axis-1 finds no entry; only the
        // helper argument of the data source is non-null.
        var result = new AxisValidationResult(new Dictionary<CombiSlotId, GetCombiMotorModuleDetailsResult> { [new CombiSlotId(CombiSlotType.Feed1, "axis-2")] = null });
        var helper = Fake<ILineModuleDataSourceHelper>.Of((name, _) => name == "GetAxisValidationResult" ? result : null);
        var dataSource = new LineModuleDataSource(null, null, null, helper, null, null, null, null, null, null, null, null, null, null, null);

        Assert.Null(dataSource.GetCombiOverviewDetails("axis-1"));
    }

    /// <summary>The host's resolver, as far as the motor module asks it: a logging that hands out no logger.</summary>
    public class Resolver : DispatchProxy
    {
        /// <summary>
        /// Every call returning ISizerLogging gets a fresh fake, and all other calls return null.
        /// DispatchProxy.Create derives its proxy from this class, so it needs a non-sealed type
        /// with a parameterless constructor.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args)
            => method.ReturnType == typeof(ISizerLogging) ? Fake<ISizerLogging>.Of() : null;
    }

    /// <summary>A session storage that holds nothing yet and keeps the batches written to it.</summary>
    public class EmptyStorage : DispatchProxy
    {
        public List<PersistentStorageChange> Changes { get; } = new();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // Batches are recorded first; MakeBatchChanges then falls through to the TryGetValue
            // check and returns null like every other call.
            if (method.Name == "MakeBatchChanges") Changes.AddRange((IEnumerable<PersistentStorageChange>)args[0]);
            if (method.Name != "TryGetValue") return null;
            // The third parameter is the by-ref out value. Its element type gives the default to
            // write back, and returning false reports the key as absent.
            var type = method.GetParameters()[2].ParameterType.GetElementType();
            args[2] = type.IsValueType ? System.Activator.CreateInstance(type) : null;
            return false;
        }
    }

    [Fact]
    public void MotorModuleValidationResult_WithoutAdjustedRatedPower_RemovesTheStoredOne()
    {
        var storage = DispatchProxy.Create<IPersistentStorage, EmptyStorage>();
        // The object from DispatchProxy.Create derives from EmptyStorage, so the cast through
        // object reaches its Changes list.
        var changes = ((EmptyStorage)(object)storage).Changes;
        var device = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? "mm-1" : null);
        var services = Fake<IBackendServiceContainer>.Of((name, _) => name == "get_SessionStorage" ? storage : null);
        var motorModule = new MotorModule(device, services, DispatchProxy.Create<IInstanceProvider, Resolver>(), Fake<IReadOnlyPropertyPersistence>.Of(), Fake<IGraphChangeDispatcher>.Of());

        // The result is built only from defaults and nulls. The assertion expects the motor module
        // to react by removing the adjusted rated power key from session storage.
        motorModule.SetValidationResult(new ValidateMotorModuleResult(new DimensioningStatus(), null, null, new PulseFrequencyData(),
            null, null, null, null, null, null, null, false));

        Assert.Contains(changes.OfType<PersistentStorageRemoveChange>(), change => change.Key == "AdjustedRatedPower_MoMo");
    }
}
