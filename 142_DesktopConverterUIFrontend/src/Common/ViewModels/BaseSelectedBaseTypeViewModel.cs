using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using System;
using Desktop.Converter.UI.Backend.Common;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
	/// <summary>
	/// Base class for the <see cref="SelectedBaseTypeViewModel"/>
	/// </summary>
	public abstract class BaseSelectedBaseTypeViewModel : BindableBase, IViewModel
	{
		#region Fields

		/// <summary>
		/// Describes wether the selected basetype is pending or not
		/// </summary>
		private bool _isPending;

		/// <summary>
		/// True if an error has occurred. False otherwise.
		/// </summary>
		protected bool _errorOccurred;

		/// <summary>
		/// Selected basetype which is presented in the view
		/// </summary>
		private BaseBasetype4UI _selectedBasetype;
		/// <summary>
		/// Defines if the converter list is empty
		/// </summary>
		private bool _converterListIsEmpty;

		/// <summary>
		/// The global instance of <see cref="ISizerGlobalization"/>
		/// </summary>
		protected readonly ISizerGlobalization Globalization;

		/// <summary>
		/// The global instance of <see cref="IAxis"/>
		/// </summary>
		protected readonly IAxis Axis;

		/// <summary>
		/// Defines if the BaseType list is busy
		/// </summary>
		private bool _baseTypeListIsBusy;

		/// <summary>
		/// The boolean indicating device type is ServoMotor or not
		/// </summary>
		private bool _isServoMotor;

		/// <summary>
		/// The factory to get the necessary data for converter dimensioning of the motor
		/// </summary>
		protected readonly IMotorData4ConverterDimensioningFactory MotorData4ConverterDimensioningFactory;

		/// <summary>
		/// The boolean indicating whether a converter is selected or not
		/// </summary>
		private bool _isConverterSelected;

		/// <summary>
		/// The product type of the device
		/// </summary>
		private ProductType _productType;

		#endregion Fields

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseSelectedBaseTypeViewModel"/> class.
		/// </summary>
		/// <param name="axis">The axis.</param>
		/// <param name="motorData4ConverterDimensioningFactory">The motor data for converter dimensioning factory.</param>
		/// <param name="globalization">The globalization.</param>
		protected BaseSelectedBaseTypeViewModel(
			IAxis axis,
			IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
			ISizerGlobalization globalization)
		{
			MotorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
			Globalization = globalization;
			Axis = axis;

			// An auto property with only a getter, set once here. It is always true for this class
			// and its subclasses.
			IsSelectedBaseType = true;
        }
        #endregion Constructors and Destructors

        #region Events

        /// <summary>
        /// The event that is called after selection was changed
        /// </summary>
        public event EventHandler SelectionChanged;
		#endregion Events

		#region Properties

		/// <summary>
		/// Gets a backing field to make binding decision in UI when rendering SelectedBaseTypeView
		/// </summary>
		public bool IsSelectedBaseType { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is pending.
		/// </summary>
		/// <value>True, if this instance is pending and waiting for data, otherwise false</value>
		public bool IsPending
		{
			get
			{
				return _isPending;
			}
			set
			{
				SetProperty(ref _isPending, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether an error has occurred.
		/// </summary>
		public bool ErrorOccured
		{
			get
			{
				return _errorOccurred;
			}
			set
			{
				SetProperty(ref _errorOccurred, value);
			}
		}

		/// <summary>
		/// Gets or sets the selected basetype
		/// </summary>
		public BaseBasetype4UI SelectedBaseType
		{
			get
			{
				return _selectedBasetype;
			}
			set
			{
				// SelectionChanged is raised only on an actual change. Setting the same object
				// again, or null when already null, raises nothing. The arguments are a
				// BasetypeSelectionChangedEventArgs with the new value, which may be null.
				if (SetProperty(ref _selectedBasetype, value))
				{
					if (SelectionChanged != null)
					{
						SelectionChanged(this, new BasetypeSelectionChangedEventArgs(_selectedBasetype));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [converter list is empty].
		/// </summary>
		/// <value>
		/// <c>true</c> if [converter list is empty]; otherwise, <c>false</c>.
		/// </value>
		public bool ConverterListIsEmpty
		{
			get
			{
				return _converterListIsEmpty;
			}
			set
			{
				SetProperty(ref _converterListIsEmpty, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [base type list is busy].
		/// </summary>
		/// <value>
		///   <c>true</c> if [base type list is busy]; otherwise, <c>false</c>.
		/// </value>
		public bool BaseTypeListIsBusy
		{

			get
			{
				return _baseTypeListIsBusy;
			}

			set
			{
				SetProperty(ref _baseTypeListIsBusy, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the device type is ServoMotor.
		/// </summary>
		/// <value>
		///   <c>true</c> if the device type is ServoMotor; otherwise, <c>false</c>.
		/// </value>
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
		/// Gets or sets a value indicating whether this instance is converter selected.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is converter selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsConverterSelected
		{
			get
			{
				return _isConverterSelected;
			}

			set
			{
				SetProperty(ref _isConverterSelected, value);
			}
		}

		/// <summary>
		/// Gets or sets the command that removes the selected basetype
		/// </summary>		
		public DelegateCommand RemoveSelectedBaseTypeCommand { get; set; }

		/// <summary>
		/// Gets or sets the device type
		/// </summary>
		public ProductType DeviceType
		{
			get
			{
				return _productType;
			}

			set
			{
				SetProperty(ref _productType, value);
			}

		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public void Initialize()
		{
			IsPending = false;
			// Written through the field, so no notification is raised for ErrorOccured.
			// RemoveSelectedBaseTypeCommand is also only set after Initialize has run.
			_errorOccurred = false;
			RemoveSelectedBaseTypeCommand = new DelegateCommand(OnRemoveSelectedBaseTypeCommandExecute);
			InitializeVM();
		}

		/// <summary>
		/// Deinitializes this instance.
		/// </summary>
		public void Deinitialize()
		{
			DeinitializeVM();
		}

		/// <summary>
		/// This goes through the setter, so clearing a selection that exists raises
		/// SelectionChanged with null.
		/// </summary>
		public void ClearSelection()
		{
			SelectedBaseType = null;
		}
		#endregion Methods

		#region Abstract Methods

		/// <summary>
		/// Initializes the ViewModel.
		/// </summary>
		protected abstract void InitializeVM();

		/// <summary>
		/// Deinitializes the ViewModel.
		/// </summary>
		protected abstract void DeinitializeVM();

		/// <summary>
		/// Updates the content
		/// </summary>
		protected abstract void UpdateContent();

		/// <summary>
		/// Should be called when removing selected base type
		/// </summary>
		protected abstract void OnRemoveSelectedBaseTypeCommandExecute();

		#endregion Abstract Methods

		#region Event Handler
		/// <summary>
		/// The event that is called after state was chenged
		/// </summary>
		/// <param name="sender">handler object.</param>
		/// <param name="eventArgs">event args</param>
		protected void OnStateChanged(object sender, ControllerStrategyEventArgs eventArgs)
		{
			// Unlike the details view model, content is rebuilt for every state other than
			// InitializeRequest, Pending and Error. Error only changes the flags and does not call
			// UpdateContent.
			switch (eventArgs.SearchServiceState)
			{
				case SearchServiceState.Initial:
				case SearchServiceState.Pending:
					BaseTypeListIsBusy = true;
					IsPending = true;
					// The error flag changes through its property in every branch, so bindings to
					// ErrorOccured are notified by this handler.
					ErrorOccured = false;
					break;
				case SearchServiceState.ServiceFailed:
					BaseTypeListIsBusy = false;
					IsPending = false;
					ErrorOccured = true;
					break;
				default:
					BaseTypeListIsBusy = false;
					IsPending = false;
					ErrorOccured = false;
					// UpdateContent runs after the busy and pending flags have been cleared, so
					// derived code sees the list as no longer busy.
					UpdateContent();
					break;
			}
		}

		#endregion Event Handler
	}
}
