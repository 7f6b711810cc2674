/*
 * Mirrors one cable connection held by an ICableConnectionController into bindable flags and eight
 * CableSegment objects for a cable-overview view: an analogue part (basic cable plus up to three
 * extensions) and a DQ part with the same layout. Update is the single refresh path. It copies the
 * analogue state, then the DQ state, then computes segment widths from the visibility and HasSme
 * values those first two steps have just set. The commands created in the constructor send button
 * clicks either to the controller's DQ add, edit and remove methods or to the open-dialog
 * delegate, depending on the controller's connection type and signal type.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Frontend.Common;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
	/// <summary>
	/// Apart from the injected services and the commands, every property is a copy of controller
	/// state taken at the last Update, so the view only changes after Update runs again.
	/// </summary>
	public class CompleteCableConnectionViewModel : BindableBase, IViewModel
	{
		private CableConnectionType _cableConnectionType;
		private CableConnectionColorType _cableConnectionColorType;

		/// <summary>
		/// Starts empty so the SMX label binds to a blank text until the first Update copies
		/// Controller.SmxText.
		/// </summary>
		private string _smxText = string.Empty;

		private bool _isConnectionPartVisible;
		private bool _hasSme;
		private bool _isConnectionSelected;
		private bool _useCustomCable;
		private bool _isCableProductSelected;
		private bool _hasCableTail;
		private bool _hasOnlyCableTail;
		private SZDouble? _cableTailLength;
		private bool _basicCableGoesThroughCabinetWall;
		private bool _isSingleAxisConverterWithDqTopology;
		private bool _dqConnectionDoesExist;
		private bool _dqConnectionHasNoCable;
		private bool _addDqConnectionAvailable;
		private bool _dqBasicCableGoesThroughCabinetWall;

		private CableOverviewSmxVariant _cableOverviewSmxVariant;

		private bool _isAddOrEditCommandEnabled;
		private bool _isEditCommandEnabled;
		/// <summary>
		/// Starts true, but UpdateButtons first resets it to false and then sets it only for Power,
		/// Signal and the two direct measurement system types.
		/// </summary>
		private bool _isSuccessorProductAvailable = true;
		private bool _isRemoveCommandEnabled;

		private bool _isStatusIconVisible;
		private string _statusIconImageId = string.Empty;

		/// <summary>
		/// The DQ status icon starts visible with the error image until UpdateDqConnectionPart
		/// computes the real summed state.
		/// </summary>
		private bool _dqIsStatusIconVisible = true;
		private string _dqStatusIconImageId = ImageProvider.GetDimensioningImageId4Result(ValidationResult.Error);

		/// <summary>
		/// Called with this view model's CableConnectionType to open the connection selection
		/// dialog; a false return makes the command handlers show a message box.
		/// </summary>
		private AxisCableConnectionViewModel.OpenDialogDelegate OpenConnectionSelectionDialogDelegate { get; }
		public ISizerGlobalization SizerGlobalization { get; }
		public ISizerPluginPopUpService PopupService { get; }
		public IProductMigrator ProductMigrator { get; }
		public ISizerNavigator SizerNavigator { get; }
		public IProject Project { get; }

		public CableConnectionType CableConnectionType
		{
			get => _cableConnectionType;
			set => SetProperty(ref _cableConnectionType, value);
		}

		public CableConnectionColorType CableConnectionColorType
		{
			get => _cableConnectionColorType;
			set => SetProperty(ref _cableConnectionColorType, value);
		}

		public bool IsConnectionPartVisible
		{
			get => _isConnectionPartVisible;
			set => SetProperty(ref _isConnectionPartVisible, value);
		}

		public bool HasSme
		{
			get => _hasSme;
			set => SetProperty(ref _hasSme, value);
		}

		public bool IsConnectionSelected
		{
			get => _isConnectionSelected;
			set => SetProperty(ref _isConnectionSelected, value);
		}

		public bool UseCustomCable
		{
			get => _useCustomCable;
			set => SetProperty(ref _useCustomCable, value);
		}

		public bool IsCableProductSelected
		{
			get => _isCableProductSelected;
			set => SetProperty(ref _isCableProductSelected, value);
		}

		public bool HasCableTail
		{
			get => _hasCableTail;
			set => SetProperty(ref _hasCableTail, value);
		}

		public bool HasOnlyCableTail
		{
			get => _hasOnlyCableTail;
			set => SetProperty(ref _hasOnlyCableTail, value);
		}

		public SZDouble? CableTailLength
		{
			get => _cableTailLength;
			set => SetProperty(ref _cableTailLength, value);
		}

		public bool BasicCableGoesThroughCabinetWall
		{
			get => _basicCableGoesThroughCabinetWall;
			set => SetProperty(ref _basicCableGoesThroughCabinetWall, value);
		}

		/// <summary>
		/// Read straight from the controller on each access with no backing field, so it raises no
		/// change notification of its own.
		/// </summary>
		public bool DqConnectionProviderAvailable => Controller.DqConnectionProviderAvailable;

		public bool IsSingleAxisConverterWithDqTopology
		{
			get => _isSingleAxisConverterWithDqTopology;
			set => SetProperty(ref _isSingleAxisConverterWithDqTopology, value);
		}

		public bool DqConnectionDoesExist
		{
			get => _dqConnectionDoesExist;
			set => SetProperty(ref _dqConnectionDoesExist, value);
		}

		public bool DqConnectionHasNoCable
		{
			get => _dqConnectionHasNoCable;
			set => SetProperty(ref _dqConnectionHasNoCable, value);
		}

		public bool AddDqConnectionAvailable
		{
			get => _addDqConnectionAvailable;
			set => SetProperty(ref _addDqConnectionAvailable, value);
		}

		public bool DqBasicCableGoesThroughCabinetWall
		{
			get => _dqBasicCableGoesThroughCabinetWall;
			set => SetProperty(ref _dqBasicCableGoesThroughCabinetWall, value);
		}

		public string SmxText
		{
			get => _smxText;
			set => SetProperty(ref _smxText, value);
		}

		public CableOverviewSmxVariant CableOverviewSmxVariant
		{
			get => _cableOverviewSmxVariant;
			set => SetProperty(ref _cableOverviewSmxVariant, value);
		}

		public bool IsAddOrEditCommandEnabled
		{
			get => _isAddOrEditCommandEnabled;
			set
			{
				// SetProperty returns true only when the value actually changes, and only then is
				// the add/edit button told to query OnAddOrEditCommandCanExecute again; no other
				// command here is tied to a flag.
				if (SetProperty(ref _isAddOrEditCommandEnabled, value))
				{
					(CableAddOrEditCommand as DelegateCommand<object>)?.RaiseCanExecuteChanged();
				}
			}
		}

		public bool IsEditCommandEnabled
		{
			get => _isEditCommandEnabled;
			set => SetProperty(ref _isEditCommandEnabled, value);
		}

		public bool IsSuccessorProductAvailable
		{
			get => _isSuccessorProductAvailable;
			set => SetProperty(ref _isSuccessorProductAvailable, value);
		}

		public bool IsRemoveCommandEnabled
		{
			get => _isRemoveCommandEnabled;
			set => SetProperty(ref _isRemoveCommandEnabled, value);
		}

		public bool IsStatusIconVisible
		{
			get => _isStatusIconVisible;
			set => SetProperty(ref _isStatusIconVisible, value);
		}

		public string StatusIconImageId
		{
			get => _statusIconImageId;
			set => SetProperty(ref _statusIconImageId, value);
		}

		public ICommand CableAddOrEditCommand { get; set; }
		public ICommand CableEditCommand { get; set; }
		public ICommand CableRemoveCommand { get; set; }

		public ICommand MigrateProductDialogCommand { get; set; }

		public bool DqIsStatusIconVisible
		{
			get => _dqIsStatusIconVisible;
			set => SetProperty(ref _dqIsStatusIconVisible, value);
		}

		public string DqStatusIconImageId
		{
			get => _dqStatusIconImageId;
			set => SetProperty(ref _dqStatusIconImageId, value);
		}

		public ICommand DqCableNavigate2DqTopologyCommand { get; set; }

		public ICommand DqCableAddOrEditCommand { get; set; }
		public ICommand DqCableEditCommand { get; set; }
		public ICommand DqCableRemoveCommand { get; set; }

        public ICableConnectionController Controller { get; }
        /// <summary>
        /// The segments are created once and never replaced, and the Update steps change their
        /// properties in place, so the view can bind to them for the whole lifetime of this view
        /// model.
        /// </summary>
        public CableSegment BasicCableSegment { get; } = new CableSegment();
		public CableSegment FirstExtensionCableSegment { get; } = new CableSegment();
		public CableSegment SecondExtensionCableSegment { get; } = new CableSegment();
		public CableSegment ThirdExtensionCableSegment { get; } = new CableSegment();

		public CableSegment DqBasicCableSegment { get; } = new CableSegment();
		public CableSegment DqFirstExtensionCableSegment { get; } = new CableSegment();
		public CableSegment DqSecondExtensionCableSegment { get; } = new CableSegment();
		public CableSegment DqThirdExtensionCableSegment { get; } = new CableSegment();

		/// <summary>
		/// Only a null controller throws ArgumentNullException; the other arguments are stored
		/// unchecked. PopupService and ProductMigrator may stay null, and then the migrate command
		/// does nothing. CableConnectionColorType is worked out once, here, from the type and the
		/// controller's signal connection type, and Update does not recompute it.
		/// </summary>
		public CompleteCableConnectionViewModel(CableConnectionType cableConnectionType, ICableConnectionController controller, AxisCableConnectionViewModel.OpenDialogDelegate openConnectionSelectionDialogDelegate, ISizerGlobalization sizerGlobalization, ISizerNavigator sizerNavigator, IProject project, ISizerPluginPopUpService? popupService = null, IProductMigrator? productMigrator = null)
		{
			ArgumentNullException.ThrowIfNull(controller, nameof(controller));

			CableConnectionType = cableConnectionType;
			Controller = controller;
			OpenConnectionSelectionDialogDelegate = openConnectionSelectionDialogDelegate;
			SizerGlobalization = sizerGlobalization;
			SizerNavigator = sizerNavigator;
			Project = project;
			PopupService = popupService;
			ProductMigrator = productMigrator;
			CableConnectionColorType = Common.CableConnectionColorTypeEnumExtension.GetCableConnectionColorType(cableConnectionType, controller.SignalConnectionType);

			CableAddOrEditCommand = new DelegateCommand<object>(OnAddOrEditCommandExecute, OnAddOrEditCommandCanExecute);
			CableEditCommand = new DelegateCommand<object>(OnEditCommandExecute, OnEditCommandCanExecute);
			CableRemoveCommand = new DelegateCommand<object>(OnRemoveCommandExecute, OnRemoveCommandCanExecute);
			MigrateProductDialogCommand = new DelegateCommand<object>(OnMigrateProductDialogCommandExecute, OnMigrateProductDialogCommandCanExecute);
			DqCableAddOrEditCommand = new DelegateCommand<object>(OnDqAddOrEditCommandExecute, OnDqAddOrEditCommandCanExecute);
			DqCableEditCommand = new DelegateCommand<object>(OnDqEditCommandExecute, OnDqEditCommandCanExecute);
			DqCableRemoveCommand = new DelegateCommand<object>(OnDqRemoveCommandExecute, OnDqRemoveCommandCanExecute);
			DqCableNavigate2DqTopologyCommand = new DelegateCommand<object>(OnDqCableNavigate2DqTopologyCommand, OnDqCableNavigate2DqTopologyCommandCanExecute);
		}

		private bool OnDqCableNavigate2DqTopologyCommandCanExecute(object arg)
		{
			return true;
		}

		/// <summary>
		/// Leaves silently unless the controller reports a single-axis converter with DQ topology
		/// and a non-empty device id. The selected device is set on the DQ editor before
		/// navigating, and the wait cursor covers both calls.
		/// </summary>
		private void OnDqCableNavigate2DqTopologyCommand(object obj)
		{
			if (!Controller.IsSingleAxisConverterWithDqTopology)
			{
				return;
			}

			string deviceId = Controller.SingleAxisConverterWithDqTopologyId;
			if (string.IsNullOrEmpty(deviceId))
			{
				return;
			}

			Mouse.OverrideCursor = Cursors.Wait;
			Project.SetSelectedDeviceIdOnDqEditor(deviceId);
			SizerNavigator.NavigateToDqTopology(deviceId);
			Mouse.OverrideCursor = null;
        }

		/// <summary>
		/// The order matters: UpdateConnectionPart sets HasSme and the analogue segment visibility,
		/// and UpdateDqConnectionPart sets the DQ segment visibility. UpdateSegmentWidths reads all
		/// of these, so calling it earlier would size the segments from stale values.
		/// </summary>
		public void Update()
		{
			UpdateConnectionPart();
			UpdateDqConnectionPart();
			UpdateSegmentWidths();
		}

		private void UpdateConnectionPart()
		{
			// Runs first because UpdateBasicCable reads the HasSme value it sets.
			UpdateGeneralProps();
			UpdateCableTail();
			UpdateButtons();
			UpdateBasicCable();
			UpdateExtensionCables();
		}

		private void UpdateButtons()
		{
			// The add/edit button is enabled when either the add or the edit action is allowed,
			// and its setter refreshes the command's CanExecute.
			IsAddOrEditCommandEnabled = Controller.IsAddConnectionCommandEnabled || Controller.IsEditConnectionCommandEnabled;
			IsEditCommandEnabled = Controller.IsEditConnectionCommandEnabled;
			IsRemoveCommandEnabled = Controller.IsRemoveConnectionCommandEnabled;

			// Any other connection type, such as EncoderSupply, keeps this false.
			IsSuccessorProductAvailable = false;
			if (CableConnectionType == CableConnectionType.Power)
			{
				IsSuccessorProductAvailable = Controller.HasPowerCableSuccessorProduct;
			}

			if (CableConnectionType == CableConnectionType.Signal)
			{
				IsSuccessorProductAvailable = Controller.HasSignalCableSuccessorProduct;
			}

			if (CableConnectionType == CableConnectionType.DirectMeasurementSystem1)
			{
				IsSuccessorProductAvailable = Controller.HasDirectMeasurementSystem1SuccessorProduct;
			}

			if (CableConnectionType == CableConnectionType.DirectMeasurementSystem2)
			{
				IsSuccessorProductAvailable = Controller.HasDirectMeasurementSystem2SuccessorProduct;
			}

			// The icon shows only for a selected connection that is not tail-only and whose
			// validation is not Ok; for example, selected with a Warning result and a full cable
			// shows it, while the same Warning on a tail-only connection hides it.
			IsStatusIconVisible = Controller is { HasOnlyCableTail: false, IsConnectionSelected: true } && Controller.ValidationResult != ValidationResult.Ok;
			StatusIconImageId = GetStatusImageId();
		}

		private string GetStatusImageId()
		{
			return ImageProvider.GetDimensioningImageId4Result(Controller.ValidationResult);
		}

		private void UpdateCableTail()
		{
			HasOnlyCableTail = Controller.HasOnlyCableTail;
			HasCableTail = Controller.HasCableTail;
			// The length is null when there is no cable tail, so the bound view gets no value
			// rather than a zero.
			CableTailLength = HasCableTail ? Controller.GetCableTailInfo.Length.DomainValue : null;
		}

		private double GetMountingComponentsOffset(bool addMountingComponents)
		{
			// Returns ConnectorSize only when the connection has a cabinet wall and mounting
			// components are requested; otherwise it returns 0 and widths are left unchanged.
			double offset = 0;
			if (Controller.HasCabinetWall & addMountingComponents)
			{
				offset = CableLayoutSettings.ConnectorSize;
			}

			return offset;
		}

		private string GetBasicCableSegmentWidth()
		{
			// An SMC cable is assumed when the controller has a DQ part and the cabinet wall is
			// not on the DQ side.
			bool hasSmcCable = Controller.HasDqConnectionPart && !HasSme;
			if (BasicCableSegment.IsVisible && hasSmcCable)
			{
				// Widths are formatted with the invariant culture so the view always gets a '.'
				// decimal separator, whatever the UI culture. For example, a visible SMC basic
				// cable through a wall with mounting components gets DefaultCableSegmentWidth
				// minus ConnectorSize.
				return (CableLayoutSettings.DefaultCableSegmentWidth - GetMountingComponentsOffset(Controller.AddMountingComponents)).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			if (BasicCableSegment.IsVisible && !hasSmcCable)
			{
				return (CableLayoutSettings.BasicCableWithoutSmcWidth - GetMountingComponentsOffset(Controller.AddMountingComponents)).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			// A hidden segment gets the HideCableSegment string instead of a number.
			return CableLayoutSettings.HideCableSegment;
		}

		private string GetDqBasicCableSegmentWidth()
		{
			// Without a DQ provider the width is the non-SMC basic width even though
			// UpdateDqSegments has hidden the segment.
			if (!Controller.DqConnectionProviderAvailable)
			{
				return CableLayoutSettings.BasicCableWithoutSmcWidth.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			bool hasSmcCable = Controller.HasDqConnectionPart && !HasSme;
			if (DqBasicCableSegment.IsVisible && hasSmcCable)
			{
				// Unlike the analogue basic segment, the DQ SMC case subtracts no mounting offset.
				return CableLayoutSettings.DefaultCableSegmentWidth.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			if (DqBasicCableSegment.IsVisible && !hasSmcCable)
			{
				// The offset applies only when there is a cabinet wall and DQ mounting components
				// are requested.
				return (CableLayoutSettings.BasicCableWithoutSmcWidth - GetMountingComponentsOffset(Controller?.HasCabinetWall == true && Controller.DqAddMountingComponents)).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			return CableLayoutSettings.HideCableSegment;
		}

		/// <summary>
		/// A visible first extension is widened by the same mounting offset that the basic segment
		/// loses. A hidden one still returns the default width, not the hide marker.
		/// </summary>
		private string GetFirstExtensionCableSegmentWidth(bool isVisible, bool addMountingComponents)
		{
			if (isVisible)
			{
				return (CableLayoutSettings.DefaultCableSegmentWidth + GetMountingComponentsOffset(addMountingComponents)).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			return CableLayoutSettings.DefaultCableSegmentWidth.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		private void UpdateSegmentWidths ()
		{
			// Only the basic and first extension widths are assigned here; the second and third
			// extension segments keep whatever width they already have.
			BasicCableSegment.SegmentWidth = GetBasicCableSegmentWidth();
			FirstExtensionCableSegment.SegmentWidth = GetFirstExtensionCableSegmentWidth(FirstExtensionCableSegment.IsVisible, Controller.AddMountingComponents);
			DqBasicCableSegment.SegmentWidth = GetDqBasicCableSegmentWidth();
			DqFirstExtensionCableSegment.SegmentWidth = GetFirstExtensionCableSegmentWidth(DqFirstExtensionCableSegment.IsVisible, Controller.DqAddMountingComponents);
		}

		private void UpdateBasicCable()
		{
			// Visibility comes from HasBasicCable, and if the cable info is null the length
			// becomes null, the text empty and the trail-chain flag false.
			BasicCableSegment.IsVisible = Controller.HasBasicCable;
			BasicCableSegment.CableLength = Controller.GetBasicCableInfo?.Length?.DomainValue;
			// Only the basic cable text is treated as a string id and translated; the extension
			// texts are shown as they come.
			BasicCableSegment.CableText = TranslateText(Controller.GetBasicCableInfo?.CableText);
			BasicCableSegment.IsTrailChainCable = Controller.GetBasicCableInfo?.IsTrailChainCable ?? false;
			// The basic cable counts as inside the cabinet only when there is a cabinet wall and
			// it is not on the DQ side.
			BasicCableSegment.IsInsideCabinet = Controller.HasCabinetWall && !HasSme;
		}

		private void UpdateExtensionCables()
		{
			// Each extension is visible exactly when the controller returns info for it, so a
			// missing second extension hides that segment even if a third is present.
			FirstExtensionCableSegment.IsVisible = Controller.GetFirstExtensionCableInfo is not null;
			FirstExtensionCableSegment.CableLength = Controller.GetFirstExtensionCableInfo?.Length?.DomainValue;
			FirstExtensionCableSegment.CableText = Controller.GetFirstExtensionCableInfo?.CableText ?? string.Empty;
			FirstExtensionCableSegment.IsTrailChainCable = Controller.GetFirstExtensionCableInfo?.IsTrailChainCable ?? false;

			SecondExtensionCableSegment.IsVisible = Controller.GetSecondExtensionCableInfo is not null;
			SecondExtensionCableSegment.CableLength = Controller.GetSecondExtensionCableInfo?.Length?.DomainValue;
			SecondExtensionCableSegment.CableText = Controller.GetSecondExtensionCableInfo?.CableText ?? string.Empty;
			SecondExtensionCableSegment.IsTrailChainCable = Controller.GetSecondExtensionCableInfo?.IsTrailChainCable ?? false;

			ThirdExtensionCableSegment.IsVisible = Controller.GetThirdExtensionCableInfo is not null;
			ThirdExtensionCableSegment.CableLength = Controller.GetThirdExtensionCableInfo?.Length?.DomainValue;
			ThirdExtensionCableSegment.CableText = Controller.GetThirdExtensionCableInfo?.CableText ?? string.Empty;
			ThirdExtensionCableSegment.IsTrailChainCable = Controller.GetThirdExtensionCableInfo?.IsTrailChainCable ?? false;
		}

		private void UpdateGeneralProps()
		{
			// The connection part is hidden only for EncoderSupply.
			IsConnectionPartVisible = CableConnectionType != CableConnectionType.EncoderSupply;
			IsConnectionSelected = Controller.IsConnectionSelected;
			UseCustomCable = Controller.UseCustomCable;
			// A cable product counts as selected only when a connection is selected and no custom
			// cable is used.
			IsCableProductSelected = Controller is { IsConnectionSelected: true, UseCustomCable: false };

			bool hasCabinetWall = Controller.HasCabinetWall;
			bool hasCabinetWallAndMountingComponents = Controller.AddMountingComponents;

			HasSme = Controller.CabinetWallIsOnDqSide;
			// The cable goes through the wall when there is one and no mounting components are
			// added.
			BasicCableGoesThroughCabinetWall = hasCabinetWall && !hasCabinetWallAndMountingComponents;
		}

		private void UpdateDqConnectionPart()
		{
			IsSingleAxisConverterWithDqTopology = Controller.IsSingleAxisConverterWithDqTopology;

			// Runs first so the DQ segments match the controller before the texts and flags below
			// are copied.
			UpdateDqSegments();
			SmxText = Controller.SmxText;
			CableOverviewSmxVariant = Controller.CableOverviewSmxVariant;

			DqConnectionDoesExist = Controller.DqConnectionDoesExist;
			// Adding a DQ connection is offered only when a provider is available and no DQ
			// connection exists yet.
			AddDqConnectionAvailable = DqConnectionProviderAvailable && !DqConnectionDoesExist;
			DqConnectionHasNoCable = !Controller.DqConnectionHasAnyCable;

			bool hasCabinetWall = Controller.HasCabinetWall;
			bool hasCabinetWallAndMountingComponents = Controller.DqAddMountingComponents;
			DqBasicCableGoesThroughCabinetWall = hasCabinetWall && !hasCabinetWallAndMountingComponents;

			bool dqSegmentIsVisible = DqConnectionDoesExist;
			// The DQ icon state starts from the DQ cable result alone; for direct measurement
			// system types the analogue result is added as well.
			List<ValidationResult> dqValidationResults = new List<ValidationResult>() { Controller.DqCableValidationResult };

			if (CableConnectionType == CableConnectionType.DirectMeasurementSystem1 || CableConnectionType == CableConnectionType.DirectMeasurementSystem2)
			{
				dqValidationResults.Add(Controller.ValidationResult);

				// Exception for status icon: always show warn icon if C-connection is inactive
				if (Controller.ValidationResult == ValidationResult.Warning)
				{
					// This forces the icon to be considered even when no DQ connection exists. For
					// example, DirectMeasurementSystem1 with an analogue Warning and no DQ
					// connection still shows the icon if the summed state is not Ok.
					dqSegmentIsVisible = true;
				}
			}

			// SumStateCalculator folds the collected results into one state, which decides both
			// the visibility and the image of the DQ icon.
			var sumState = SumStateCalculator.GetSumState(dqValidationResults);
			DqIsStatusIconVisible = dqSegmentIsVisible && sumState != ValidationResult.Ok;
			DqStatusIconImageId = DqGetStatusImageId(sumState);
		}

		private string DqGetStatusImageId(ValidationResult validationResult)
		{
			return ImageProvider.GetDimensioningImageId4Result(validationResult);
		}

		private void UpdateDqSegments()
		{
			// Without a DQ provider all four DQ segments are hidden and nothing else is changed.
			if (!Controller.DqConnectionProviderAvailable)
			{
				DqBasicCableSegment.IsVisible = false;
				DqFirstExtensionCableSegment.IsVisible = false;
				DqSecondExtensionCableSegment.IsVisible = false;
				DqThirdExtensionCableSegment.IsVisible = false;
				return;
			}

			// From here on the basic DQ segment is always visible, either as the add prompt, as
			// the no-cable text, or as a real cable.
			DqBasicCableSegment.IsVisible = true;
			if (!Controller.DqConnectionDoesExist)
			{
				// The two early returns change only the basic segment's text; the extension
				// visibility, lengths and trail flags keep the values from an earlier Update.
				DqBasicCableSegment.CableText = TranslateText("ID_AddDqConnection");
				return;
			}

			if (!Controller.DqConnectionHasAnyCable)
			{
				DqBasicCableSegment.CableText = TranslateText("ID_No_Cable_selected");
				return;
			}

			DqBasicCableSegment.IsInsideCabinet = Controller.HasCabinetWall;

			long extensionCount = Controller.DqExtensionCount;
			// For example, an extension count of 2 shows the first and second extensions and hides
			// the third; a count of 0 or less hides all three.
			DqFirstExtensionCableSegment.IsVisible = (extensionCount > 0);
			DqSecondExtensionCableSegment.IsVisible = (extensionCount > 1);
			DqThirdExtensionCableSegment.IsVisible = (extensionCount > 2);

			// All four lengths are read and wrapped, including those of hidden extensions.
			DqBasicCableSegment.CableLength = new SZDouble(Controller.DqGetBasicCableLength());
			DqFirstExtensionCableSegment.CableLength = new SZDouble(Controller.DqGetFirstExtensionCableLength());
			DqSecondExtensionCableSegment.CableLength = new SZDouble(Controller.DqGetSecondExtensionCableLength());
			DqThirdExtensionCableSegment.CableLength = new SZDouble(Controller.DqGetThirdExtensionCableLength());

			DqBasicCableSegment.IsTrailChainCable = Controller.DqGetBasicCableIsTrailable();
			DqFirstExtensionCableSegment.IsTrailChainCable = Controller.DqGetFirstExtensionCableIsTrailable();
			DqSecondExtensionCableSegment.IsTrailChainCable = Controller.DqGetSecondExtensionCableIsTrailable();
			DqThirdExtensionCableSegment.IsTrailChainCable = Controller.DqGetThirdExtensionCableIsTrailable();
		}

		private bool OnAddOrEditCommandCanExecute(object obj)
		{
			return IsAddOrEditCommandEnabled;
		}

		/// <summary>
		/// For EncoderSupply, or a direct measurement system with a torque sensor, when a DQ
		/// provider exists, the click adds a DQ connection if none exists and otherwise edits it.
		/// </summary>
		private void OnAddOrEditCommandExecute(object obj)
		{
			// handle add/edit-button click for combi connection (analogue, but maybe dq-Controlunit or dq-Gateway)
			if (AnalogueCommandIsForDqConnection() && DqConnectionProviderAvailable)
			{
				if (!Controller.DqConnectionDoesExist)
				{
					Controller.DqAddConnection();
				}
				else
				{
					Controller.DqEditConnection();
				}
				return;
			}

			// Every other case, including the DQ case without a provider, opens the analogue
			// selection dialog, and a false result shows a message box.
			bool result = OpenConnectionSelectionDialogDelegate(CableConnectionType);

			if (!result)
			{
				System.Windows.MessageBox.Show("Analogue OnAddOrEditCommandExecute");
				return;
			}
		}

		private bool OnEditCommandCanExecute(object obj)
		{
			return true;
		}

		private void OnEditCommandExecute(object obj)
		{ 
			// handle edit-button click for combi connection (analogue, but maybe dq-Controlunit or dq-Gateway)
			if (AnalogueCommandIsForDqConnection() && DqConnectionProviderAvailable)
			{
				// Same routing as add/edit, but the DQ branch always edits and never adds.
				Controller.DqEditConnection();
				return;
			}

			bool result = OpenConnectionSelectionDialogDelegate(CableConnectionType);

			if (!result)
			{
				System.Windows.MessageBox.Show("Analogue OnEditCommandExecute");
				return;
			}
		}

		private bool OnMigrateProductDialogCommandCanExecute(object obj)
		{
			return true;
		}

		/// <summary>
		/// Needs both optional services from the constructor and does nothing if either is null.
		/// </summary>
		private void OnMigrateProductDialogCommandExecute(object obj)
		{
			if (ProductMigrator == null)
				return;

			if (PopupService == null)
				return;

			// The second argument of ShowModal is passed as null.
			MigrateProductsPopUpViewModel.ShowModal(ProductMigrator, null, SizerGlobalization, PopupService);
		}

		private bool OnRemoveCommandCanExecute(object obj)
		{
            return true;
        }

		/// <summary>
		/// Removal is skipped for any non-Power, non-direct-measurement type whose signal is a
		/// torque sensor. For example, a Signal connection with SIG_TORQUE_SENSOR is left alone,
		/// while a direct measurement system with a torque sensor is removed.
		/// </summary>
		private void OnRemoveCommandExecute(object obj)
		{
			// handle remove-button click for combi connection (analogue)
			if (CableConnectionType != CableConnectionType.Power &&
				!CableConnectionType.IsDirectMeasuringSystem() &&
				Controller.SignalConnectionType == SignalConnectionType.SIG_TORQUE_SENSOR)
			{
				return;
			}

			Controller.RemoveConnectionCommand(CableConnectionType);
		}

		private bool OnDqAddOrEditCommandCanExecute(object obj)
		{
			return true;
		}

		private void OnDqAddOrEditCommandExecute(object obj)
		{
			// Without a DQ provider the click does nothing.
			if (DqConnectionProviderAvailable)
			{
				if (!Controller.DqConnectionDoesExist)
				{
					Controller.DqAddConnection();
				}
				else
				{
					Controller.DqEditConnection();
				}
				return;
			}
		}

		private bool OnDqEditCommandCanExecute(object obj)
		{
			return true;
		}

		private void OnDqEditCommandExecute(object obj)
		{
			// A torque-sensor direct measurement system is edited through the analogue dialog even
			// from the DQ button.
			if (DqCommandIsForAnalogueConnection())
			{
				bool result = OpenConnectionSelectionDialogDelegate(CableConnectionType);

				if (!result)
				{
					System.Windows.MessageBox.Show("Analogue OnEditCommandExecute");
				}
				return;
			}

			if (DqConnectionProviderAvailable)
			{
				Controller.DqEditConnection();
			}
		}

		/// <summary>
		/// Reads the controller's connection type rather than this view model's
		/// CableConnectionType.
		/// </summary>
		private bool DqCommandIsForAnalogueConnection()
		{
			return Controller.CableConnectionType.IsDirectMeasuringSystem() && 
				Controller.SignalConnectionType == SignalConnectionType.SIG_TORQUE_SENSOR;
		}

		/// <summary>
		/// True for EncoderSupply or for a torque-sensor direct measurement system, again using the
		/// controller's connection type.
		/// </summary>
		private bool AnalogueCommandIsForDqConnection()
		{
			return Controller.CableConnectionType == CableConnectionType.EncoderSupply ||
				(Controller.CableConnectionType.IsDirectMeasuringSystem() && Controller.SignalConnectionType == SignalConnectionType.SIG_TORQUE_SENSOR);
		}

		private bool OnDqRemoveCommandCanExecute(object obj)
		{
			return true;
		}

		private void OnDqRemoveCommandExecute(object obj)
		{
			// Both removals can run on one click: a torque-sensor direct measurement system
			// removes the analogue connection and, when a provider exists, the DQ connection too.
			if (DqCommandIsForAnalogueConnection())
			{
				Controller.RemoveConnectionCommand(CableConnectionType);
			}

			if (DqConnectionProviderAvailable)
			{
				Controller.DqRemoveConnection();
			}
		}

		/// <summary>
		/// Initialize and Deinitialize do nothing, so state is filled in only by Update.
		/// </summary>
		public void Initialize()
		{
		}

		public void Deinitialize()
		{
		}

		private string TranslateText(string stringId)
		{
			// A null or empty id returns an empty string without calling the globalization
			// service.
			if (!string.IsNullOrEmpty(stringId))
			{
				return SizerGlobalization.GetTranslatedText(stringId, true);
			}

			return string.Empty;
		}
	}
}
