/*
 * Base for Prism modules that react to being selected or unselected as an application module.
 * Subclasses supply a name filter, IsThisModule, and the handlers. RegisterAppStates wires the
 * project-selected and portal-selected states to the same handler, and the unselected message to
 * its own handler. Every subscription is filtered by IsThisModule on the carried module name, so a
 * handler only runs for its own module.
 */
using Cyravex.DesignPatterns;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core;

public abstract class SinumerikModuleBase : IModule
{
    protected abstract bool IsThisModule(string messageAppModule);

    protected abstract void OnAppModuleSelectedState(ApplicationModuleSelectedState state);

    protected abstract void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message);

    public abstract void Initialize();
    protected abstract bool IsVisible(Device device);

    /// <summary>
    /// Nothing in this class calls this method, so a subclass has to call it, for example from
    /// Initialize. Otherwise its handlers never receive states or messages.
    /// </summary>
    protected void RegisterAppStates(IStateMachineClientApplication applicationStateMachineClient, IMessenger messenger)
    {
        applicationStateMachineClient.Subscribe<ModuleInProjectSelectedState>(OnAppModuleSelectedState,
            state => IsThisModule(state.AppModule));
        applicationStateMachineClient.Subscribe<ModuleInPortalSelectedState>(OnAppModuleSelectedState,
            state => IsThisModule(state.AppModule));
        messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
            message => IsThisModule(message.AppModule));
    }
}
