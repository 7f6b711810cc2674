using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.DQ.UI.Backend.Interfaces;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator;

/// <summary>
/// Base class for view models that are part of the connection configurator. <br />
/// Implements the assignment of a mediator.
/// </summary>
/// <param name="mediator">The mediator to assign.</param>
public class ConnectionConfiguratorViewModelBase(IConnectionConfiguratorMediator mediator = null) : BindableBase
{
    /// <summary>
    /// Starts as null when the parameterless form is used, so derived classes must receive a
    /// mediator through SetMediator before they notify anyone.
    /// </summary>
    protected IConnectionConfiguratorMediator _mediator = mediator;

    /// <summary>
    /// Used for setting a mediator.
    /// </summary>
    /// <param name="mediator">Mediator to be set.</param>
    public void SetMediator(IConnectionConfiguratorMediator mediator)
    {
        // Replaces any mediator passed to the constructor; the configurator sets itself here
        // during its own initialization.
        _mediator = mediator;
    }

    /// <summary>
    /// Creates a numeric output value form the given values.
    /// </summary>
    /// <param name="value">The value to use for the numeric output value.</param>
    /// <param name="defaultValue">
    /// The value to use if "<paramref name="value" />" is "<see langword="null" />".
    /// </param>
    /// <returns>The specified value as <see cref="NumericOutputValue" /></returns>
    /// <remarks>Returns <see langword="null" /> if both given values are "<see langword="null" />".</remarks>
    protected NumericOutputValue GetNumericOutputValue(double? value, double? defaultValue = null)
    {
        // The default applies only when value is null, so a value of 0 is kept and never replaced
        // by the default.
        if ((value ?? defaultValue) is not { } resultValue)
        {
            return null;
        }

        // Always two decimals in the length unit group, so every result here is shown as a length.
        return new NumericOutputValue(resultValue, 2, UnitGroupId.Length);
    }
}
