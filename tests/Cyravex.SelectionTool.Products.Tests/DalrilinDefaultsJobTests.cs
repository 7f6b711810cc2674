/*
 * Checks control-panel defaults in three independent tests that share no state. The first builds
 * the global settings graph from its factory, runs every triggered action on it and then reads the
 * IEC and UL installation-altitude options back through StructureHelper. The other two build a
 * MainCircuitEnvironment over a mocked solution graph and read its load, infeed and feeder
 * defaults, once directly and once through the infeed settings created from them.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core;
using Cyravex.Talnedor.Product.Dalrilin.MainCircuit;
using Cyravex.Plugin.Product.ElectricalSettings;
using Moq;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Xunit;
using IecUtilizationCategory = Cyravex.Plugin.Product.LoadFeeder.IecUtilizationCategory;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The control-panel defaults: the global settings pages fill every empty option with the host's default (016), and a
/// project without stored defaults hands those defaults to the control-panel designer (085).
/// </summary>
public class DalrilinDefaultsJobTests
{
    [Fact]
    public void TheSettingsPagesFillTheIecAltitudeWithTheValueTheyOffer()
    {
        var factory = new GlobalSettingsFactory();
        var model = factory.CreateRootGraph();

        // The assertions below read the options only after every triggered action has run on the
        // model, each called with an empty argument list.
        foreach (var action in factory.TriggeredActions)
        {
            action.Execute(model, []);
        }

        var altitude = StructureHelper.GetFeederDefaultsIecInstallationAltitudeOption(model);
        // The IEC option must hold exactly the 1000 entry, while the UL option is only required to
        // hold one of the values it offers.
        Assert.Equal("ElectricalSettings.InstallationAltitudesIec.1000", altitude.Value);
        Assert.Contains(altitude.Value, altitude.AvailableValues);
        var ulAltitude = StructureHelper.GetFeederDefaultsUlInstallationAltitudeOption(model);
        Assert.Contains(ulAltitude.Value, ulAltitude.AvailableValues);
    }

    [Fact]
    public void AProjectWithoutStoredLoadDefaultsGivesTheDesignerItsUtilizationCategory()
    {
        // Mock.Of gives a graph whose members return Moq defaults, so nothing stored in the graph
        // supplies these defaults.
        var environment = new MainCircuitEnvironment(Mock.Of<ISolutionGraph>());

        Assert.Equal(IecUtilizationCategory.AC3, new LoadDefaultsIecHelper(environment.LoadDefaultsIec).UtilizationCategory);
        Assert.Equal(Cyravex.Plugin.Product.LoadFeeder.SystemConfiguration.NeutralEarthedStar, new Siemens.Dalrilin.CPD.InfeedDefaultsIecHelper(environment.InfeedDefaultsIec).SystemConfiguration);
    }

    [Fact]
    public void FeederDefaultsAbove1000MetresGiveANewInfeedTheHigherAltitude()
    {
        var environment = new MainCircuitEnvironment(Mock.Of<ISolutionGraph>());
        var feederDefaults = environment.FeederDefaultsIec;
        feederDefaults.InstallationAltitude = InstallationAltitudeIec.GreaterThan1000M;

        // The feeder defaults were changed before this call, so the expected 2000 follows from the
        // above-1000 m altitude set on them.
        var settings = SerializableInfeedIecSettings.CreateFromGlobalDefaults(environment.InfeedDefaultsIec, feederDefaults);

        Assert.Equal(2000, settings.MaximumInstallationAltitude);
    }
}
