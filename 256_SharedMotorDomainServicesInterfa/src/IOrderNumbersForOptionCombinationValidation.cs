using System.Collections.Generic;

namespace Shared.Motor.DomainServices.Interfaces
{
    /// <summary>
    /// Interface for storing order numbers to perform validations regarding option combinations.
    /// </summary>
    public interface IOrderNumbersForOptionCombinationValidation
    {
        /// <summary>
        /// Order number of converter or power modules
        /// </summary>
        string ConverterOrPMOrderNumber { get; }

        /// <summary>
        /// Control unit order number possibly above the power module, or the dummy order number of an integrated converter
        /// </summary>
        string CUOrderNumber { get; }

        /// <summary>
        /// Order number of the brake relay of the inverter part, or the dummy order number of an integrated converter
        /// </summary>
        string BrakeRelayOrderNumber { get; }

        /// <summary>
        /// order number of the voltage protection module
        /// </summary>
        string VpmOrderNumber { get; }

        /// <summary>
        /// Order numbers of all devices above CU or brake relay
        /// </summary>
        /// <remarks>This method is only a convenience to avoid iteration over all 4 order numbers.</remarks>
        IEnumerable<string> OrderNumbers { get; }
    }
}
