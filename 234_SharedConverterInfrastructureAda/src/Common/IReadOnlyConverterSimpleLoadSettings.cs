using Siemens.Sizer.Significance;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.Common
{
    /// <summary>
    /// Defines the ReadOnlyConverterSimpleLoadSettings Interface
    /// </summary>
    public interface IReadOnlyConverterSimpleLoadSettings
    {
        /// <summary>
        /// Gets the overload values specification.
        /// </summary>
        /// <returns>true: ON, false: OFF</returns>
        bool IsOverloadValuesChecked();

        /// <summary>
        /// Gets the required root mean square current.
        /// </summary>
        /// <returns>SZDouble</returns>
        SZDouble? GetRequiredRMSCurrent();

        /// <summary>
        /// Gets the required mean power.
        /// </summary>
        /// <returns>SZDouble</returns>
        SZDouble? GetRequiredMeanPower();

        /// <summary>
        /// Gets the required maximum current.
        /// </summary>
        /// <returns>SZDouble</returns>
        SZDouble? GetRequiredMaxCurrent();

        /// <summary>
        /// Gets the required maximum power.
        /// </summary>
        /// <returns>SZDouble</returns>
        SZDouble? GetRequiredMaxPower();
    }
}
