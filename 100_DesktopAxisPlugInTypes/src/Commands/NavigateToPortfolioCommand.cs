/*
 * Project-tree command that opens the portfolio selection for the axis it was created with; it is
 * shown for every group and ignores its execution parameter.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.Axis.PlugIn.Types.Commands
{
    /// <summary>
    /// Command, that redirects to the portfolio page.
    /// </summary>
    internal sealed class NavigateToPortfolioCommand : ProjectTreeCommandBase
    {
        private readonly ISizerModuleResolver _moduleResolver;
        private readonly INavigationService _navigationService;
        private readonly IReadOnlyExtensibleGroup _axis;
        
        public NavigateToPortfolioCommand(ISizerModuleResolver moduleResolver, INavigationService navigationService, IReadOnlyExtensibleGroup axis)
        {
            _moduleResolver = moduleResolver;
            _navigationService = navigationService;
            _axis = axis;
        }
        
        public override string TextId => "ID_NavigateToPortfolioSelection";
        protected override string IconResourceName => "GoToIcon";
        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            // Visible for any group, whatever devices it contains.
            return true;
        }

        protected override void OnCommandExecute(object obj)
        {
            // Navigates the stored axis rather than the command parameter, so the target is fixed
            // at construction.
            _navigationService.Navigate(_axis, _moduleResolver.ResolvePortfolioSelection());
        }
    }
}
