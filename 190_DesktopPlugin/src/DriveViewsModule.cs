/*
 * Describes a drive-views plugin module that is always visible, gets its icon and title from a
 * globalization service resolved through Resolver, returns a fixed list of sub-modules, and
 * deinitializes its view model when hidden. Resolver must be set before Icon or GetTitle is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Cyravex.Shared;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin
{
    public class DriveViewsModule : GeneralPluginModule
    {
        /// <summary>
        /// Set once in the constructor and never null; SubModules returns this same list, not a
        /// copy.
        /// </summary>
        private readonly List<PluginSubModule> _subModules;

        public IInstanceProvider Resolver { get; set; }

        public ISizerNavigationService NavigationService { get; set; }

        public override object Icon => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_icon_DriveOverview_16x16");

        public DriveViewsModule(List<PluginSubModule> subModules)
        {
            _subModules = subModules ?? throw new ArgumentNullException(nameof(subModules));
        }

        public override IEnumerable<PluginSubModule> SubModules => _subModules;

        /// <summary>
        /// Visibility does not depend on the graph.
        /// </summary>
        public override bool IsVisible(IReadOnlyGraph graph)
        {
            return true;
        }

        public override string GetTitle(CultureInfo culture)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_DriveViews", true);
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            // View models that are not IViewModel are left as they are.
            if (viewModel is IViewModel viewModel1)
            {
                viewModel1.Deinitialize();
            }
        }

        /// <summary>
        /// Graph changes need no handling here.
        /// </summary>
        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {

        }
    }
}
