/*
 * Builds the properties presenter for whatever the state-machine client business reports as
 * selected. A selected device takes priority over a project, and a project that is a Solution gets
 * its own view model. The metadata is validated first, so a missing metaInfos or
 * StateMachineClientBusiness is raised as a ProjectDevicePropertiesPresenterException instead of a
 * null reference. The other services are passed straight through, and only the device view model
 * receives the strategy repository and the plugin, text, commercial and compare services.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties
{
    public class ProjectDevicePropertiesPresenterFactory
    {
        /// <summary>
        /// Either returns true or throws, with the failed check wrapped as the inner exception.
        /// </summary>
        private static bool CheckMetaInfos(PropertiesPresenterMetaInfos metaInfos)
        {
            if (metaInfos == null)
                throw new ProjectDevicePropertiesPresenterException("Could not load " + nameof(ProjectDeviceProperties),
                    new ArgumentNullException(nameof(metaInfos)));

            if (metaInfos.StateMachineClientBusiness == null)
                throw new ProjectDevicePropertiesPresenterException("Could not load " + nameof(ProjectDeviceProperties),
                    new Exception("StateMachineClientBusiness not set."));

            return true;
        }

        public static IPropertiesPresenter GetProjectDevicePropertiesPresenter(
            PropertiesPresenterMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService, IKeyboardService keyboardService,
            IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository, IPluginDeviceAnalyzer pluginDeviceAnalyzer, IPluginRepository pluginRepository,
            ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
        {
            if (!CheckMetaInfos(metaInfos))
                return null;

            // The device is checked before the project, so when both are selected the device
            // properties are shown.
            Device deviceSummaryItem = metaInfos.StateMachineClientBusiness.GetSelectedDevice();
            if (deviceSummaryItem != null)
            {
                ProjectDevicePropertiesModel model = new ProjectDevicePropertiesModel { SummaryItem = deviceSummaryItem };
                return new DevicePropertiesMasterViewModel(model, metaInfos, devicePropertiesStrategyRepository, keyboardService, dialogService, popupService, pluginDeviceAnalyzer, pluginRepository, textProvider, commercialService, technicalCompareService);
            }

            Project projectSummaryItem = metaInfos.StateMachineClientBusiness.GetSelectedProject();
            if (projectSummaryItem != null)
            {
                ProjectDevicePropertiesModel model = new ProjectDevicePropertiesModel { SummaryItem = projectSummaryItem };

                // Solution is tested before the generic case, because otherwise it would fall
                // through to the plain project view model.
                if (projectSummaryItem is Solution)
                    return new SolutionPropertiesMasterViewModel(model, metaInfos, keyboardService);

                return new ProjectPropertiesMasterViewModel(model, metaInfos, keyboardService);
            }

            // Reached only when neither a device nor a project is selected.
            return null;
        }
    }
}
