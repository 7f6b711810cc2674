using Cyravex.Base.Rules;
using Cyravex.Base.Services;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Platform.Services;
using Cyravex.SelectionTool.Platform.Services.FeatureServiceJson;
using Cyravex.SelectionTool.Platform.TstEcadExport.Core;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// The feature modes as the shell (267) joins them: 077's FeatureService over FeaturesModesFromJson, reading the
/// features.json that the shell ships in its data folder; and the rules that the shell's start loads over them.
/// </summary>
[Collection("ServiceLocator")]
public class FeatureModesJobTests
{
    [Fact]
    public async Task TheShippedFeatureConditionsLoadAndAFeatureWithoutConditionsHasItsDefaultMode()
    {
        var service = ShellFeatureService();

        // The shell's start refreshes the storage; the ECAD contingent asks for its mode.
        await service.RefreshAsync();

        Assert.Same(TstEcadContingentFeature.DefaultMode, service.GetMode(TstEcadContingentFeature.Instance));
    }

    [Fact]
    public void TheRulesLoadAsTheShellLoadsThemWithTheRulePrototypeOff()
    {
        var manager = new RulesManager();
        ServiceLocator.SetLocatorProvider(() => new Locator(new() { [typeof(IRulesManager)] = manager, [typeof(IEditionsService)] = Mock.Of<IEditionsService>() }));
        typeof(FeatureFlags).GetProperty(nameof(FeatureFlags.Service))!.SetValue(null, ShellFeatureService());

        manager.Add(new RulesLoader(Mock.Of<IConfiguration>(), Mock.Of<IProductService>()));
        var engine = new RulesEngine();
        manager.AddToRulesEngine(engine);

        Assert.Equal(RulesLoader.InitialGeneralRulesNamespace, engine.Groups.First().Name);
        Assert.Same(RulePrototypeFeature.DisabledMode, FeatureFlags.Service.GetMode(RulePrototypeFeature.Instance));
        Assert.Same(NewRuleEngineCatalogFilterFeature.DisabledMode, FeatureFlags.Service.GetMode(NewRuleEngineCatalogFilterFeature.Instance));
    }

    /// <summary>
    /// The feature service over the shell's data folder (App.config: DataPath data, FeatureConditionsFile data\features.json), the
    /// setting relative as the shell gives it, in a working folder (the test's) that is not the program's.
    /// </summary>
    private static FeatureService ShellFeatureService()
    {
        var shell = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(shell.FullName, "267_CyravexSelectionToolMainUIModule")))
        {
            shell = shell.Parent ?? throw new DirectoryNotFoundException("267_CyravexSelectionToolMainUIModule");
        }

        var folder = Path.Combine(shell.FullName, "267_CyravexSelectionToolMainUIModule");
        var configuration = Mock.Of<IConfiguration>(c => c.DataFolderPath == "data" && c.FeatureConditionsFile == Path.Combine("data", "features.json"));
        return new FeatureService(new FeaturesModesFromJson(configuration, Mock.Of<IAppAssemblyService>(a => a.AssemblyDirectory == folder)));
    }
}
