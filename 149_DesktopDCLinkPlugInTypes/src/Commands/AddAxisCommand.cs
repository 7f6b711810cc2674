/*
 * A project tree command that adds a new axis to the multi-axis of the selected group's parent,
 * then opens the new axis in the portfolio selection view.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.PlugIn.Types.Commands;

internal sealed class AddAxisCommand : ProjectTreeCommandBase
{
    private readonly IProject _project;
    private readonly INavigationService _navigationService;
    private readonly ISizerModuleResolver _sizerModuleResolver;

    public AddAxisCommand(IProject project, INavigationService navigationService, ISizerModuleResolver sizerModuleResolver)
    {
        _project = project;
        _navigationService = navigationService;
        _sizerModuleResolver = sizerModuleResolver;
    }

    public override string TextId => "Sizer_ID_AddAxis";
    protected override string IconResourceName => "PlusDarkIcon";
        
    /// <summary>
    /// The command is offered for every group, whatever it contains.
    /// </summary>
    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    protected override void OnCommandExecute(object? obj)
    {
        // Any parameter other than an IReadOnlyGroup leaves the project unchanged.
        if (obj is not IReadOnlyGroup dcLinkGroupAccessor)
            return;

        // The multi-axis is looked up by the parent group's id, but the new axis is created under
        // the selected group's own id. The id returned here is the navigation target.
        var axisId = _project.GetMultiAxis(dcLinkGroupAccessor.GetParent().Id).CreateNewAxis(dcLinkGroupAccessor.Id);
        _navigationService.Navigate(axisId, _sizerModuleResolver.ResolvePortfolioSelection());
    }
}
