/*
 * Shows the properties of a plugin group by building a project device properties presenter from
 * the injected services and exposing it through DeviceProperties for binding. Each Refresh asks
 * the parent wrapper for an accessor to its current group. When the wrapped module is a
 * CustomGroupPropertiesModule, that module supplies group details that drive the property filter.
 * Refresh then swaps in a new presenter with the configurator, article selector and device detail
 * actions turned off, and disposes the old presenter. Dispose and Reset both dispose the current
 * presenter.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin.PropertyGrid;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.PropertyGrid;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// A view model for the properties of a plugin group.
    /// </summary>
    public class PluginGroupPropertiesViewModel : PluginWrapperViewModel
    {
        /// <summary>
        /// Kept as the base PluginModule type so GetGroupDetails can test at run time whether it is
        /// a CustomGroupPropertiesModule.
        /// </summary>
        private readonly PluginModule _module;
        /// <summary>
        /// Provides the accessor for the group currently selected, read again on every Refresh.
        /// </summary>
        private readonly PluginModuleWrapperBase _parent;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IKeyboardService _keyboardService;
        private readonly IDevicePropertiesStrategyRepository _devicePropertiesStrategyRepository;
        private readonly IPluginDeviceAnalyzer _pluginDeviceAnalyzer;
        private readonly IPluginRepository _pluginRepository;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// Fixed at construction; Refresh inverts it into DisableDeviceList, so false hides the
        /// device list.
        /// </summary>
        private readonly bool _showDevices;
        /// <summary>
        /// Replaced on every Refresh; the instance it held before is disposed there.
        /// </summary>
        private IPropertiesPresenter _deviceProperties;

        public PluginGroupPropertiesViewModel(PluginModule module, bool showDevices, PluginModuleWrapperBase parentModule, IDialogService dialogService, IPopupService popupService, IKeyboardService keyboardService, IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository, IPluginDeviceAnalyzer pluginDeviceAnalyzer, IPluginRepository pluginRepository, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, ILocaleAppComponent localeAppComponent, IStateMachineClientBusiness stateMachineClientBusiness, ITextAppComponent textAppComponent)
            : base(module, parentModule)
        {
            _module = module;
            _parent = parentModule;
            _dialogService = dialogService;
            _popupService = popupService;
            _keyboardService = keyboardService;
            _devicePropertiesStrategyRepository = devicePropertiesStrategyRepository;
            _pluginDeviceAnalyzer = pluginDeviceAnalyzer;
            _pluginRepository = pluginRepository;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _localeAppComponent = localeAppComponent;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _textAppComponent = textAppComponent;
            _showDevices = showDevices;
        }

        /// <summary>
        /// The setter raises PropertyChanged so bound views move to the new presenter that Refresh
        /// assigns.
        /// </summary>
        public IPropertiesPresenter DeviceProperties
        {
            get => _deviceProperties;
            set
            {
                _deviceProperties = value;
                OnPropertyChanged(nameof(DeviceProperties));
            }
        }

        /// <summary>
        /// Disposes the presenter before the base class so the presenter is torn down while the
        /// wrapper is still intact.
        /// </summary>
        public override void Dispose()
        {
            DeviceProperties?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Returns null when the wrapped module is not a CustomGroupPropertiesModule, and Refresh
        /// falls back to an empty filter in that case.
        /// </summary>
        private IGroupDetails GetGroupDetails()
        {
            // A new accessor is made on each call, so the details follow the group selected at the
            // moment Refresh runs.
            IReadOnlyExtensibleGroup extensibleGroup = _parent.CreateAccessorForCurrentGroup();
            IGroupDetails groupDetails = null;

            if (_module is CustomGroupPropertiesModule module)
            {
                groupDetails = module.GetGroupDetails(extensibleGroup);
            }
            return groupDetails;
        }

        public override void Refresh()
        {
            base.Refresh();

            var groupDetails = GetGroupDetails();

            // With no group details the filter still returns a new empty list on every call, so
            // the presenter never gets a null list.
            Func<IList<PropertyGridItem>> filter = groupDetails != null
                ? new PluginGroupPropertyGridItemDecorator(groupDetails).GetFilteredItems()
                : () => new List<PropertyGridItem>();

            // Navigation to other configurators and the additional actions are switched off, so
            // the presenter only shows and filters the group's properties.
            var metaInfos = new PropertiesPresenterMetaInfos
            {
                StateMachineClientBusiness = _stateMachineClientBusiness,
                ShowGoToDc24VoltConfigurator = false,
                ShowGoToArticleSelector = false,
                ShowGoToConfigurator = false,
                DisableAdditionalActions = true,
                DisableDeviceDetails = true,
                DisableDeviceList = !_showDevices,
                GetFilteredPropertyItems = filter,
                CommercialService = _commercialService,
                LocaleAppComponent = _localeAppComponent,
                TextAppComponent = _textAppComponent,
                ShowGoToIpcConfigurator = false
            };

            // The old presenter is kept until the new one is assigned, so bindings never point at
            // a presenter that is already disposed.
            var previousDeviceProperties = DeviceProperties;
            DeviceProperties = ProjectDevicePropertiesPresenterFactory.GetProjectDevicePropertiesPresenter(
                metaInfos,
                _dialogService,
                _popupService,
                _keyboardService,
                _devicePropertiesStrategyRepository,
                _pluginDeviceAnalyzer,
                _pluginRepository, 
                _textProvider,
                _commercialService,
                _technicalCompareService);
            // Disposed only after the setter has raised its change notification for the
            // replacement.
            previousDeviceProperties?.Dispose();

            // Null-conditional in case the factory returns no presenter, which would leave
            // DeviceProperties null.
            DeviceProperties?.Refresh();
        }

        public override void Reset()
        {
            base.Reset();
            // Disposes the presenter after the base reset; the reference itself is kept until the
            // next Refresh replaces it.
            DeviceProperties?.Dispose();
        }
    }
}
