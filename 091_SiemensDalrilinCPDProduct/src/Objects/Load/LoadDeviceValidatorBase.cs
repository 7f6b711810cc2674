/*
 * Base for load device validators that react to graph changes and publish device status results.
 * OnChange hands the graph and its change set to ValidateElectricalLoadDevices, and each derived
 * class validates a single load in ValidateElectricalLoadDevice. The status service and graph
 * helper come from the constructor, and the standard object is created per instance. Shared
 * helpers build the not-loadable and not-valid results, reset the infeed-voltage-changed status,
 * and find loads linked to a power supply device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public abstract partial class LoadDeviceValidatorBase<TStandard>
    where TStandard : IStandard, new()
{
    protected readonly IStatusCalculationService m_StatusCalculationService;
    protected readonly IGraphHelper m_GraphHelper;
    
    /// <summary>
    /// Every change notification goes through this method, so an override that skips the base call
    /// also skips load validation.
    /// </summary>
    public virtual void OnChange(IGraph graph, GraphChangeSet changes)
    {
        ValidateElectricalLoadDevices(graph, changes);
    }

    protected abstract void ValidateElectricalLoadDevice(IGraph graph, IReadOnlyDevice electricalLoadDevice);

    protected LoadDeviceValidatorBase(IStatusCalculationService statusCalculationService, IGraphHelper graphHelper)
    {
        m_StatusCalculationService = statusCalculationService;
        m_GraphHelper = graphHelper;
    }

    /// <summary>
    /// The new() constraint on TStandard lets each validator build its own standard object when it
    /// is constructed.
    /// </summary>
    protected readonly TStandard m_Standard = new TStandard();

    /// <summary>
    /// Scans every device in the helper's current graph and keeps those whose associated-SITOP
    /// property matches the given device's Id. A null device compares each property against null.
    /// </summary>
    protected IEnumerable<IReadOnlyDevice> GetElectricalLoadFromRemovedSitop(IReadOnlyDevice powerSupplyDevice)
    {
        var removedSitops = Enumerable.Empty<IReadOnlyDevice>();

        var sitopOfLoads = m_GraphHelper.Graph.GetDevices()
            .Where(x => ((IReadOnlyPropertyContainer)x).GetProperty(Constants.AssociatedSitopIdKey) == powerSupplyDevice?.Id);
            
        return removedSitops.Concat(sitopOfLoads);
    }

    protected static DeviceStatusResult GetLoadNotLoadableResult()
    {
        return new DeviceStatusResult("LoadNotLoadableErrorTitle", "LoadNotLoadableErrorMessage", CalculationResultType.Error);
    }

    /// <summary>
    /// Info-level result whose navigation callback takes the user to the offending load device.
    /// </summary>
    public static DeviceStatusResult GetLoadNotValidResult(IReadOnlyDevice electricalLoadDevice)
    {
        return new DeviceStatusResult("LoadPropsNotValidWarningTitle", "LoadPropsNotValidWarningMessage", CalculationResultType.Info)
        {
            NavigationCallback = (INavigationService navigationService) => { navigationService.Navigate(electricalLoadDevice); }
        };
    }

    protected void ResetInfeedSettingsChangedStatusToOk(IReadOnlyDevice electricalLoadDevice)
    {
        // Overwrites the status under the infeed-voltage-changed id with Ok, which clears any
        // earlier result stored there.
        m_StatusCalculationService.UpdateResult(electricalLoadDevice, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), DeviceStatusResult.Ok);
    }
}
