/*
 * Mirrors a controller's dimensioning specifications as bindable flags and keeps both sides in
 * step. Ticking either IGBT checkbox sends the pair of flags to the controller through
 * UpdateDimSpecs. The controller's DimSpecsChanged event runs RefreshDimSpecs, which pulls the
 * low-voltage flag and both IGBT flags back. Initialize subscribes to that event and does the
 * first refresh, and Deinitialize removes the subscription.
 */
namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
	using System;
	using Desktop.Converter.UI.Backend.Common.Controllers;
	using Desktop.Common.UI.Frontend;
	using Microsoft.Practices.Prism.Mvvm;
	using Shared.Converter.DomainModel.Common;

	public abstract class BaseDimSpecsViewModel : BindableBase, IViewModel
	{
		private bool _isLowVoltageSupplySystem;
		private bool _isIGBTLowOutputFreqChecked;
		private bool _isIGBTServiceLifeChecked;
		private bool _isIGBTServiceLifeVisible;

		/// <summary>
		/// Initializes a new instance of the BaseDimSpecsViewModel class.
		/// </summary>
		protected BaseDimSpecsViewModel(BaseDimSpecsController controller)
		{
			Controller = controller;
		}

		/// <summary>
		/// Gets a value indicating whether the axis has a low voltage supply power system.
		/// </summary>
		/// <value>
		/// <c>true</c> if the axis has a low voltage supply power system; otherwise, <c>false</c>.
		/// </value>
		public bool IsLowVoltageSupplySystem
		{
			get
			{
				return _isLowVoltageSupplySystem;
			}

			set
			{
				SetProperty(ref _isLowVoltageSupplySystem, value);
			}
		}

		public bool IsIGBTLowOutputFreqChecked
		{
			get
			{
				return _isIGBTLowOutputFreqChecked;
			}

			set
			{
				// SetProperty returns true only when the value really changed, so assigning the
				// same value never reaches the controller.
				if (SetProperty(ref _isIGBTLowOutputFreqChecked, value))
				{
					UpdateDimSpecs(nameof(IsIGBTLowOutputFreqChecked));
				}
			}
		}

		public bool IsIGBTServiceLifeChecked
		{
			get
			{
				return _isIGBTServiceLifeChecked;
			}

			set
			{
				if (SetProperty(ref _isIGBTServiceLifeChecked, value))
				{
					UpdateDimSpecs(nameof(IsIGBTServiceLifeChecked));
				}
			}
		}

		public bool IsIGBTServiceLifeVisible
		{
			get
			{
				return _isIGBTServiceLifeVisible;
			}

			set
			{
				SetProperty(ref _isIGBTServiceLifeVisible, value);
			}
		}

		public BaseDimSpecsController Controller { get; }

		public bool IsDimSpecsExpanded
		{
			get
			{
				return _isDimSpecsExpanded;
			}

			set
			{
				SetProperty(ref _isDimSpecsExpanded, value);
			}
		}

		public string IGBTLowOutputFreqTextId
		{
			get
			{
				return _IGBTLowOutputFreqTextId;
			}

			set
			{
				SetProperty(ref _IGBTLowOutputFreqTextId, value);
			}
		}

		private bool _isDimSpecsExpanded = true;
		private string _IGBTLowOutputFreqTextId = "Sizer_ID_IGBT_LowOutputFreq_Label";

		/// <summary>
		/// Starts from the controller's current specs and replaces only the flag named by the
		/// caller, so the other flag keeps the controller's value rather than this view model's. An
		/// unknown name sends the existing pair back unchanged.
		/// </summary>
		private void UpdateDimSpecs(string nameOfDimSpecsItem)
		{
			ConverterDimSpecs existingDimSpecs = Controller.GetDimSpecs();
			bool considerIGBTLowOutputFrequency = existingDimSpecs.ConsiderIGBTLowOutputFrequency;
			bool considerIGBTServiceLife = existingDimSpecs.ConsiderIGBTServiceLife;

			switch (nameOfDimSpecsItem)
			{
				case nameof(IsIGBTLowOutputFreqChecked):
					considerIGBTLowOutputFrequency = IsIGBTLowOutputFreqChecked;
					break;
				case nameof(IsIGBTServiceLifeChecked):
					considerIGBTServiceLife = IsIGBTServiceLifeChecked;
					break;
			}

			Controller.SetDimSpecs(considerIGBTLowOutputFrequency, considerIGBTServiceLife);
		}

		protected virtual void OnDimSpecsChanged(object sender, EventArgs e)
		{
			RefreshDimSpecs();
		}

		private void RefreshDimSpecs()
		{
			// Set through the property, so a change notification is raised for
			// IsLowVoltageSupplySystem when the value changes.
			IsLowVoltageSupplySystem = Controller.GetIsLowVoltageSupplySystem();

			ConverterDimSpecs existingDimSpecs = Controller.GetDimSpecs();
			// This is the view model's current pair. When it already equals the controller's,
			// nothing is reassigned and nothing is written back.
			ConverterDimSpecs dimSpecsInViewModel = new ConverterDimSpecs(_isIGBTLowOutputFreqChecked, _isIGBTServiceLifeChecked);
			if (existingDimSpecs.Equals(dimSpecsInViewModel))
			{
				return;
			}

			// These assignments go through the setters, so each flag that changes also runs
			// UpdateDimSpecs, which sends the controller its own values again.
			IsIGBTLowOutputFreqChecked = existingDimSpecs.ConsiderIGBTLowOutputFrequency;
			IsIGBTServiceLifeChecked = existingDimSpecs.ConsiderIGBTServiceLife;
			// Once expanded, the section stays expanded. Otherwise it opens when either flag is
			// now checked, e.g. expanded false, low frequency false, service life true gives true.
			IsDimSpecsExpanded = _isDimSpecsExpanded || _isIGBTLowOutputFreqChecked || _isIGBTServiceLifeChecked;
		}

		public virtual void Initialize()
		{
			// Subscribing before the controller initializes means a change raised during its
			// initialization is handled, and the refresh afterwards syncs the starting state.
			Controller.DimSpecsChanged += OnDimSpecsChanged;
			Controller.Initialize();
			
			RefreshDimSpecs();
		}

		public virtual void Deinitialize()
		{
			Controller.DimSpecsChanged -= OnDimSpecsChanged;
			Controller.Deinitialize();
		}
	}
}
