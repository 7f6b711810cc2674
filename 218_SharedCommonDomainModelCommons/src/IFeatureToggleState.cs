using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Feature toggle state.
    /// </summary>
    /// <remarks>
    /// The serialization semantics defined by <see cref="StringUtility.DefaultSerializerSettings"/>, especially the <see cref="ContractResolver"/> will be used.
    /// </remarks>
    public interface IFeatureToggleState
    {
        /// <summary>
        /// Use bearing lifetime expert.
        /// </summary>
        bool BearingLifetimeExpert { get; }

        /// <summary>
        /// Gets a value indicating whether to log exceptions during load articlestream for source text
        /// </summary>
        bool EnableArticleTextLogging { get; }

        /// <summary>
        /// Gets a value indicating whether to enable print redesign mode components
        /// </summary>
        bool UsePrintRedesignMode { get; }

        /// <summary>
        /// Toggle for the linear motor air gap input.
        /// </summary>
        bool LinearMotorAirGap { get; }

        /// <summary>
        /// Toggle for the dynamic brake check on servo motors.
        /// </summary>
        bool DynamicBrakeCheck4ServoMotor { get; }

        /// <summary>
        /// Toggle for showing the converter limit in the motor view.
        /// </summary>
        bool ShowConverterLimitAtMotor { get; }

        /// <summary>
        /// Gets a value indicating whether dummies for website will be displayed
        /// </summary>
        bool EnableWebDummiesView { get; }

        /// <summary>
        /// Gets a value indicating whether ELV future product series S210 DCP and CUA will be displayed
        /// </summary>
        bool ELVFutureProductSeries { get; }

        /// <summary>
        /// Toggle for extra low voltage integrated converters.
        /// </summary>
        bool ELVIntegratedConverter { get; }

        /// <summary>
        /// Toggle for the named control unit.
        /// </summary>
        bool EnableCU3203 { get; }

        /// <summary>
        /// Toggle for the named geared motor series.
        /// </summary>
        bool EnableGeared1FZ1 { get; }

        /// <summary>
        /// Converts state to dictionary.
        /// </summary>
        IDictionary<string, bool> ToDictionary();
    }
}
