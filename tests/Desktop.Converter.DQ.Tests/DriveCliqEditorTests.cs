/*
 * Four tests run parts of the DRIVE-CLiQ editor on fakes that answer member calls by name. They
 * cover the hub naming helper and the hubs controller following the selected DQ adapter. They also
 * cover the additional articles controller saving an article changed in the configurator, and the
 * single-axis suitability rule for TM54F modules. The hubs test captures the controller's event
 * subscription on a real delegate, so it can raise the selection change itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DQ.UI.Backend.Controllers;
using Desktop.DQ.UI.Backend.Controllers.Suitability.SingleAxis;
using Desktop.DQ.UI.Backend.Helpers;
using Desktop.DQ.UI.Backend.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.UI.Backend.Suitability;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

/// <summary>158's DRIVE-CLiQ editor controllers and helpers, on plain input.</summary>
public class DriveCliqEditorTests
{
    [Fact]
    public void A_hub_name_template_that_starts_with_the_number_still_gives_a_default_name()
    {
        // Every translated text is the template "{0} DMC20", with the number placeholder at the
        // start.
        var globalization = Fake<ISizerGlobalization>.Of((m, _) => m == "GetTranslatedText" ? "{0} DMC20" : null);

        // There is one existing hub, "Hub A". The expected name fills the placeholder with 1.
        var name = new HubPropertyProvider(globalization).GetConsecutiveHubName(["Hub A"]);

        Assert.Equal("1 DMC20", name);
    }

    [Fact]
    public void Selecting_no_DQ_adapter_empties_the_hub_list()
    {
        var hubAdapter = Fake<IHubAdapter>.Of((m, _) => m switch
        {
            "get_Id" => "dq-1",
            "GetHubs" => new List<DriveCliqHub> { new("h1", "Hub 1", "6SL3055-0AA00-6AA1", DriveCliqHubType.DMC20, "") },
            _ => null
        });
        // selected is a captured local, so setting it to null later changes what
        // get_SelectedDQAdapter returns.
        IDriveCliqAdapter selected = Fake<IDriveCliqAdapter>.Of((m, _) => m == "get_Hub" ? hubAdapter : null);
        // This delegate only holds the controller's handler once the controller has subscribed, so
        // it is invoked only after Initialize.
        EventHandler selectionChanged = null;
        var selection = Fake<IDriveCliqSelectionManager>.Of((m, args) =>
        {
            // Add and remove calls change a real delegate, so the test can raise
            // SelectedDQAdapterChanged as the selection manager would.
            if (m == "add_SelectedDQAdapterChanged") selectionChanged += (EventHandler)args[0];
            if (m == "remove_SelectedDQAdapterChanged") selectionChanged -= (EventHandler)args[0];
            return m == "get_SelectedDQAdapter" ? selected : null;
        });
        var controller = new HubsController(selection, Fake<IDBAdapterForControlElectronics>.Of(), Fake<IHubPropertyProvider>.Of(),
            new DateTimeProvider(), Fake<IChangeObserver>.Of());
        controller.Initialize();
        Assert.Single(controller.Hubs);
        var changed = 0;
        controller.DriveCliqHubsHaveChanged += (_, _) => changed++;

        // The adapter is gone before the event fires. The controller must find no adapter, clear
        // Hubs and raise DriveCliqHubsHaveChanged exactly once.
        selected = null;
        selectionChanged(selection, EventArgs.Empty);

        Assert.Empty(controller.Hubs);
        Assert.Equal(1, changed);
    }

    [Fact]
    public void An_article_changed_through_the_configurator_keeps_its_id()
    {
        IReadOnlyList<DriveCliqAdditionalArticle> saved = null;
        // The adapter holds one article with id a-1. SaveArticles hands over the list the
        // controller writes, and saved captures it.
        var articles = Fake<IAdditionalArticleAdapter>.Of((m, args) =>
        {
            if (m == "SaveArticles") saved = (IReadOnlyList<DriveCliqAdditionalArticle>)args[0];
            return m switch
            {
                "get_Id" => "dq-1",
                "GetArticles" => new[] { new DriveCliqAdditionalArticle("6FX5002-2DC10-1AB0", new DriveCliqAdditionalArticleData("", new SZDouble(1.0), new SZDouble(1.0), "", false), "a-1") },
                _ => null
            };
        });
        var adapter = Fake<IDriveCliqAdapter>.Of((m, _) => m == "get_AdditionalArticle" ? articles : null);
        var selection = Fake<IDriveCliqSelectionManager>.Of((m, _) => m == "get_SelectedDQAdapter" ? adapter : null);
        var controller = new AdditionalArticlesController(selection, Fake<IDBAdapterForDriveCliq>.Of(),
            Fake<ISizerGlobalization>.Of((m, _) => m == "GetTranslatedText" ? "Cable" : null), new DateTimeProvider(), Fake<IChangeObserver>.Of());
        controller.Initialize();

        // The new order number has no dashes. Passing id a-1 targets the existing article.
        controller.UpdateArticleByConfigurator("6FX50022DC101BA0", null, "a-1");

        // Assert.Single proves the save held only the changed article, with its id kept, not an
        // old and a new copy.
        var article = Assert.Single(saved);
        Assert.Equal(("6FX50022DC101BA0", "a-1"), (article.OrderNumber, article.Id));
    }

    [Fact]
    public void The_TM54F_rule_applies_when_one_of_two_TM54F_is_connected()
    {
        // The control unit is connected only to tm-1. tm-2 stays unconnected and is listed in
        // UnusedEndpoints.
        var cu = new DriveCliqEndpoint("cu") { EndpointDevice = EndpointDevice.S120_CU320_2 };
        var used = new DriveCliqEndpoint("tm-1") { EndpointDevice = EndpointDevice.TM54F };
        var unused = new DriveCliqEndpoint("tm-2") { EndpointDevice = EndpointDevice.TM54F };
        // HasInvalidTM54FCombinationError is set by hand. The test checks how suitability reports
        // that flag when one of two TM54F modules is unused.
        var topology = new DQTopologyData
        {
            Endpoints = [cu, used, unused],
            Connections = [new ValidatedDriveCliqConnection(new DriveCliqConnection { ModuleEndDevice = cu, MotorEndDevice = used }, new ConnectionValidationFlags())],
            ValidationFlags = new ValidationFlags { HasInvalidTM54FCombinationError = true },
            ValidationValues = new ValidationValues { UnusedEndpoints = [unused] }
        };

        var details = new SingleAxisSuitability(topology, new SuitabilityDetailFactory()).GetDetails();

        // Single also requires the TM54F position rule to appear exactly once among the details.
        Assert.Equal(DetailStatus.Error, details.Single(x => x.DescriptionTextId == "ID_DriveCliq_Rules_TM54FPosition").Status);
    }
}
