/*
 * Tests the corrections Engine.Update makes to a BraumatModel, and the PCU rule reported by
 * UpdateOnTransactionCompleted. Area builds an area with a given server kind and planned PCU and
 * client counts, and Article builds one entry with a fixed MLFB and a count. The status service is
 * a mock, shared by every engine in a test, that records what the engine reports.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Rules;
using Moq;
using Xunit;

namespace Cyravex.Braumat.Tests;

/// <summary>
/// The corrections that Engine.Update runs, in their order, and the status rule of a completed transaction.
/// </summary>
public class EngineTests
{
    /// <summary>
    /// One mock per test instance; the last test captures each result it receives.
    /// </summary>
    private readonly Mock<IStatusCalculationService> _status = new();

    private Engine CreateEngine() => new(_status.Object, Mock.Of<ILocalizationService>());

    private static AreaModel Area(ServerKind kind, int pcus = 0, int singleClients = 0, int multiClients = 0)
    {
        var area = new AreaModel();
        area.InfrastructureModel.ServerKind = kind;
        area.InfrastructureModel.NumberPcus = pcus;
        area.InfrastructureModel.NumberClientsSingleArea = singleClients;
        area.InfrastructureModel.NumberClientsMultiArea = multiClients;
        return area;
    }

    /// <summary>
    /// Every entry has the same MLFB, so the tests tell entries apart only by their counts.
    /// </summary>
    private static ArticleModel Article(int count) => new() { Mlfb = "6AG4104-5LB21-2AP5", Count = count };

    [Fact]
    public void Order_without_hardware_keeps_its_hardware_but_its_client_counts_share_one_budget()
    {
        // This plans 30 + 10 = 40 clients against a shared budget of 32.
        var area = Area(ServerKind.Redundant, singleClients: 30, multiClients: 10);
        area.HardwareModel.Servers.Add(Article(5));
        area.SoftwareModel.SelectedOptionalMlfbs.Add("6DL5210-1DX28-2YB0");
        var model = new BraumatModel { DeliveryMode = DeliveryMode.NoHardware, Areas = { area } };

        CreateEngine().Update(model, null);

        // The multi-area clients are clamped first, to what the 30 single-area clients leave of the 32.
        Assert.Equal(2, area.InfrastructureModel.NumberClientsMultiArea);
        // 30 single-area clients fit within 32, and the multi-area clients get the remaining 32 -
        // 30 = 2.
        Assert.Equal(30, area.InfrastructureModel.NumberClientsSingleArea);
        Assert.Equal(5, area.HardwareModel.Servers.Single().Count);
        // With no hardware delivered, the server entry and the optional software are left as they
        // were.
        Assert.Equal(["6DL5210-1DX28-2YB0"], area.SoftwareModel.SelectedOptionalMlfbs);
        // Update reports no status; that is left to the completed transaction.
        _status.VerifyNoOtherCalls();
    }

    [Fact]
    public void Download_order_turns_dvd_numbers_into_download_numbers_at_the_end_of_the_list()
    {
        var model = new BraumatModel { DeliveryMode = DeliveryMode.Download };
        // One DVD number ending "2YB0" and one download number ending "2DB0".
        model.SoftwareModel.SelectedOptionalMlfbs.AddRange(["6DL5210-1GX28-2YB0", "6DL5210-1DX28-2DB0"]);

        CreateEngine().Update(model, null);

        // The "2YB0" entry is replaced by its "2DB0" form and moved behind the entry that already
        // was a download number.
        Assert.Equal(["6DL5210-1DX28-2DB0", "6DL5210-1GX28-2DB0"], model.SoftwareModel.SelectedOptionalMlfbs);
    }

    [Fact]
    public void Server_count_follows_the_server_kind_only_where_an_area_has_one_server_entry()
    {
        // A redundant area with one server entry is expected to go from count 1 to 2; an area with
        // two entries keeps both counts.
        var redundant = Area(ServerKind.Redundant);
        redundant.HardwareModel.Servers.Add(Article(1));
        var twoEntries = Area(ServerKind.Redundant);
        twoEntries.HardwareModel.Servers.AddRange([Article(1), Article(4)]);
        var model = new BraumatModel { DeliveryMode = DeliveryMode.Dvd, Areas = { redundant, twoEntries } };

        CreateEngine().Update(model, null);

        Assert.Equal(2, redundant.HardwareModel.Servers.Single().Count);
        Assert.Equal([1, 4], twoEntries.HardwareModel.Servers.Select(s => s.Count));
    }

    [Fact]
    public void Clients_stay_between_one_and_the_planned_terminals()
    {
        // This area plans 2 + 1 = 3 terminals, so its 5 clients must drop to 3; the next area's 0
        // clients must rise to 1.
        var tooMany = Area(ServerKind.Single, singleClients: 2, multiClients: 1);
        tooMany.HardwareModel.Clients.Add(Article(5));
        var none = Area(ServerKind.Single, singleClients: 2);
        none.HardwareModel.Clients.Add(Article(0));
        var model = new BraumatModel { DeliveryMode = DeliveryMode.Dvd, Areas = { tooMany, none } };

        CreateEngine().Update(model, null);

        Assert.Equal(3, tooMany.HardwareModel.Clients.Single().Count);
        Assert.Equal(1, none.HardwareModel.Clients.Single().Count);
    }

    [Fact]
    public void Completed_transaction_reports_too_many_pcus_while_an_area_holds_more_than_planned()
    {
        CalculationResult result = null;
        _status.Setup(s => s.UpdateResult(It.IsAny<IReadOnlyAccessor>(), It.IsAny<Guid>(), It.IsAny<CalculationResult>()))
            .Callback((IReadOnlyAccessor _, Guid _, CalculationResult r) => result = r);
        var area = Area(ServerKind.Redundant, pcus: 1);
        // Two PCU entries where the infrastructure plans one.
        area.HardwareModel.Pcus.AddRange([Article(1), Article(2)]);
        var model = new BraumatModel { DeliveryMode = DeliveryMode.Dvd, Areas = { area } };

        CreateEngine().UpdateOnTransactionCompleted(model, null);

        // Two PCU entries against one planned PCU are reported as an Error TooManyPcusRule.
        var rule = Assert.IsType<TooManyPcusRule>(result);
        Assert.Equal(CalculationResultType.Error, rule.ResultType);
        Assert.Equal("Braumat.Rule.TooManyPcus.Name", rule.NameTextId);

        // With one entry left, the area matches its plan, and the next report is Ok.
        area.HardwareModel.Pcus.RemoveAt(1);
        CreateEngine().UpdateOnTransactionCompleted(model, null);

        Assert.Equal(CalculationResultType.Ok, result.ResultType);
    }
}
