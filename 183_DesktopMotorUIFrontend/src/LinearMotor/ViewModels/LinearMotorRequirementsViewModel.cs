/*
 * Shows a linear motor's application requirements in two side-by-side tables. Initialize
 * subscribes to the controller's information-changed event and then initializes the controller.
 * Each notification shows a busy indicator while the information is pending. Otherwise it sets the
 * title, builds detail rows through LinearMotorRequirementFactory, and puts the first half
 * (rounded up) into the left table and the rest into the right. A separate method toggles the
 * highlight on the calculated traversing distance row.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Motor.UI.Backend.Interfaces.Common;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
	public class LinearMotorRequirementsViewModel : BindableBase, IViewModel
	{
		private readonly ISizerGlobalization _globalization;
		private readonly IRequirementsForMotorController<RequirementsForLinearFeeder> _controller;

		private string _titleText;
		private bool _busyIndicatorIsVisible;
		private ObservableCollection<DetailModel> _requirementsCollectionLeft;
		private ObservableCollection<DetailModel> _requirementsCollectionRight;
		/// <summary>
		/// This stays true on every path except a completed split of available requirements into
		/// the two tables.
		/// </summary>
		private bool _noLoadAvailable;

		public LinearMotorRequirementsViewModel(IRequirementsForMotorController<RequirementsForLinearFeeder> controller, ISizerGlobalization globalization)
		{
			_controller = controller;
			_globalization = globalization;
		}

		public bool NoLoadAvailable
		{
			get => _noLoadAvailable;
			private set => SetProperty(ref _noLoadAvailable, value);
		}

		public string TitleText
		{
			get => _titleText;
			set => SetProperty(ref _titleText, value);
		}

		public bool BusyIndicatorIsVisible
		{
			get => _busyIndicatorIsVisible;
			private set => SetProperty(ref _busyIndicatorIsVisible, value);
		}

		public ObservableCollection<DetailModel> RequirementsCollectionLeft
		{
			get => _requirementsCollectionLeft;
			private set => SetProperty(ref _requirementsCollectionLeft, value);
		}

		public ObservableCollection<DetailModel> RequirementsCollectionRight
		{
			get => _requirementsCollectionRight;
			private set => SetProperty(ref _requirementsCollectionRight, value);
		}

		/// <summary>
		/// Only the right table is searched, and matching is by Name. Reassigning a new collection
		/// holding the same items gives SetProperty a different reference, so PropertyChanged is
		/// raised for RequirementsCollectionRight and bindings re-read the rows.
		/// </summary>
		public void UpdateHighlightCalculatedTraversingDistance(bool isHighlighted)
		{
			if (RequirementsCollectionRight == null)
			{
				return;
			}

			foreach (var requirementsData in RequirementsCollectionRight)
			{
				if (requirementsData.Name == LinearMotorRequirementFactory.CalculatedTraversingDistanceName)
				{
					requirementsData.ShowHighlightBorder = isHighlighted;
				}
			}

			RequirementsCollectionRight = new ObservableCollection<DetailModel>(RequirementsCollectionRight);
		}

		public void Initialize()
		{
			_controller.RequirementsForMotorInformationChanged += OnMotorRequirementsInformationChanged;
			_controller.Initialize();
		}

		public void Deinitialize()
		{
			// A null controller makes Deinitialize do nothing.
			if (_controller == null)
			{
				return;
			}
			_controller.RequirementsForMotorInformationChanged -= OnMotorRequirementsInformationChanged;
			_controller.Deinitialize();
		}
		// private methods
		private void OnMotorRequirementsInformationChanged(object sender, EventArgs eventArgs)
		{
			// The busy indicator is cleared first and set again only while pending. A pending
			// notification returns before the title, the flag or the tables are touched.
			BusyIndicatorIsVisible = false;

			bool requirementsForMotorAvailable = _controller.RequirementsForMotorInformation.RequirementsForMotorAvailable;

			if (_controller.RequirementsForMotorInformation.Pending)
			{
				BusyIndicatorIsVisible = true;
				return;
			}


			// The flag is set before the availability check, so it remains true when no
			// requirements are available.
			NoLoadAvailable = true;

			TitleText = _globalization.GetTranslatedText("ID_ApplicationRequirementsForMotor", true);
			if (!requirementsForMotorAvailable)
			{
				return;
			}

			var requirementsFactory = new LinearMotorRequirementFactory(_controller.RequirementsForMotorInformation, _globalization);

			var requirementsData = new ObservableCollection<DetailModel>(requirementsFactory.GetRequirementsData());

			// split in two tables
			RequirementsCollectionLeft = new ObservableCollection<DetailModel>();
			RequirementsCollectionRight = new ObservableCollection<DetailModel>();
			int i = 0;
			foreach (DetailModel dataEntry in requirementsData)
			{
				// The left table takes ceil(count/2) rows. With 5 rows that is ceil(2.5)=3, so
				// indices 0–2 go left and 3–4 go right. With 4 rows each side gets 2, and with 0
				// rows both tables are empty.
				if (i < Math.Ceiling(requirementsData.Count / 2.0))
				{
					RequirementsCollectionLeft.Add(dataEntry);
				}
				else
				{
					RequirementsCollectionRight.Add(dataEntry);
				}
				i++;
			}

			NoLoadAvailable = false;
		}
		/// <summary>
		/// ChangedEvent is raised only by HandlePropertyChanged, with the changed item's name.
		/// </summary>
		public event FilterBaseViewModel.ItemChangedCommandHandler ChangedEvent;
		/// <summary>
		/// When no argument is given, CallerMemberName supplies the calling member's name.
		/// </summary>
		public void HandlePropertyChanged([CallerMemberName] string changedItem = null)
		{
			ChangedEvent?.Invoke(changedItem);
		}
	}
}
