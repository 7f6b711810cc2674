using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Entry point for validation; the Iec and Ul members give access to the validator for each
    /// standard.
    /// </summary>
    public interface ILoadValidator
    {
        /// <summary>
        /// IEC-specific validator.
        /// </summary>
        ILoadIecValidator Iec { get; }

        ILoadUlValidator Ul { get; }

        /// <summary>
        /// A load is considered complete when it meets the requirements
        /// of the minimal mandatory values needed to create an E-Circuit.
        /// Returns true if Type, Power, Voltage are set
        /// </summary>
        bool AreMandatoryPropertiesSet(ICpdElectricalLoad load);

        /// <summary>
        /// Validates a load of either standard.
        /// </summary>
        LoadStatus Validate(ICpdElectricalLoad load);
    }
}
