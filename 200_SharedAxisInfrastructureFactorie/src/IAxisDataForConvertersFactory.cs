using Shared.Axis.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    /// <summary>
    /// Common base of the factories that build the axis data for converter sizing; the converter controllers hold it.
    /// </summary>
    public interface IAxisDataForConvertersFactory
    {
        /// <summary>
        /// Builds the axis data used when sizing motor modules.
        /// </summary>
        IAxisDataForMM GetAxisDataForMotorModules(string axisId);
    }
}
