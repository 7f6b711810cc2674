using Desktop.DCLink.Infrastructure.Adapter;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.DomainModel;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.DCLink.UI.Backend.DCLinkPower;

/// <summary>
/// Handles a single DC link's power settings: calculation method per group, power axis selection,
/// continuous and max power factors, and motor order numbers.
/// </summary>
public class PowerActionsController : IController, IChangeNotifiable
{
    #region Private Members

    private readonly IChangeObserver _changeObserver;
    private readonly IProject _project;
    private IDCLink _dcLink;
    /// <summary>
    /// Read once in the constructor and again only when a DCLinkAxesSelectorChanged notification
    /// arrives, so it can lag behind the DC link until then.
    /// </summary>
    private List<string> _selectedAxes;

    #endregion

    #region Public Members

    public event EventHandler PowerCalculationMethodChanged;

    #endregion

    #region IChangeNotifiable

    Type IChangeNotifiable.GetType() => GetType();

    #endregion

    public PowerActionsController(IChangeObserver changeObserver, IProject project, string dcLinkId)
    {
        this._changeObserver = changeObserver;
        this._project = project;
        _dcLink = this._project.GetDCLinkById(dcLinkId);
        _selectedAxes = _dcLink.GetDCLinkPowerAxisSelection();
    }

    #region IChangeObserver Related

    /// <summary>
    /// Register for events
    /// </summary>
    public void Initialize()
    {
        _changeObserver.Register(
            changeNotifiable: this,
            _dcLink.Id,
            new HashSet<int>
            {
                DcLinkNotifications.PowerCalculationMethodChanged,
                DcLinkNotifications.DCLinkPowerAxisSelectionChanged
            });
    }


    /// <summary>
    /// Unregister from events
    /// </summary>
    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
    }

    #endregion

    #region IController

    public PowerFactors GetPowerFactorsByGroupId(int groupId)
    {
        return _dcLink.GetPowerGroupingByGroupId(groupId).PowerFactors;
    }

    public PowerCalculationMethod GetPowerCalculationMethod(int groupId)
    {
        return _dcLink.GetPowerCalculationMethodByGroupId(groupId);
    }

    /// <summary>
    /// Sets the power calculation.
    /// </summary>
    /// <param name="powerCalculation">The power selection.</param>
    public void SetPowerCalculationMethod(int groupId, PowerCalculationMethod powerCalculation)
    {
        // Writes only on a real change, which avoids a CalculationMethodChanged round trip when
        // the method is unchanged.
        if (GetPowerCalculationMethod(groupId) != powerCalculation)
        {
            _dcLink.SetPowerCalculationMethodForGroup(groupId, powerCalculation);
        }
    }

    public string GetMotorOrderNumberByAxisId(string axisId)
    {
        IAxis axis = _project.GetAxis(axisId);
        // An unknown axis id gives null rather than an exception.
        if (axis == null)
        {
            return null;
        }

        PortfolioSelectionData getPortfolioSelection = axis.GetPortfolioSelectionData();
        // A null portfolio selection is not treated as Alien and falls through to the standard
        // motor path.
        if (getPortfolioSelection?.MotorSolution == MotorSolution.Alien)
        {
            IAlienMotor getAlienMotor = axis.GetAlienMotor();
            if (getAlienMotor == null)
            {
                return null;
            }

            // Hyphens are added only to Siemens order numbers; other alien numbers are returned as
            // they were entered.
            return getAlienMotor.GetIsSiemens() ? ArticleWithQuantity.AddHyphens(getAlienMotor.GetOrderNumber()) : getAlienMotor.GetOrderNumber();
        }

        // Any null along the motor chain gives a null order number.
        return ArticleWithQuantity.AddHyphens(axis.GetMotor()?.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber);
    }

    #region Interface IPowerCalculationController

    /// <summary>
    /// Add axis´ power calculation
    /// </summary>
    /// <param name="axisId"></param>
    public void AddPowerAxisToCalculation(string axisId)
    {
        _dcLink.AddPowerAxisToCalculation(axisId);
    }

    /// <summary>
    /// Remove axis´ power calculation
    /// </summary>
    /// <param name="axisId"></param>
    public void RemovePowerAxisFromCalculation(string axisId)
    {
        _dcLink.RemovePowerAxisFromCalculation(axisId);
    }

    /// <summary>
    /// Add axis´ continuous power calculation.
    /// </summary>
    /// <param name="axisId">The axis ID.</param>
    public void AddContinuousPowerToCalculation(string axisId)
    {
        _dcLink.AddContinuousPowerToCalculation(axisId);
    }

    /// <summary>
    /// Remove axis´ continuous power calculation.
    /// </summary>
    /// <param name="axisId">The axis ID.</param>
    public void RemoveContinuousPowerFromCalculation(string axisId)
    {
        _dcLink.RemoveContinuousPowerFromCalculation(axisId);
    }

    /// <summary>
    /// Add axis´ max power calculation.
    /// </summary>
    /// <param name="axisId">The axis ID.</param>
    public void AddMaxPowerToCalculation(string axisId)
    {
        _dcLink.AddMaxPowerToCalculation(axisId);
    }

    /// <summary>
    /// Remove axis´ max power calculation.
    /// </summary>
    /// <param name="axisId">The axis ID.</param>
    public void RemoveMaxPowerFromCalculation(string axisId)
    {
        _dcLink.RemoveMaxPowerFromCalculation(axisId);
    }

    public IEnumerable<string> GetAllPowerSelection()
    {
        // Returns the cached list itself, so callers see the replacement list only after a
        // notification arrives.
        return _selectedAxes;
    }

    /// <summary>
    /// Gets a value indicating whether continuous power is selected for calculation.
    /// </summary>
    /// <param name="axisId">The axis ID.</param>
    /// <returns>
    ///     <c>true</c> if continuous power is selected for calculation; otherwise, <c>false</c>.
    /// </returns>
    public bool ContinuousPowerIsSelectedForCalculation(string axisId)
    {
        return _dcLink.ContinuousPowerSelectionExistsForAxis(axisId);
    }
    
    /// <summary>
    /// Gets a value indicating whether max power is selected for calculation.
    /// </summary>
    /// <param name="axisId">The axis ID.</param>
    /// <returns>
    ///     <c>true</c> if max power is selected for calculation; otherwise, <c>false</c>.
    /// </returns>
    public bool MaxPowerIsSelectedForCalculation(string axisId)
    {
        return _dcLink.MaxPowerSelectionExistsForAxis(axisId);
    }

    /// <summary>
    /// Sets the continuous power factor for power calculation of the axes in a power group.
    /// </summary>
    /// <param name="contPowerFactor">The continuous power factor.</param>
    public void SetContinuousPowerFactor(int powerGroupId, SZDouble contPowerFactor)
    {
        // An unknown group id yields null factors and the call does nothing.
        PowerFactors powerFactors = _dcLink.GetPowerFactorsByGroupId(powerGroupId);
        if (powerFactors == null)
        {
            return;
        }
        
        //check for diff. Make sure it is not the first load of the GUI
        if (!Compare.Double.IsEqual(contPowerFactor, powerFactors.ContinuousPowerFactor))
        {
            // The factor is clamped to 0..1 after the comparison; for example 1.5 becomes 1.
            // Because the passed SZDouble is changed in place, the caller sees the clamped value.
            if (contPowerFactor.Value < 0)
            {
                contPowerFactor.Value = 0;
            }

            if (contPowerFactor.Value > 1)
            {
                contPowerFactor.Value = 1;
            }

            // Keeps the group's current max factor and replaces only the continuous one.
            PowerFactors newPowerFactors = new(contPowerFactor, powerFactors.MaxPowerFactor);
            _dcLink.SetPowerFactorsForGroup(powerGroupId, newPowerFactors);
        }
    }

    public void SetMaxPowerFactor(int powerGroupId, SZDouble maxPowerFactor)
    {
        PowerFactors powerFactors = _dcLink.GetPowerFactorsByGroupId(powerGroupId);
        if (powerFactors == null)
        {
            return;
        }

        //check for diff. Make sure it is not the first load of the GUI
        if (!Compare.Double.IsEqual(maxPowerFactor, powerFactors.MaxPowerFactor))
        {
            // Same 0..1 clamp as the continuous factor, for example -0.2 becomes 0, and the
            // argument is changed in place.
            if (maxPowerFactor.Value < 0)
            {
                maxPowerFactor.Value = 0;
            }

            if (maxPowerFactor.Value > 1)
            {
                maxPowerFactor.Value = 1;
            }

            // Keeps the group's current continuous factor and replaces only the max one.
            PowerFactors newPowerFactors = new(powerFactors.ContinuousPowerFactor, maxPowerFactor);
            _dcLink.SetPowerFactorsForGroup(powerGroupId, newPowerFactors);
        }
    }

    public ValidationResult GetAssignmentValidationResult()
    {
        return _dcLink.GetValidationResult();
    }

    public ValidationResult GetCalculatedPowerValidationResult()
    {
        return _dcLink.GetValidationResultForPowerData();
    }

    #endregion

    #endregion

    /// <inheritdoc />
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Each id is checked on its own, so a single batch can both raise the event and refresh
        // the selection.
        if (notifications.Any(x => x.GetNotificationIds().Contains(DcLinkNotifications.PowerCalculationMethodChanged)))
        {
            this.PowerCalculationMethodChanged?.Invoke(this, EventArgs.Empty);
        }

        if (notifications.Any(x => x.GetNotificationIds().Contains(DcLinkNotifications.DCLinkPowerAxisSelectionChanged)))
        {
            _selectedAxes = _dcLink.GetDCLinkPowerAxisSelection();
        }
    }
}
