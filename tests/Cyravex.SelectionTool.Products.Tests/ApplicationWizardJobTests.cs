using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Data;
using Cyravex.Product.ApplicationWizard.Modules.Configurator;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.ServiceLocation;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The application wizard (270): its engine as the device module builds it, with two controllers that keep the types
/// each was given. (The module's pages create plug-in commands, which need the host's graph accessors.)
/// </summary>
[Collection("ServiceLocator")]
public class ApplicationWizardJobTests
{
    [Fact]
    public void TwoControllersKeepTheTypesEachWasGiven()
    {
        // The wizard's texts look for the host's text services through the service locator; with none, a text is its id.
        ServiceLocator.SetLocatorProvider(() => Mock.Of<IServiceLocator>());
        var resolver = Mock.Of<IResolver>(r => r.Resolve<IProductService>() == new Mock<IProductService>().Object);
        var updates = new EngineUpdate();
        var engine = updates.Engine = new Engine(new ProductService(resolver), Mock.Of<IReadOnlyDevice>(), updates, new EquipmentTagProvider(resolver));

        engine.Model.NumberOfControllers = 2;
        var controllers = engine.Model.GetControllers().ToList();
        controllers[0].Type = ControllerType.Distributed;
        controllers[1].Type = ControllerType.Central;

        Assert.Equal([ControllerType.Distributed, ControllerType.Central], controllers.Select(c => c.Type));
    }

    /// <summary>An edit in the wizard updates its engine, as the module's update handler does.</summary>
    private sealed class EngineUpdate : IUpdateHandler
    {
        public Engine? Engine { get; set; }

        public void Updated() => Engine?.Update();
    }
}
