/*
 * Adds a DC link to a multi-axis from the project tree and navigates to the new item. Execution
 * takes the selected accessor's id and fetches the multi-axis from the project. It asks the
 * multi-axis to create the DC link and hands the returned string to the navigation service. The
 * command is always visible.
 */
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Multiaxis.Plugin.Types.Commands
{
    /// <summary>
    /// Command to create DC link of Multi-Axis.
    /// </summary>
    internal sealed class AddDcLinkCommand : ProjectTreeCommandBase
    {
        private readonly IProject _project;
        private readonly INavigationService _navigationService;

        public AddDcLinkCommand(IProject project, INavigationService navigationService)
        {
            _project = project;
            _navigationService = navigationService;
        }

        ///<inheritdoc cref="IAppCommand.TextId"/>
        public override string TextId => "Sizer_ID_AddDcLink";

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
            // An argument of any other type ends the call with no change.
            if (obj is not IReadOnlyAccessor group)
            {
                return;
            }

            // The lookup result is used directly: the DC link is created on it, and the string it
            // returns becomes the navigation target.
            string newItem = _project.GetMultiAxis(group.Id).CreateNewDcLink();
            _navigationService.Navigate(newItem);
        }
    }
}
