using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Load.PlugIn.Types;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Backend.Tests;

/// <summary>
/// 170's load group adapter: the load broker (166 CreateLoadCycleDataBrokerStrategy) writes the discretization state
/// through ILoadGroup into the session storage; 170's change-set observer, which 190 registers as
/// ILoadGroupChangeSetObserver, turns that storage change into the load group's notification for the axis, and the
/// adapter reads the state back.
/// </summary>
public class LoadAdapterTests
{
    [Fact]
    public void LoadGroup_CarriesTheDiscretizationState_IntoStorage_ItsNotification_AndBack()
    {
        var values = new Dictionary<(string, string), object>();
        var changes = new List<PersistentStorageChange>();
        var storage = Fake<IPersistentStorage>.Of((name, args) =>
        {
            if (args.Length < 2 || args[0] is not IReadOnlyAccessor accessor)
                return null;
            switch (name)
            {
                case "SetValue":
                    values[(accessor.Id, (string)args[1])] = args[2];
                    changes.Add(PersistentStorageChange.SetValue(accessor, (string)args[1], args[2]));
                    return null;
                case "TryGetValue":
                    if (!values.TryGetValue((accessor.Id, (string)args[1]), out var stored))
                        return false;
                    args[2] = args[2] is Enum ? Enum.ToObject(args[2].GetType(), stored) : stored;
                    return true;
                default:
                    return null;
            }
        });
        var axis = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name == "get_Id" ? "axis-1" : null);
        ILoadGroup loadGroup = new LoadGroup(axis, null, storage, Fake<IInstanceProvider>.Of());

        loadGroup.SetValidationStateForDiscretization(ValidationState.Failed);

        var notification = Assert.Single(new LoadGroupChangeSetObserver().CheckStorageChanges(changes.ToArray()));
        Assert.Equal("axis-1", notification.ObjectId);
        Assert.Equal(new[] { (int)LoadGroupDataChangeFlags.LoadGroupDiscretizationState }, notification.GetNotificationIds());
        Assert.Equal(ValidationState.Failed, ((LoadGroup)loadGroup).GetValidationStateForDiscretization());
    }
}
