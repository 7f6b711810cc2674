using Desktop.Common.Infrastructure.Statistics;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
	using Desktop.Common.UI.Frontend;
	using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
	using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

	/// <summary>
	/// Base class for the <see cref="DimensioningViewModel"/> which creates new sub ViewModel.
	/// </summary>
	public abstract class BaseDimensioningViewModel : NavigatableViewModelBase
	{
		/// <summary>
		/// Holds the sub view models of the dimensioning screen. Each is assigned from outside
		/// through its property, and none is created in this class.
		/// </summary>
		private BaseDetailsViewModel _detailsViewModel;
		private BaseRequirementsViewModel _requirementsViewModel;
		private BaseBaseTypeListViewModel _baseTypeViewModel;
		private BaseSelectedBaseTypeViewModel _selectedBaseTypeViewModel;
		private BaseDimSpecsViewModel _dimSpecViewModel;
		private BaseProductArticlesViewModel _productArticlesViewModel;

		/// <summary>
		///     The statistic service of Sizer
		/// </summary>
		protected IStatisticService _statisticService;
        /// <summary>
        /// This is a separate flag from BaseSelectedBaseTypeViewModel.IsServoMotor. Nothing in this
        /// class keeps the two in step.
        /// </summary>
        private bool _isServoMotor;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseDimensioningViewModel"/> class.
		/// </summary>
		/// <param name="axis">An instance of <see cref="IReadOnlyIdentifiable"/>.</param>
		/// <param name="sizerNavigator">An instance of <see cref="ISizerNavigator"/>.</param>
		/// <param name="module">An instance of <see cref="SizerModule"/>.</param>
		protected BaseDimensioningViewModel(IReadOnlyIdentifiable axis, ISizerNavigator sizerNavigator, SizerModule module) : base(axis, sizerNavigator, module)
		{
		}

		/// <summary>
		/// Gets or sets DetailsViewModel.
		/// </summary>
		public BaseDetailsViewModel DetailsViewModel
		{
			get
			{
				return _detailsViewModel;
			}

			set
			{
				SetProperty(ref _detailsViewModel, value);
			}
		}

		/// <summary>
		/// Gets or sets RequirementsViewModel.
		/// </summary>
		public BaseRequirementsViewModel RequirementsViewModel
		{
			get
			{
				return _requirementsViewModel;
			}

			set
			{
				SetProperty(ref _requirementsViewModel, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the module type is ServoMotor or not
		/// </summary>		
		public bool IsServoMotor
		{
			get
			{
				return _isServoMotor;
			}
			set
			{
				SetProperty(ref _isServoMotor, value);
			}
		}

		/// <summary>
		/// Gets or sets BaseTypeListViewModel.
		/// </summary>
		public BaseBaseTypeListViewModel BaseTypeListViewModel
		{
			get
			{
				return _baseTypeViewModel;
			}

			set
			{
				SetProperty(ref _baseTypeViewModel, value);
			}
		}

		/// <summary>
		/// Gets or sets SelectedBaseTypeViewModel.
		/// </summary>
		public BaseSelectedBaseTypeViewModel SelectedBaseTypeViewModel
		{
			get
			{
				return _selectedBaseTypeViewModel;
			}

			set
			{
				SetProperty(ref _selectedBaseTypeViewModel, value);
			}
		}

		/// <summary>
		/// Gets or sets DimSpecViewModel.
		/// </summary>
		public BaseDimSpecsViewModel DimSpecViewModel
		{
			get
			{
				return _dimSpecViewModel;
			}
			set
			{
				SetProperty(ref _dimSpecViewModel, value);
			}
		}

		/// <summary>
		/// Gets or sets product articles view model
		/// </summary>
		public BaseProductArticlesViewModel ProductArticlesViewModel
		{
			get
			{
				return _productArticlesViewModel;
			}

			set
			{
				SetProperty(ref _productArticlesViewModel, value);
			}
		}

		/// <inheritdoc />
		public override void Initialize()
		{
		}

		/// <inheritdoc />
		public override void Deinitialize()
		{
		}

	}
}
