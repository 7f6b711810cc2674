/*
 * Supplies the four numeric application requirement items for an alien motor and the text ids for
 * the load factor labels. The items are created once in the constructor and later refreshed in
 * place by Update, so references held by the UI stay valid. Technology is read live from the
 * selected features controller, so the label ids follow the current technology.
 */
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Motor.UI.Backend.Alien;

/// <summary>
/// The class <see cref="ApplicationRequirementsProvider" /> provides the supported options for the selection at application requirements corresponding to an alien motor.
/// </summary>
public partial class ApplicationRequirementsProvider : IApplicationRequirementsProvider
{
    public ApplicationRequirementsProvider(ISelectedFeaturesController selectedFeaturesController, IAlienMotor motor)
    {
        SelectedFeaturesController = selectedFeaturesController;
        Motor = motor;

        // Items are built from the motor's current values; Update later feeds new values into
        // these same instances instead of replacing them.
        RequiredMaximumSpeed = HandleRequiredMaximumSpeed();
        RequiredMaximumVelocity = HandleRequiredMaximumVelocity();
        RequiredBaseLoadWorkLoadFactor = HandleRequiredBaseLoadWorkLoadFactor();
        RequiredOverloadWorkLoadFactor = HandleRequiredOverloadWorkLoadFactor();
    }

    private ISelectedFeaturesController SelectedFeaturesController { get; }

    /// <inheritdoc/>
    public IAlienMotor Motor { get; }

    /// <inheritdoc/>
    public Technology GetTechnology()
    {
        return SelectedFeaturesController.GetTechnology();
    }

    /// <inheritdoc/>
    public SingleNumericInputItem<AlienMotorAttributeId> RequiredMaximumSpeed { get; }

    /// <inheritdoc/>
    public SingleNumericInputItem<AlienMotorAttributeId> RequiredMaximumVelocity { get; }

    /// <inheritdoc/>
    public SingleNumericInputItem<AlienMotorAttributeId> RequiredBaseLoadWorkLoadFactor { get; }

    /// <inheritdoc/>
    public SingleNumericInputItem<AlienMotorAttributeId> RequiredOverloadWorkLoadFactor { get; }

    /// <inheritdoc/>
    public string GetRequiredBaseLoadWorkLoadFactorTextId()
    {
        // Any non-rotary technology, linear for example, gets the force wording; rotary
        // technologies get torque.
        if (!GetTechnology().IsRotaryTechnology())
        {
            return "Sizer_ID_RequiredBaseLoadForceFactor";
        }

        return "Sizer_ID_RequiredBaseLoadTorqueFactor";
    }

    /// <inheritdoc/>
    public string GetRequiredOverloadWorkLoadFactorTextId()
    {
        if (!GetTechnology().IsRotaryTechnology())
        {
            return "Sizer_ID_RequiredOverLoadForceFactor";
        }

        return "Sizer_ID_RequiredOverLoadTorqueFactor";
    }

    /// <summary>
    /// Updates all application requirement items.
    /// </summary>
    public void Update()
    {
        RequiredMaximumSpeed.Update(HandleRequiredMaximumSpeed());
        RequiredMaximumVelocity.Update(HandleRequiredMaximumVelocity());
        RequiredBaseLoadWorkLoadFactor.Update(HandleRequiredBaseLoadWorkLoadFactor());
        RequiredOverloadWorkLoadFactor.Update(HandleRequiredOverloadWorkLoadFactor());
    }

    /// <summary>
    /// Returns false for a null value or a null domain value; otherwise it is true only when the
    /// domain value is greater than zero by the library comparison, so 0 gives false and 2.5 gives
    /// true.
    /// </summary>
    private static bool CheckNumericValue(NumericInputValue? value)
    {
        if (value == null)
        {
            return false;
        }

        if (value.DomainValue == null)
        {
            return false;
        }

        return Siemens.Sizer.Significance.Compare.Double.IsGreater(value.DomainValue.Value, 0d);
    }
}
