/*
 * Checks several desktop backend helpers with in-memory fakes. The update context handler must
 * recover after an exception, and a validation-triggered rule must skip ids missing from the
 * graph. The messenger must tolerate a subscribe during delivery, and storing empty numeric and
 * text filter values must remove earlier ones. Article updates must contain no null entries, and a
 * group without a group type must not count as a sizer group. PropertyContainer stands in for
 * persistent properties as a plain dictionary.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.Messenger;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Shared.Services.Tests;

public class DesktopCommonBackendTests
{
    private sealed class PropertyContainer : IPropertyContainer
    {
        /// <summary>
        /// Missing keys read as null, and setting an existing key overwrites it, so a second store
        /// replaces the first.
        /// </summary>
        private readonly Dictionary<string, string> _properties = new();
        public IEnumerable<KeyValuePair<string, string>> GetAllProperties() => _properties;
        public string GetProperty(string key) => _properties.TryGetValue(key, out var value) ? value : null;
        public void RemoveProperty(string key) => _properties.Remove(key);
        public void SetProperty(string key, string value) => _properties[key] = value;
    }

    private sealed class PendingRule : ValidationTriggeredRuleBase
    {
        public override string Name => "Pending";
        public override Guid[] DeviceorGroupTypeGuid => [];
        public override ExtensibleGroupType? ExtGroupType => null;
        public override Guid RuleId => Guid.Empty;
        public override IReadOnlyList<string> RelevantStoragePropertyNames => [];
        /// <summary>
        /// Every business object is reported pending, which leads the rule to call SetPending.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId) => ValidationState.Pending;
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState) => null;
    }

    private sealed class Ping : MessageBase
    {
    }

    private sealed class Client(Action onMessage) : IMessageClient<Ping>
    {
        /// <summary>
        /// The id is fixed at construction so the test can address this client in Send.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
        public void HandleMessage(Guid sender, Ping messagePayload) => onMessage();
    }

    [Fact]
    public void Handler_recovers_after_an_update_action_throws()
    {
        var handler = new ControllerUpdateContextHandler();

        // The update action throws, and the handler must leave its nesting state as it was before
        // the call.
        Assert.Throws<InvalidOperationException>(() => handler.HandleViewModelCommand(() => throw new InvalidOperationException(), null, "Failing"));
        // After the failure the nesting check still works, and a new command at the root still
        // runs its update.
        Assert.Throws<InvalidOperationException>(() => handler.HandleViewModelPropertySetter(
            () => handler.HandleViewModelCommand(null, null, "Nested"), null, "Outer"));

        var ran = false;
        handler.HandleViewModelCommand(() => ran = true, null, "Next");
        Assert.True(ran);
    }

    [Fact]
    public void Rule_skips_an_id_that_is_no_longer_in_the_graph_and_updates_the_rest()
    {
        var pending = new List<string>();
        var service = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            // Records each id the rule marks pending, where args[0] is the business object id.
            if (name == nameof(IStatusCalculationService.SetPending)) pending.Add((string)args[0]);
            return null;
        });
        var graph = Fake<IReadOnlyGraph>.Of((name, args) =>
            name == nameof(IReadOnlyGraph.GetDevice) && (string)args[0] == "device" ? Fake<IReadOnlyDevice>.Of() : null);

        new PendingRule().UpdateRelevantBusinessObjectResult(service, Fake<IPersistentStorage>.Of(), graph, ["removed", "device"]);

        // removed is skipped without failing, and device is still updated.
        Assert.Equal(["device"], pending);
    }

    [Fact]
    public void Send_delivers_while_the_handler_subscribes_another_client()
    {
        var messenger = new Messenger();
        var late = new Client(() => { });
        // The first client subscribes another while its own message is being delivered, so Send
        // must cope with the subscriber set changing mid-delivery.
        var first = new Client(() => messenger.Subscribe(late));
        messenger.Subscribe(first);

        messenger.Send(Guid.Empty, first.Id, new Ping());

        // Keeps late reachable until after Send, so it cannot be collected while the test runs.
        GC.KeepAlive(late);
    }

    [Fact]
    public void Storing_a_numeric_value_without_domain_value_drops_the_old_value()
    {
        var container = new PropertyContainer();
        // A value of 5 is stored first so there is an old property to remove.
        SerializationHelperCommons.StoreNumericInputValueWaInFarigh(container, "Key", new NumericInputValue(new SZDouble(5, 3), UnitId.Millimeter, UnitGroupId.l, null, null));
        // The second store has no domain value, and the restore must not bring back the earlier 5.
        SerializationHelperCommons.StoreNumericInputValueWaInFarigh(container, "Key", new NumericInputValue(null, UnitId.Millimeter, UnitGroupId.l, null, null));

        Assert.Null(SerializationHelperCommons.RestoreNumericInputValue(container, "Key", UnitGroupId.l, null, null).DomainValue);
    }

    [Fact]
    public void Storing_filters_again_drops_a_cleared_pure_text_value()
    {
        var container = new PropertyContainer();
        FilterSerializationHelper.StoreFilters(container, null, null, [new PureTextFilterCriteria("Id", "abc")]);
        // An empty text replaces abc, and restoring then gives null rather than the old abc.
        FilterSerializationHelper.StoreFilters(container, null, null, [new PureTextFilterCriteria("Id", "")]);

        Assert.Null(FilterSerializationHelper.RestoreFilters(container).PureTextFilter[0].TextValue);
    }

    [Fact]
    public void Drive_system_without_inverter_mounting_sends_no_null_article()
    {
        // Only the motor id is answered. With no inverter data, the strategy must leave that
        // article out rather than add null.
        var motor = Fake<IReadOnlyMotor>.Of((name, _) => name == "get_Id" ? "motor" : null);
        var strategy = new UpdateArticlesControllerStrategy(motor, null, null, true, false)
        {
            MotorArticleInput = [Fake<ICreateUpdateableArticleInput>.Of()],
        };

        Assert.DoesNotContain(null, strategy.GetInputData().ListOfArticles);
    }

    [Fact]
    public void Group_without_group_type_is_no_sizer_group()
    {
        // An empty fake returns no group type, and such a group does not count as a sizer
        // extensible group.
        Assert.False(ProjectTreeHelper.IsSizerExtensibleGroup(Fake<IReadOnlyExtensibleGroup>.Of()));
    }
}
