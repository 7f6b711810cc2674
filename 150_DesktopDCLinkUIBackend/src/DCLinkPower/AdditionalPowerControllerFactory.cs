using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Backend.DCLinkPower;

/// <summary>
/// Builds one AdditionalPowerController per DC link. All of them share this factory's observer and
/// unit converter.
/// </summary>
public class AdditionalPowerControllerFactory : IPowerControllerFactory<AdditionalPowerController>
{
    private readonly IChangeObserver _changeObserver;

    /// <summary>Gets the unit converter.</summary>
    /// <value>The unit converter.</value>
    public IUnitConverter UnitConverter { get; init; }

    /// <summary>Initializes a new instance of the <see cref="AdditionalPowerControllerFactory" /> class.</summary>
    /// <param name="changeObserver">The change observer.</param>
    /// <param name="unitConverter">The unit converter.</param>
    public AdditionalPowerControllerFactory(IChangeObserver changeObserver, IUnitConverter unitConverter)
    {
        _changeObserver = changeObserver;
        UnitConverter = unitConverter;
    }

    public AdditionalPowerController CreateController(IDCLink dcLink)
    {
        // The controller is not initialised here. The caller must call Initialize before use and
        // Deinitialize afterwards to unregister from the observer.
        return new AdditionalPowerController(_changeObserver, dcLink, UnitConverter);
    }
}
