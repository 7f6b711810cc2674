/*
 * Works out which device endpoints still have free ports for the connection being edited, and
 * filters candidate partners for each end of that connection. The constructor sets up the
 * free-port sequence, leaving out the current connection so its own ports stay selectable, and
 * records the main control unit id that the NX rule needs. Each filter method looks up the chosen
 * endpoint, then checks it against every available endpoint and drops invalid pairings.
 */
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.DQ.UI.Backend.Models;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Extensions;

namespace Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;

public sealed class DevicePortSelectorController : IDevicePortSelectorController
{
    private readonly string _mainControlUnitId;

    public IEnumerable<DriveCliqEndpoint> AvailableEndpointsAndPorts { get; }

    public DevicePortSelectorController(DevicePortSelectorData inputData)
    {
        ArgumentNullException.ThrowIfNull(inputData);
        
        _mainControlUnitId = inputData.Endpoints.GetMainControlUnit()?.Id;
        
        // The property holds the deferred iterator, so the port filtering runs again on each
        // enumeration; each filter method enumerates it twice.
        AvailableEndpointsAndPorts = GetAvailableEndpointsAndPorts(inputData);
    }
    
    public void Initialize() { }

    public void Deinitialize() { }

    private static IEnumerable<DriveCliqEndpoint> GetAvailableEndpointsAndPorts(DevicePortSelectorData inputData)
    {
        // Leaving out the edited connection means that if it uses port 2 of endpoint A, that port
        // is still offered.
        var relevantConnections =
            inputData.Connections
                .Where(x => x.Id != inputData.CurrentConnection?.Id);

        var portStateHelper = new DriveCliqPortStateHelper(inputData.Endpoints, relevantConnections);

        foreach (var endpoint in inputData.Endpoints)
        {
            // A port is kept only if it is neither reserved nor predefined and no other connection
            // uses it on this endpoint.
            var dqPorts =
                endpoint.Ports
                    .Where(dqPort =>
                        !portStateHelper.IsReservedPort(endpoint.Id, dqPort.Port) &&
                        !portStateHelper.IsPredefinedPort(endpoint.Id, dqPort.Port) &&
                        !relevantConnections.Any(c => c.HasEndpointWithIdAndPort(endpoint.Id, dqPort.Port)))
                    .ToArray();

            if (dqPorts.Any())
            {
                // Yields a copy of the endpoint that carries only its free ports; endpoints
                // without any free port are skipped.
                yield return endpoint with { Ports = dqPorts };
            }
        }
    }

    public IEnumerable<DriveCliqEndpoint> GetFilteredModuleEndsForMotorEnd(string motorEndId)
    {
        // Null when the id is not available; both combination checks then return false, so only
        // the self and encoder checks filter.
        var motorEnd = AvailableEndpointsAndPorts.FirstOrDefault(x => x.Id == motorEndId);

        foreach (var endpoint in AvailableEndpointsAndPorts)
        {
            // Motor encoders are never offered as module ends.
            if (Equals(endpoint, motorEnd) ||
                endpoint.IsMotorEncoder() ||
                IsOneOfThemMotorEncoderInInvalidCombination(endpoint, motorEnd) ||
                IsOneOfThemNxInInvalidCombination(endpoint, motorEnd))
            {
                continue;
            }

            yield return endpoint;
        }
    }

    public IEnumerable<DriveCliqEndpoint> GetFilteredMotorEndsForModuleEnd(string moduleEndId)
    {
        var moduleEnd = AvailableEndpointsAndPorts.FirstOrDefault(x => x.Id == moduleEndId);

        foreach (var endpoint in AvailableEndpointsAndPorts)
        {
            if (Equals(moduleEnd, endpoint) ||
                IsOneOfThemMotorEncoderInInvalidCombination(moduleEnd, endpoint) ||
                IsOneOfThemNxInInvalidCombination(moduleEnd, endpoint))
            {
                continue;
            }

            yield return endpoint;
        }
    }

    /// <summary>
    /// Two motor encoders are never paired. An encoder paired with a motor module or frequency
    /// converter is allowed only when both are in the same group; every other pairing passes this
    /// check.
    /// </summary>
    private static bool IsOneOfThemMotorEncoderInInvalidCombination(DriveCliqEndpoint moduleEnd,
        DriveCliqEndpoint motorEnd)
    {
        if (moduleEnd == null || motorEnd == null)
        {
            return false;
        }

        if (moduleEnd.IsMotorEncoder() && motorEnd.IsMotorEncoder())
        {
            return true;
        }

        if (moduleEnd.IsMotorEncoder() && motorEnd.EndpointDevice.IsMotorModuleOrFrequencyConverter() ||
            moduleEnd.EndpointDevice.IsMotorModuleOrFrequencyConverter() && motorEnd.IsMotorEncoder())
        {
            return !moduleEnd.AreInSameGroup(motorEnd);
        }

        return false;
    }

    private bool IsOneOfThemNxInInvalidCombination(DriveCliqEndpoint moduleEnd, DriveCliqEndpoint motorEnd)
    {
        if (moduleEnd == null || motorEnd == null)
        {
            return false;
        }

        if (moduleEnd.EndpointDevice == EndpointDevice.NX ||
            motorEnd.EndpointDevice == EndpointDevice.NX)
        {
            // When either side is NX, the pairing is valid only if one side is the main control
            // unit; for example, two NX endpoints where neither is the main unit are rejected.
            return moduleEnd.Id != _mainControlUnitId && motorEnd.Id != _mainControlUnitId;
        }

        return false;
    }
}
