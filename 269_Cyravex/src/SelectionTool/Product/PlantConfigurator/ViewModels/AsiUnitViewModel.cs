/*
 * List-element view model for a single unit. Its children are a "connect to unit" option and an
 * AsiSystemViewModel group. The group receives the core's text and locale components plus every
 * service injected into the constructor. The description flag, Refresh and Reset are forwarded to
 * these children. Refresh runs the base before the children, and Reset tears the children down
 * before the base.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;

public class AsiUnitViewModel : ListElementViewModel
{
	public AsiUnitViewModel(IUserSelectionConfiguratorCore core, Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorListElement listElementModel, Cyravex.Business.SelectionTool.Services.IProductService productService, Base.Windows.Prism.Dialogs.IDialogService dialogService,
	                        Windows.Prism.Popup.IPopupService popupService, Base.SelectionTool.Settings.IAppSettings appSettings, Text.ITextProvider<string> textProvider, Cyravex.Business.SelectionTool.Services.ICommercialService commercialService,
	                        Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService technicalCompareService, Messaging.IMessenger messenger, Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph,
	                        Cyravex.Business.SelectionTool.Services.IStateMachineClientBusiness stateMachineClientBusiness, Cyravex.Business.SelectionTool.Services.IGroupService groupService, Base.Services.ICatalogInfosService catalogInfosService,
	                        Base.Services.IAccessoryTypeService accessoryTypeService, Base.Services.IStatisticsService statisticsService, Talnedor.Base.UserSelection.Engine.Core.IUserSelectionService userSelectionService,
	                        ComponentModel.IChangeTrackingService changeTrackingService, Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService waitingPopUpService, Cyravex.Business.SelectionTool.Services.IDeviceFactoryService deviceFactoryService)
		: base(core, listElementModel)
	{
		// This option is keyed "AsiUnitToConnectTo" and shares the element's core and composition
		// model with the group created next.
		UnitToConnectToOption = new UnitNameListOptionViewModel(Core, CompositionModel, "AsiUnitToConnectTo");
		// Core.TextAppComponent and Core.LocaleAppComponent come from the core, not from the
		// constructor. The remaining arguments are handed through in the same order they arrive.
		AsiSystemGroup = new AsiSystemViewModel(Core, CompositionModel, productService, dialogService, popupService, Core.TextAppComponent, Core.LocaleAppComponent, appSettings, textProvider, commercialService, technicalCompareService, messenger, solutionGraph,
		                                        stateMachineClientBusiness, groupService, catalogInfosService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
	}

	public AsiSystemViewModel AsiSystemGroup { get; }

	private bool _showDescription;

	public bool ShowDescription
	{
		get { return _showDescription; }
		set
		{
			_showDescription = value;
			// AsiSystemGroup is assigned in the constructor, so it is never null here. The flag is
			// forwarded before the notification is raised.
			AsiSystemGroup.ShowDescription = _showDescription;
			RaisePropertyChanged(nameof(ShowDescription));
		}
	}

	/// <summary>
	/// The unit name is limited to 30 characters and uses the NotVisible display type.
	/// </summary>
	[UserSelectionTextOption("AsiUnitName", OptionStringDisplayTypes.NotVisible, MaxLength = 30)]
	public TextOptionViewModel UnitNameOption { get; set; }

	public UnitNameListOptionViewModel UnitToConnectToOption { get; }

	public override void Refresh()
	{
		base.Refresh();
		// The base refresh runs first, then the connect-to option, then the system group.
		UnitToConnectToOption.Refresh();
		AsiSystemGroup.Refresh();
	}
	
	public override void Reset()
	{
		// Reset runs in the reverse order of Refresh: the group first, then the option, and the
		// base last.
		AsiSystemGroup.Reset();
		UnitToConnectToOption.Reset();
		base.Reset();
	}
}
