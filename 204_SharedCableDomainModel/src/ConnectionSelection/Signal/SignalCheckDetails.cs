/*
 * Pairs the validation result for the current signal connection with an overall result across the
 * signal connections; both are set once in the constructor and read-only.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainModel.ConnectionSelection.Signal
{
    public class SignalCheckDetails
    {
        public SignalCheckDetails(ValidationResult result4CurrentConnection, OverallSignalConnValidationResult result4OverallConnections)
        {
            Result4CurrentConnection = result4CurrentConnection;
            Result4OverallConnections = result4OverallConnections;
        }

        public ValidationResult Result4CurrentConnection { get; }
        public OverallSignalConnValidationResult Result4OverallConnections { get; }
    }
}
