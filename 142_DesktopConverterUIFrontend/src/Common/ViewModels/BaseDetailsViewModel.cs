namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
	using System.Collections.ObjectModel;
	using System.Windows;
	using Desktop.Converter.UI.Frontend.Common.Models;
	using Microsoft.Practices.Prism.Commands;
	using Microsoft.Practices.Prism.Mvvm;

	using global::Desktop.Common.UI.Backend.Controller;
	using global::Desktop.Common.UI.Frontend;

	/// <summary>
	/// Base for the converter details panel. It follows the search service state through
	/// OnStateChanged and leaves the actual content building to UpdateContent in derived classes.
	/// </summary>
	public abstract class BaseDetailsViewModel : BindableBase,IViewModel
	{
		private bool _showNoDeviceSelected;
		private bool _showNotAvailableInDatabase;
		/// <summary>
		/// This holds a text resource identifier, not display text. The view is expected to
		/// translate it.
		/// </summary>
		private string _converterShowDetailsButtonText = "ID_Show_Details";
		private bool _isPending;
		private bool _errorOccurred;
		private Visibility _showHideButtonVisibility;
		private ObservableCollection<SuitabilityDetailModel> _suitabilityCollection;
		private ObservableCollection<SuitabilityDetailModel> _converterCapabilityCollection;
		private Visibility _capabilityVisibility;
		private string _suitabilityHeaderText;
		private string _frequenciesHeaderText;
		private ObservableCollection<SuitabilityDetailModel> _frequencyCollection;
		private bool _isFrequenciesVisible;

		/// <summary>
		/// Gets or sets a value indicating whether "No device has been selected" should be shown. 
		/// </summary>
		/// <value>True if the message should be shown, false otherwise.</value>
		public bool ShowNoDeviceSelected
		{
			get => _showNoDeviceSelected;
			set => SetProperty(ref _showNoDeviceSelected, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether not available in database message should be shown.
		/// </summary>
		/// <value>True if the message should be shown, false otherwise.</value>
		public bool ShowNotAvailableInDatabase
		{
			get => _showNotAvailableInDatabase;
			set => SetProperty(ref _showNotAvailableInDatabase, value);
		}

		/// <summary>
		/// Gets or sets the converter show details button text.
		/// </summary>
		/// <value>The converter show details button text.</value>
		public string ConverterShowDetailsButtonText
		{
			get => _converterShowDetailsButtonText;
			set => SetProperty(ref _converterShowDetailsButtonText, value);
		}

		/// <summary>
		/// Gets the show hide details command.
		/// </summary>
		/// <value>The show hide details command.</value>
		public DelegateCommand<object> ShowHideDetailsCommand { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is pending.
		/// </summary>
		/// <value>True, if this instance is pending and waiting for data, otherwise false.</value>
		public bool IsPending
		{
			get => _isPending;

			set => SetProperty(ref _isPending, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance has an error.
		/// </summary>
		/// <value>True, if this instance has an error, otherwise false.</value>
		public bool ErrorOccurred
		{
			get => _errorOccurred;

			set => SetProperty(ref _errorOccurred, value);
		}

		/// <summary>
		/// Gets or sets the suitability collection. The data to be shown in the suitability expander.
		/// </summary>
		/// <value>The suitability collection.</value>
		public ObservableCollection<SuitabilityDetailModel> SuitabilityCollection
		{
			get => _suitabilityCollection;

			set => SetProperty(ref _suitabilityCollection, value);
		}

		/// <summary>
		/// Gets or sets the frequency collection. The data to be shown in the frequency expander.
		/// </summary>
		/// <value>The frequency collection.</value>
		public ObservableCollection<SuitabilityDetailModel> FrequencyCollection
		{
			get => _frequencyCollection;

			set => SetProperty(ref _frequencyCollection, value);
		}

		/// <summary>
		/// Gets or sets the converter capability collection. The data to be shown in the converter capability expander.
		/// </summary>
		/// <value>The converter capability collection.</value>
		public ObservableCollection<SuitabilityDetailModel> ConverterCapabilityCollection
		{
			get => _converterCapabilityCollection;
			set => SetProperty(ref _converterCapabilityCollection, value);
		}

		/// <summary>
		/// Gets or sets the capability visibility. Either visible or collapsed.
		/// </summary>
		/// <value>The capability visibility.</value>
		public Visibility CapabilityVisibility
		{
			get => _capabilityVisibility;
			set => SetProperty(ref _capabilityVisibility, value);
		}

		/// <summary>
		/// Gets or sets the visibility of the show hide button. Either visible or collapsed.
		/// </summary>
		/// <value>The visibility of the show hide button.</value>
		public Visibility ShowHideButtonVisibility
		{
			get => _showHideButtonVisibility;
			set => SetProperty(ref _showHideButtonVisibility, value);
		}

		/// <summary>
		/// Gets or sets the suitability header text.
		/// </summary>
		/// <value>The suitability header text.</value>
		public string SuitabilityHeaderText
		{
			get => _suitabilityHeaderText;
			set => SetProperty(ref _suitabilityHeaderText, value);
		}

		/// <summary>
		/// Gets or sets the frequencies header text.
		/// </summary>
		/// <value>The frequencies header text.</value>
		public string FrequenciesHeaderText
		{
			get => _frequenciesHeaderText;
			set => SetProperty(ref _frequenciesHeaderText, value);
		}

		/// <summary>
		/// Gets or sets property to show frequency collection for Servo Motors.
		/// </summary>
		/// <value>The default value is false, if true then shows frequencies field.</value>
		public bool IsFrequenciesVisible
		{
			get => _isFrequenciesVisible;
			set => SetProperty(ref _isFrequenciesVisible, value);
		}

		/// <summary>
		/// The command is created here, not in a constructor, so ShowHideDetailsCommand stays null
		/// until Initialize has run. InitializeVM is called last, so derived classes see the base
		/// defaults already set.
		/// </summary>
		public void Initialize()
		{
			ShowNoDeviceSelected = true;
			ShowHideDetailsCommand = new DelegateCommand<object>(OnShowHideDetailCommandExecute, x => true);
			FrequenciesHeaderText = "ID_MotorModule_FrequenciesHeader";
			IsPending = false;
			// This writes the backing field directly, so no change notification is raised. A
			// binding that has already read ErrorOccurred keeps its old value.
			_errorOccurred = false;
			// The two visibilities are set through their fields, so bound views are not notified
			// of them here.
			_capabilityVisibility = Visibility.Visible;
			_showHideButtonVisibility = Visibility.Visible;
			InitializeVM();
		}

		public void Deinitialize()
		{
			DeinitializeVM();
		}

		/// <summary>
		/// Initializes the ViewModel.
		/// </summary>
		protected abstract void InitializeVM();

		/// <summary>
		/// Deinitializes the ViewModel.
		/// </summary>
		protected abstract void DeinitializeVM();

		/// <summary>
		/// Updates the content.
		/// </summary>
		protected abstract void UpdateContent();

		/// <summary>
		/// Determines whether expander content is visible or collapsed.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		protected abstract void OnShowHideDetailCommandExecute(object parameter);

		/// <summary>
		/// Sets the converter to show details.
		/// </summary>
		/// <param name="basetype4UI">The basetype4 UI.</param>
		/// <param name="considerOptions">if set to <c>true</c> [consider options].</param>
		public abstract void SetConverterToShowDetails(BaseBasetype4UI basetype4UI, bool considerOptions);

		/// <summary>
		/// The event that is called after state was chenged.
		/// </summary>
		/// <param name="sender">handler object.</param>
		/// <param name="eventArgs">event args.</param>
		protected void OnStateChanged(object sender, ControllerStrategyEventArgs eventArgs)
		{
			// InitializeRequest and Pending both count as busy. Any state not listed, including
			// Completed, clears both the pending and the error flag.
			switch (eventArgs.SearchServiceState)
			{
				case SearchServiceState.Initial:
				case SearchServiceState.Pending:
					IsPending = true;
					// ErrorOccurred is changed through its property in every branch, so bindings
					// to it are notified by this handler.
					ErrorOccurred = false;
					break;
				case SearchServiceState.ServiceFailed:
					IsPending = false;
					ErrorOccurred = true;
					break;
				default:
					IsPending = false;
					ErrorOccurred = false;
					break;
			}

			// Content is rebuilt only for Completed and Error. Pending and any other state only
			// change the flags.
			if (eventArgs.SearchServiceState == SearchServiceState.ServiceSucceeded || eventArgs.SearchServiceState == SearchServiceState.ServiceFailed)
			{
				UpdateContent();
			}
		}
	}
}
