/*
 * Binds the motor and gearbox choices for an extra low voltage axis to its controller: drive type
 * as external or integrated, whether a gearbox is used, and two drop-down indexes for gearbox
 * output direction and planetary category. HandleChange copies the controller's state into the
 * backing fields and raises one blanket change; it runs at Initialize and on each DataChanged.
 * Each gearbox edit builds a new GearboxPortfolio that copies the controller's current portfolio
 * and replaces one part. The text ID lists are built from the same static enum lists the indexes
 * refer to, so position n in a text list and index n name the same value.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Common.Infrastructure.Globalization.EnumTexts;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionExtraLowVoltage.SubViewModels;

public class ExtraLowVoltageInstallMotorGearboxViewModel : BindableBase, IViewModel
{
    /// <summary>
    /// Only this flag writes the drive type: true selects the external axis and false the
    /// integrated one.
    /// </summary>
    public bool IsAxisDriveTypeExternalAxis
    {
        get => _isAxisDriveTypeExternalAxis;
        set
        {
            if (SetProperty(ref _isAxisDriveTypeExternalAxis, value))
            {
                _controller.SetAxisDriveType(value ? AxisDriveType.ExtraLowVoltageExternalAxis : AxisDriveType.ExtraLowVoltageIntegratedAxis);
            }
        }
    }

    /// <summary>
    /// Stores the value only. The integrated type reaches the controller when the external flag is
    /// cleared.
    /// </summary>
    public bool IsAxisDriveTypeIntegratedAxis
    {
        get => _isAxisDriveTypeIntegratedAxis;
        set => SetProperty(ref _isAxisDriveTypeIntegratedAxis, value);
    }

    /// <summary>
    /// Mirrors IntegratedConverterIsAvailable from the controller and is filled in HandleChange.
    /// </summary>
    public bool IsAxisDriveTypeIntegratedAvailable
    {
        get => _isAxisDriveTypeIntegratedAvailable;
        set => SetProperty(ref _isAxisDriveTypeIntegratedAvailable, value);
    }

    public bool IsBrushlessMotor
    {
        get => _isBrushlessMotor;
        set => SetProperty(ref _isBrushlessMotor, true);
    }

    public bool IsGearboxNone
    {
        get => _isGearboxNone;
        set
        {
            if (SetProperty(ref _isGearboxNone, value))
            {
                // Choosing between no gearbox and a gearbox resets the output direction and the
                // planetary category to the extra low voltage defaults. No gearbox is a disabled
                // portfolio with the default category, as GearboxPortfolio's own defaults hold it.
                GearboxPortfolio gearboxPortfolio = new()
                {
                    IsEnabled = !value,
                    GearboxCategory = value ? GearboxCategory.Standard : GearboxCategory.ExtraLowVoltageServo,
                    GearboxOutputDirection = CommonConstants.DefaultGearboxOutputDirectionExtraLowVoltage,
                    GearboxPlanetaryCategory = CommonConstants.DefaultGearboxPlanetaryCategoryExtraLowVoltage
                };
                _controller.SetGearboxPortfolio(gearboxPortfolio);
            }
        }
    }

    /// <summary>
    /// Stores the value only. Gearbox changes reach the controller through IsGearboxNone and the
    /// two index setters.
    /// </summary>
    public bool IsGearboxExtraLowVoltageServo
    {
        get => _isGearboxExtraLowVoltageServo;
        set => SetProperty(ref _isGearboxExtraLowVoltageServo, value);
    }

    /// <summary>
    /// A new list is built on each access. Its order defines what
    /// SelectedGearboxOutputDirectionIndex means and the order of GearboxOutputDirectionTextIdList,
    /// so both follow any reordering.
    /// </summary>
    private static List<GearboxOutputDirection> GearboxOutputDirectionList =>
        new List<GearboxOutputDirection>
        {
            GearboxOutputDirection.Any,
            GearboxOutputDirection.Axial,
            GearboxOutputDirection.Angled
        };

    public int SelectedGearboxOutputDirectionIndex
    {
        get => _selectedGearboxOutputDirectionIndex;
        set
        {
            // -1 means no entry is selected, which FindIndex in HandleChange also yields for a
            // direction that is not in the list; it is skipped because it cannot index the list.
            // For index 2 the new portfolio gets Angled and keeps the controller's enabled flag,
            // category and planetary category.
            if (SetProperty(ref _selectedGearboxOutputDirectionIndex, value) && value != -1)
            {
                var gearboxPortfolio = _controller.GetGearboxPortfolio();

                GearboxPortfolio newGearboxPortfolio = new()
                {
                    IsEnabled = gearboxPortfolio.IsEnabled,
                    GearboxCategory = gearboxPortfolio.GearboxCategory,
                    GearboxOutputDirection = GearboxOutputDirectionList[value],
                    GearboxPlanetaryCategory = gearboxPortfolio.GearboxPlanetaryCategory
                };
                _controller.SetGearboxPortfolio(newGearboxPortfolio);
            }
        }
    }

    /// <summary>
    /// Same rule as the output direction list: its order ties SelectedGearboxPlanetaryCategoryIndex
    /// to GearboxPlanetaryCategoryTextIdList.
    /// </summary>
    private static List<GearboxPlanetaryCategory> GearboxPlanetaryCategoryList =>
        new List<GearboxPlanetaryCategory>
        {
            GearboxPlanetaryCategory.Any, GearboxPlanetaryCategory.Eco, GearboxPlanetaryCategory.Precision,
            GearboxPlanetaryCategory.BalancedLine
        };

    public int SelectedGearboxPlanetaryCategoryIndex
    {
        get => _selectedGearboxPlanetaryCategoryIndex;
        set
        {
            // Same -1 rule as the output direction index. For index 1 the planetary category
            // becomes Eco, and the other three parts come from the controller's current portfolio.
            if (SetProperty(ref _selectedGearboxPlanetaryCategoryIndex, value) && value != -1)
            {
                var gearboxPortfolio = _controller.GetGearboxPortfolio();

                GearboxPortfolio newGearboxPortfolio = new()
                {
                    IsEnabled = gearboxPortfolio.IsEnabled,
                    GearboxCategory = gearboxPortfolio.GearboxCategory,
                    GearboxOutputDirection = gearboxPortfolio.GearboxOutputDirection,
                    GearboxPlanetaryCategory = GearboxPlanetaryCategoryList[value]
                };
                _controller.SetGearboxPortfolio(newGearboxPortfolio);
            }
        }
    }

    public List<string> GearboxOutputDirectionTextIdList { get; } = new();

    public List<string> GearboxPlanetaryCategoryTextIdList { get; } = new();


    public ExtraLowVoltageInstallMotorGearboxViewModel(
        IExtraLowVoltageInstallMotorGearboxController controller)
    {
        _controller = controller;

        // Text IDs are added in list order so that the view's item n matches index n in the
        // setters.
        foreach (var outputDirection in GearboxOutputDirectionList)
        {
            GearboxOutputDirectionTextIdList.Add(outputDirection.GetTextId());
        }

        foreach (var planetaryCategory in GearboxPlanetaryCategoryList)
        {
            GearboxPlanetaryCategoryTextIdList.Add(planetaryCategory.GetTextId());
        }
    }

    public void Initialize()
    {
        _controller.DataChanged += HandleChange;
        _controller.Initialize();
        // Called once directly so the view shows the controller's state even if Initialize raises
        // no DataChanged.
        HandleChange(this, EventArgs.Empty);
    }

    public void Deinitialize()
    {
        _controller.DataChanged -= HandleChange;
        _controller.Deinitialize();
    }

    private void HandleChange(object sender, EventArgs e)
    {
        // Fields are written directly, not through the setters, so reading the controller's state
        // never sends it back to the controller.
        _isAxisDriveTypeExternalAxis = _controller.GetAxisDriveType() == AxisDriveType.ExtraLowVoltageExternalAxis;
        _isAxisDriveTypeIntegratedAxis = _controller.GetAxisDriveType() == AxisDriveType.ExtraLowVoltageIntegratedAxis;
        _isAxisDriveTypeIntegratedAvailable = _controller.IntegratedConverterIsAvailable();
        _isBrushlessMotor = !false;

        GearboxPortfolio gearboxPortfolio = _controller.GetGearboxPortfolio();
        // No gearbox is shown for a disabled portfolio. The servo flag needs an enabled portfolio
        // in the ExtraLowVoltageServo category, so both flags are false for an enabled portfolio
        // of any other category.
        _isGearboxNone = !gearboxPortfolio.IsEnabled;
        _isGearboxExtraLowVoltageServo = gearboxPortfolio.IsEnabled &&
                                         gearboxPortfolio.GearboxCategory == GearboxCategory.ExtraLowVoltageServo;

        // FindIndex gives -1 when the controller's value is not in the list, which the setters
        // treat as no selection.
        _selectedGearboxOutputDirectionIndex =
            GearboxOutputDirectionList.FindIndex(x => x == gearboxPortfolio.GearboxOutputDirection);
        _selectedGearboxPlanetaryCategoryIndex =
            GearboxPlanetaryCategoryList.FindIndex(x => x == gearboxPortfolio.GearboxPlanetaryCategory);

        // The empty property name marks every property as changed, refreshing all bindings after
        // the direct field writes.
        OnPropertyChanged(string.Empty);
    }

    private readonly IExtraLowVoltageInstallMotorGearboxController _controller;

    private bool _isAxisDriveTypeExternalAxis;
    private bool _isAxisDriveTypeIntegratedAxis;
    private bool _isAxisDriveTypeIntegratedAvailable;
    private bool _isBrushlessMotor;
    private bool _isGearboxNone;
    private bool _isGearboxExtraLowVoltageServo;

    private int _selectedGearboxOutputDirectionIndex;
    private int _selectedGearboxPlanetaryCategoryIndex;
}
