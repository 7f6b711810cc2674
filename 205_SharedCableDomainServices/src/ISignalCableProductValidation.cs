using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Shared.Cable.DomainServices
{
    /// <summary>
    /// Checks of one signal cable connection against its device and the available products.
    /// </summary>
    public interface ISignalCableProductValidation
    {
        /// <summary>
        /// Validates if it is possible to connect the signal cable connection with the device.
        /// </summary>
        /// <returns>Validation result.</returns>
        ValidationResult ValidateSignalConnectionInterface();

        /// <summary>
        /// Validates if the combination of signal cable connection and device connection
        /// is valid.
        /// </summary>
        /// <returns>Validation result.</returns>
        public ValidationResult ValidateConnectionValidity();

        /// <summary>
        /// Checks if the basic cable and the optional adapter cable and the possibly required extension cable
        /// are suitable for connecting to the signal connection and the device connection.
        /// </summary>
        /// <returns>True if the cable connection and the cable are suitable, otherwise false.</returns>
        ValidationResult ValidateCableSuitability();

        /// <summary>
        /// Checks if the basic cable and the optional adapter cable and the possibly required extension cable
        /// are suitable for connecting to the signal connection and the device connection.
        /// </summary>
        /// <param name="basicCableOrderNumber">Basic cable order number.</param>
        /// <param name="adapterCableOrderNumber">Adapter cable order number.</param>
        /// <param name="extensionCableOrderNumbers">Extension cable order numbers.</param>
        /// <returns>True if the cable connection and the cable are suitable, otherwise false.</returns>
        public ValidationResult ValidateCableSuitability(string basicCableOrderNumber, string adapterCableOrderNumber, IEnumerable<string> extensionCableOrderNumbers);

        /// <summary>
        /// Validates if the product is still in production and in sales.
        /// </summary>
        /// <returns>True if valid. False if not available anymore.</returns>
        ValidationResult ValidateProductAvailability();
    }
}
