using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Axis.PlugIn.Types.Portfolio;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Axis.Tests;

/// <summary>
/// 100's axis adapter: 096's axis-voltage broker hands the result of the shared voltage service (VS_CalculateAxisVoltage)
/// to the axis's portfolio settings, which write it into the session storage in one batch; 100's change-set observer,
/// which 190 registers as IAxisChangeSetObserver, turns that batch into the DC-link voltage notification its listeners
/// (101, 104) register for, and the adapter reads the voltage back for the next service call.
/// (The whole Axis needs WPF's globalization at construction, which can't load here; its portfolio settings can.)
/// </summary>
public class AxisAdapterTests
{
    /// <summary>A session storage that keeps its values and records each change as the host reports it.</summary>
    internal static IPersistentStorage Storage(List<PersistentStorageChange> changes)
    {
        var values = new Dictionary<(string, string), object>();
        return Fake<IPersistentStorage>.Of((name, args) =>
        {
            switch (name)
            {
                case "MakeBatchChanges":
                    foreach (var change in (IEnumerable<PersistentStorageChange>)args[0])
                    {
                        changes.Add(change);
                        if (change is PersistenStorageValueChange set)
                            values[(change.BusinessObjectId, set.Key)] = set.Value;
                        else if (change is PersistentStorageRemoveChange remove)
                            values.Remove((change.BusinessObjectId, remove.Key));
                    }
                    return null;
                case "TryGetValue" when args.Length == 3 && args[0] is IReadOnlyAccessor accessor:
                    if (!values.TryGetValue((accessor.Id, (string)args[1]), out var stored))
                        return false;
                    args[2] = stored;
                    return true;
                default:
                    return null;
            }
        });
    }

    [Fact]
    public void PortfolioSettings_CarryTheServiceVoltages_IntoStorage_TheDcLinkVoltageNotification_AndBack()
    {
        var changes = new List<PersistentStorageChange>();
        var group = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name == "get_Id" ? "axis-1" : null);
        IPortfolioSettings settings = new PortfolioSettings(group, Storage(changes), null, null, null, null,
            Fake<IReadOnlyPropertyPersistence>.Of());

        settings.SetCalculatedVoltages(600.0, 540.0, null);

        // 190's container creates the internal observer behind its interface; the test does the same.
        var observer = (IAxisChangeSetObserver)Activator.CreateInstance(
            typeof(PortfolioSettings).Assembly.GetType("Desktop.Axis.PlugIn.Types.Observer.AxisChangeSetObserver")!);
        var notification = Assert.Single(observer.CheckStorageChanges(changes.ToArray()));
        Assert.Equal("axis-1", notification.ObjectId);
        Assert.Equal(new[] { 20115 }, notification.GetNotificationIds());
        Assert.Equal(600.0, settings.GetCalculatedDcLinkVoltage());
    }
}
