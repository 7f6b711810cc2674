using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.DCLink.Infrastructure.Broker.CalculatePowerDataBroker;
using Desktop.DCLink.Infrastructure.Broker.ValidateDcLink24VGroups;
using Desktop.DCLink.Infrastructure.Rules;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Desktop.DCLink.PlugIn.Types.Observer;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.DCLink.Tests;

/// <summary>
/// 149's DC link adapter as 191's project creates it, on a DC link group with its 24 V device: 144's brokers write
/// their states and results through it into the session storage, 149's change-set observer (190 registers it as
/// IDcLinkChangeSetObserver) turns the storage changes into the DC link's notifications, the adapter reads them back,
/// and 148's rules (from 148's rule provider) publish the status of a wrong configuration.
/// </summary>
public class DcLinkAdapterAndRulesTests
{
    private readonly Dictionary<(string, string), object> _values = new();
    private readonly List<PersistentStorageChange> _changes = new();
    private readonly IPersistentStorage _storage;
    private readonly IReadOnlyExtensibleGroup _dcLinkGroup;
    private readonly Desktop.DCLink.PlugIn.Types.DCLink _dcLink;

    public DcLinkAdapterAndRulesTests()
    {
        _storage = SessionStorage.Create(_values, _changes);
        var device24V = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "dc-link-24v",
            "get_DeviceType" => DCLink24VDeviceType.GetInstance(),
            _ => null
        });
        _dcLinkGroup = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => "dc-link-1",
            "GetDevices" => new[] { device24V },
            _ => null
        });
        var services = Fake<IBackendServiceContainer>.Of((name, _) => name == "get_SessionStorage" ? _storage : null);
        _dcLink = new Desktop.DCLink.PlugIn.Types.DCLink(_dcLinkGroup, services, null, null, null, null, null, null, null, null, null);
    }

    [Fact]
    public void DcLink_CarriesThePowerDataStateFromItsBroker_IntoStorage_ItsNotification_AndBack()
    {
        var broker = new CalculatePowerDataBrokerStrategy(null, null, _dcLink, null, null, null, null);

        broker.SetValidationState(ValidationState.Pending);

        var notification = Assert.Single(new DcLinkChangeSetObserver().CheckStorageChanges(_changes.ToArray()));
        Assert.Equal("dc-link-1", notification.ObjectId);
        Assert.Equal(new[] { 80004 }, notification.GetNotificationIds());
        Assert.Equal(ValidationState.Pending, _dcLink.GetValidationStateForPowerData());
        // While the power data is pending, the DC link as a whole is pending (150's arrangement waits for it) ...
        Assert.Equal(ValidationState.Pending, _dcLink.GetCommonValidationState());

        // ... a failed input outweighs it, and only when every input is done is the DC link done.
        _dcLink.SetValidationState(ValidationState.Failed);
        Assert.Equal(ValidationState.Failed, _dcLink.GetCommonValidationState());
        _dcLink.SetValidationState(ValidationState.Done);
        _dcLink.SetValidationStateForPowerData(ValidationState.Done);
        _dcLink.SetValidationStateForDcLinkPowerSuitability(ValidationState.Done);
        Assert.Equal(ValidationState.Done, _dcLink.GetCommonValidationState());
    }

    [Fact]
    public void A24VGroupAboveItsCurrentLimit_RaisesTheCurrentLimitError_AndAGoodOneClearsIt()
    {
        var rule = new DCLinkRuleProvider(null).StorageTriggeredRules.OfType<Desktop.DCLink.Infrastructure.Rules.DcLink24V.DcLink24VCurrentLimitExceeded>().Single();
        var published = new List<(string Id, CalculationResult Result)>();
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult")
                published.Add(((string)args[0], (CalculationResult)args[2]));
            return null;
        });
        var broker = new ValidateDcLink24VGroupsBrokerStrategy(_dcLink, null, null, null, null);

        // 25 A on one 24 V group: more than the 20 A a group may carry.
        broker.SetValidationResult(Result(Consumer(25.0)));
        Assert.True(rule.When(_changes));
        rule.Then(status, _storage, null, _changes);

        var (id, result) = Assert.Single(published);
        Assert.Equal("dc-link-1", id);
        Assert.Equal(CalculationResultType.Error, result.ResultType);
        Assert.Equal("Sizer_ID_DcLink24V_Busbar_Exceeds_Limit", result.DescriptionTextId);

        _changes.Clear();
        broker.SetValidationResult(Result(Consumer(5.0)));
        rule.Then(status, _storage, null, _changes);
        Assert.Equal(CalculationResultType.Ok, published.Last().Result.ResultType);
    }

    /// <summary>The session storage that the host hands in: values by (object id, key), each write recorded as a change.</summary>
    public class SessionStorage : DispatchProxy
    {
        private Dictionary<(string, string), object> _values;
        private List<PersistentStorageChange> _changes;

        public static IPersistentStorage Create(Dictionary<(string, string), object> values, List<PersistentStorageChange> changes)
        {
            var storage = Create<IPersistentStorage, SessionStorage>();
            ((SessionStorage)(object)storage)._values = values;
            ((SessionStorage)(object)storage)._changes = changes;
            return storage;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            var accessor = args.Length > 0 ? args[0] as IReadOnlyAccessor : null;
            string id = accessor?.Id ?? args.ElementAtOrDefault(0) as string;
            switch (method.Name)
            {
                case "SetValue":
                    _values[(id, (string)args[1])] = args[2];
                    _changes.Add(PersistentStorageChange.SetValue(accessor, (string)args[1], args[2]));
                    return null;
                case "TryGetValue":
                    var type = method.GetParameters()[2].ParameterType.GetElementType();
                    bool found = _values.TryGetValue((id, (string)args[1]), out var stored);
                    args[2] = found ? (type.IsEnum ? Enum.ToObject(type, stored) : stored)
                                    : (type.IsValueType ? Activator.CreateInstance(type) : null);
                    return found;
                default:
                    return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }
    }

    private static DcLink24VConsumer Consumer(double consumption)
        => new() { Name = "group-1", ConsumerGroupId = "group-1", OwnConsumption = consumption };

    private static ValidateDcLink24VGroupsResult Result(DcLink24VConsumer group)
        => new()
        {
            GroupCurrents = new[] { group.ToDcLinkSuitability() },
            TerminalAdapterSuitability = TerminalAdapterSuitability.Irrelevant,
            DevicesWithoutConnector = [],
            TerminalAdaptersCountResult = ValidationResult.Irrelevant
        };
}
