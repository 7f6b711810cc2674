/*
 * Runs two checks on plain fakes: the arrangement adapter's repair when one axis has no position
 * properties yet, and the braking resistor controller's choice of braking modules. The braking
 * test builds the controller while the DC link has no line module, adds one afterwards and sends a
 * change notification for the DC link's id. This shows that the controller reads the line modules
 * again rather than keeping what it saw at Initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.DomainServices;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.DCLink.Tests;

/// <summary>149's arrangement repair and 150's braking module choice, on plain input.</summary>
public class ArrangementRepairAndBrakingModuleTests
{
    /// <summary>
    /// Writes go straight into the given dictionary, so the caller's dictionary shows the repaired
    /// position.
    /// </summary>
    private static ILogicalConnection Axis(string id, Dictionary<string, string> properties)
    {
        var target = Fake<IReadOnlyAccessor>.Of((name, _) => name == "get_Id" ? id : null);
        return Fake<ILogicalConnection>.Of((name, args) => name switch
        {
            "get_Target" => target,
            "GetProperty" => properties.GetValueOrDefault((string)args[0]),
            "SetProperty" => properties[(string)args[0]] = (string)args[1],
            _ => null
        });
    }

    private static Dictionary<string, string> At(int column, int row) => new()
    {
        ["DcLinkArrangementColumn"] = column.ToString(),
        ["DcLinkArrangementRow"] = row.ToString()
    };

    [Fact]
    public void An_arrangement_with_an_empty_row_is_repaired_while_a_newly_connected_axis_has_no_position_yet()
    {
        var first = At(0, 0);
        var second = At(0, 2);
        // The new axis has an empty dictionary, so both its column and row read as null; the
        // repair still has to move axis-2 from row 2 to row 1 past it.
        var connections = new[] { Axis("axis-1", first), Axis("axis-2", second), Axis("axis-new", new Dictionary<string, string>()) };
        var dcLink = Fake<IExtensibleGroup>.Of((name, args) => name switch
        {
            "GetParent" => Fake<IGroup>.Of(),
            "GetLogicalConnections" when args.Length == 1 && (Guid)args[0] == LogicalConnectionGuids.DcLinkAxisConnection => connections,
            "GetLogicalConnections" => Array.Empty<ILogicalConnection>(),
            "GetDevices" => Array.Empty<IDevice>(),
            "GetContainers" => Array.Empty<IArticleContainer>(),
            "GetGroups" => Array.Empty<IGroup>(),
            _ => null
        });

        new DcLinkArrangementAdapter().FixArrangementIfItHasIssues(dcLink);

        Assert.Equal(("0", "1"), (second["DcLinkArrangementColumn"], second["DcLinkArrangementRow"]));
    }

    [Fact]
    public void Possible_braking_modules_follow_a_line_module_added_after_the_controller_was_built()
    {
        // The DC link fake turns this list into an array on every call, so a module added later is
        // visible to the next GetLineModules.
        var lineModules = new List<ILineModule>();
        var dcLink = Fake<IDCLink>.Of((name, _) => name switch
        {
            "get_Id" => "dcl-1",
            "GetLineModules" => lineModules.ToArray(),
            "GetBrakingModules" => new List<IBrakingModule>(),
            "GetAssignedAxes" => Array.Empty<string>(),
            _ => null
        });
        // Holds the article numbers the controller passes to the database when it asks for braking
        // modules; it stays null if the controller never asks.
        string[] asked = null;
        var db = Fake<IDBAdapterForFreqConv>.Of((name, args) =>
        {
            if (name == "GetBrakingModules") asked = ((IEnumerable<string>)args[0]).ToArray();
            return null;
        });
        var dimSpecs = Fake<IDimSpecProviderFactory>.Of((name, _) => name == "Create" ? Fake<IDcLinkDimSpecProvider>.Of() : null);
        var controller = new BrakingResistorsController(Fake<IChangeObserver>.Of(), Fake<IProject>.Of(), dcLink, db, dimSpecs);
        controller.Initialize();

        // Added only after Initialize, so the controller can know of this line module only by
        // reading the DC link again on notification.
        lineModules.Add(Fake<ILineModule>.Of((name, _) => name switch
        {
            "get_Id" => "lm-1",
            "GetArticles" => new[] { new ArticleWithQuantity("6SL31307TE216AA4", ArticleType.PrimaryProduct) },
            _ => null
        }));
        ((IChangeNotifiable)controller).Notify(new HashSet<OccurredNotifications> { new("dcl-1", new HashSet<int> { 80022 }) });
        // Asking for possible braking modules is what makes the controller query the database with
        // the line module's articles.
        controller.GetPossibleBrakingModules();

        Assert.Equal(new[] { "6SL31307TE216AA4" }, asked);
    }
}
