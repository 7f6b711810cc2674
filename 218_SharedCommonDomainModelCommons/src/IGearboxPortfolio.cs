using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Common interface for Gearbox Portfolio.
    /// This is required due to the fact that there are 2 seperate classes for the Rotary and Linear gearbox (at least in web).
    /// Having the common interface allows avoid code duplication as both the Linear and Rotary gearbox will implement this interface.
    /// </summary>
    public interface IGearboxPortfolio
    {
        /// <summary>
        /// Gets or sets a boolean value indicating whether the current module is enabled.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// The value (selection) corresponding to the current module.
        /// </summary>
        GearboxCoupling Coupling { get; set; }

        /// <summary>
        /// The value (selection) corresponding to the current module.
        /// </summary>
        GearboxCategory GearboxCategory { get; set; }
    }
}
