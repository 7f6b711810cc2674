using Siemens.Sizer.Significance;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.Common
{
    /// <summary>
    /// Defines the ConverterSimpleLoadSettings Interface
    /// </summary>
    public interface IConverterSimpleLoadSettings : IReadOnlyConverterSimpleLoadSettings
    {
        /// <summary>
        /// Sets the overload values specification.
        /// </summary>
        /// <param name="isOverloadValuesChecked">bool</param>
        void SetIsOverloadValuesChecked(bool isOverloadValuesChecked);

        /// <summary>
        /// Sets the required root mean square current.
        /// </summary>
        /// <param name="requiredRMSCurrent">SZDouble</param>
        void SetRequiredRMSCurrent(SZDouble? requiredRMSCurrent);

        /// <summary>
        /// Sets the required mean power.
        /// </summary>
        /// <param name="requiredMeanPower">SZDouble</param>
        void SetRequiredMeanPower(SZDouble? requiredMeanPower);

        /// <summary>
        /// Sets the required maximum current.
        /// </summary>
        /// <param name="requiredMaxCurrent">SZDouble</param>
        void SetRequiredMaxCurrent(SZDouble? requiredMaxCurrent);

        /// <summary>
        /// Sets the required maximum power.
        /// </summary>
        /// <param name="requiredMaxPower">SZDouble</param>
        void SetRequiredMaxPower(SZDouble? requiredMaxPower);
    }
}
