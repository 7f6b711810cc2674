/*
 * Creates a new control electronics entry under a multi-axis when this project tree command runs,
 * then navigates to it. On execute, the selected tree item's id is used to look up the multi-axis
 * in the injected project. The multi-axis creates the entry, and the string it returns is passed
 * to the navigation service.
 */
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;

namespace Desktop.Multiaxis.Plugin.Types.Commands
{
    /// <summary>
    /// Command to create Control Electronics of this Multi-Axis.
    /// </summary>
    internal sealed class AddControlElectronicsCommand : ProjectTreeCommandBase
    {
        private readonly Shared.Project.Infrastructure.Adapter.Interfaces.IProject _project;
        private readonly INavigationService _navigationService;

        public AddControlElectronicsCommand(Shared.Project.Infrastructure.Adapter.Interfaces.IProject project, INavigationService navigationService)
        {
            _project = project;
            _navigationService = navigationService;
        }

        ///<inheritdoc cref="IAppCommand.TextId"/>
        public override string TextId => "Sizer_ID_AddControlElectronics";

        ///<inheritdoc cref="IAppCommand.IconResourceName"/>
        protected override string IconResourceName => "PlusDarkIcon";

        ///<inheritdoc cref="ProjectTreeCommandBase.IsVisible(IReadOnlyExtensibleGroup)"/>
        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return true;
        }

        ///<inheritdoc cref="ProjectTreeCommandBase.OnCommandExecute(object)"/>
        protected override void OnCommandExecute(object obj)
        {
            // An argument that is not an accessor is ignored, so the command does nothing instead
            // of throwing.
            if (obj is not IReadOnlyAccessor group)
            {
                return;
            }

            Shared.Multiaxis.Adapter.Interfaces.IMultiAxis? multiAxis = _project.GetMultiAxis(group.Id);
            // If the project has no multi-axis for this id, nothing is created and no navigation
            // happens.
            if (multiAxis is not null)
            {
                string newItem = multiAxis.CreateNewControlElectronics();
                _navigationService.Navigate(newItem);
            }
        }
    }
}
