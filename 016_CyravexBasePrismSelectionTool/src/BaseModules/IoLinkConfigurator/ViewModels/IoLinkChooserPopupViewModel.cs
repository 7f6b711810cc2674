/*
 * Shows an article chooser popup limited to IO-Link devices and reports which article the user
 * picked. The constructor builds the chooser presenter right away through a factory, giving it the
 * injected services, the device type "IoLink" and the injected filter's predicate. The presenter's
 * Finished and Aborted events set PopupCloseState and then run ClosePopupCommand. Finished also
 * stores the chooser's result in Result.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Base.Locale;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ViewModels;

/// <summary>
/// ViewModel für die Auswahl des IO Link Device
/// </summary>
public class IoLinkChooserPopupViewModel : BasePopupViewModel
{
	#region Fields

	private readonly IAccessoryTypeService _accessoryTypeService;
	private readonly IConfigurationWizardService _configurationWizardService;
	private readonly ILocaleAppComponent _localeAppComponent;
	private readonly IMlfbSearchService _mlfbSearchService;
	private readonly IProductService _productService;
	private readonly IoLinkDeviceCatalogFilter _filter;
	/// <summary>
	/// The presenter this popup is subscribed to. RefreshInternal replaces it and moves the event
	/// handlers to the new one.
	/// </summary>
	private IArticlesChooserPresenter _content;

	#endregion

	/// <summary>
	/// Konstruktor
	/// </summary>
	public IoLinkChooserPopupViewModel(IProductService productService, ILocaleAppComponent localeAppComponent,
		IAccessoryTypeService accessoryTypeService,
		IConfigurationWizardService configurationWizardService, IMlfbSearchService mlfbSearchService,
		IoLinkDeviceCatalogFilter filter) : base("MDC.IoLinkChooserPopup.Name")
	{
		_productService = productService;
		_localeAppComponent = localeAppComponent;
		_accessoryTypeService = accessoryTypeService;
		_configurationWizardService = configurationWizardService;
		_mlfbSearchService = mlfbSearchService;
		_filter = filter;

		// Must run after all fields are assigned, because the factory's meta infos read them.
		RefreshInternal();
	}

	/// <summary>
	/// ArticlesChooserPresenter, der den Inhalt dieser Maske bildet
	/// </summary>
	public IArticlesChooserPresenter Content
	{
		get => _content;
		private set
		{
			// Setting the same presenter again raises no PropertyChanged.
			if (Equals(value, _content))
			{
				return;
			}

			_content = value;
			RaisePropertyChanged(nameof(Content));
		}
	}

	/// <summary>
	/// Artikelnummer des ausgewählten Device
	/// </summary>
	public ArticleChooserResult Result { get; private set; }

	#region Methods

	private void OnAborted()
	{
		// The state is set before the close command runs, so it is already Cancel when the popup
		// closes.
		PopupCloseState = PopupCloseStates.Cancel;
		ClosePopupCommand.Execute();
	}

	private void OnFinished(ArticleChooserResult articleChooserResult)
	{
		string mainArticleMlfb = articleChooserResult.MainArticleMlfb;
		// A null or empty MainArticleMlfb gives Cancel, any other value gives OK. Result is stored
		// in both cases, so Result can be non-null on a Cancel close.
		PopupCloseState = string.IsNullOrEmpty(mainArticleMlfb) ? PopupCloseStates.Cancel : PopupCloseStates.OK;
		Result = articleChooserResult;
		ClosePopupCommand.Execute();
	}

	/// <summary>
	/// Setzt die Optionen neu und zeigt sie an
	/// </summary>
	private void RefreshInternal()
	{
		// Null on the first call from the constructor. On later calls this detaches the old
		// presenter so it can no longer close this popup.
		if (Content != null)
		{
			Content.Finished -= OnFinished;
			Content.Aborted -= OnAborted;
		}

		IArticlesChooserPresenter newContent = ArticleChooserPresenterFactory.GetSelectorPresenter(new ArticleChooserMetaInfos()
		{
			LocaleAppComponent = _localeAppComponent,
			ProductService = _productService,
			AccessoryTypeService = _accessoryTypeService,
			ConfigurationWizardService = _configurationWizardService,
			MlfbSearchService = _mlfbSearchService,
			DeviceTypeId = "IoLink",
			Filter = _filter.FilterPredicate
		});

		Content = newContent;

		// Handlers are attached only after Content is set, so they bind to the new presenter.
		Content.Finished += OnFinished;
		Content.Aborted += OnAborted;
	}

	/// <summary>
	/// Registriert die EventListener
	/// </summary>
	protected override void RegistEvents()
	{
	}

	/// <summary>
	/// Unregistriert die EventListener
	/// </summary>
	protected override void UnregistEvents()
	{
		// Content was set in the constructor, so it is not null here.
		Content.Finished -= OnFinished;
		Content.Aborted -= OnAborted;
	}

	#endregion
}
