/*
 * Simulates DQ connection commands and queries without a real DQ backend. Commands change a set of
 * static flags, and queries read those flags back. Because the state is static, every instance
 * shares it, including those from both factories, and every endpoint id is ignored. Each command
 * ends by renaming the axis.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.UI.Backend.DqConnectionProviderStubs
{
    public class DqConnectionProviderStub : IDqConnectionCommandProvider, IDqConnectionInfoProvider
    {
        public IAxis Axis { get; }

        public DqConnectionProviderStub(IAxis axis)
        {
            Axis = axis;
        }

        /// <summary>
        /// Reports the provider as unavailable, even though the command and query methods still
        /// work.
        /// </summary>
        public bool IsAvailable => false;
        
        /// <summary>
        /// Appends a period to the axis name, for example "X1" becomes "X1.", so every command
        /// makes the name one character longer.
        /// </summary>
        private void TriggerUpdate()
        {
            var name = Axis.Name;
            Axis.ChangeName(name + '.');
        }

        public void AddConnection(string dqEndpointId)
        {
            IsDqConnectionCreatedValue = true;
            DqHasAnyCableValue = false;
            ExtensionCountValue = 0;

            TriggerUpdate();
        }

        public void EditConnection(string dqEndpointId)
        {
            DqHasAnyCableValue = true;
            // Cycles the extension count through 0, 1, 2, 3 and back to 0, because of the modulus
            // by DqExtensionCount + 1 = 4. For example, (3 + 1) % 4 = 0.
            ExtensionCountValue = (ExtensionCountValue + 1) % (DqExtensionCount + 1);

            TriggerUpdate();
        }

        public void RemoveConnection(string dqEndpointId)
        {
            IsDqConnectionCreatedValue = false;
            DqHasAnyCableValue = false;
            ExtensionCountValue = 0;

            TriggerUpdate();
        }

        public bool DoesConnectionExist(string dqEndpointId) => IsDqConnectionCreatedValue;
        public bool ConnectionHasAnyCable(string dqEndpointId) => DqHasAnyCableValue;

        public int GetExtensionCount(string dqEndpointId) => ExtensionCountValue;

        public bool GetAddMountingComponents(string dqEndpointId) => AddMountingComponentsValue;

        public ValidationResult GetValidationResult(string dqEndpointId)
        {
            // A connection that doesn't exist is Irrelevant rather than an error, and any existing
            // one is Ok.
            return !DoesConnectionExist(dqEndpointId) ? ValidationResult.Irrelevant : ValidationResult.Ok;
        }

        public double GetBasicCableLength(string dqEndpointId) => 7.77;
        public bool GetBasicCableIsTrailable(string dqEndpointId) => IsTrailableValue;

        public double GetFirstExtensionCableLength(string dqEndpointId) => 1.11;
        public bool GetFirstExtensionCableIsTrailable(string dqEndpointId) => IsTrailableValue;

        public double GetSecondExtensionCableLength(string dqEndpointId) => 2.22;
        public bool GetSecondExtensionCableIsTrailable(string dqEndpointId) => IsTrailableValue;

        public double GetThirdExtensionCableLength(string dqEndpointId) => 3.33;
        public bool GetThirdExtensionCableIsTrailable(string dqEndpointId) => IsTrailableValue;

        private const int DqExtensionCount = 3;

        /// <summary>
        /// Cables count as trailable only while fewer than three extensions are set, so all four
        /// trailable getters turn false once the count reaches 3.
        /// </summary>
        private static bool IsTrailableValue => ExtensionCountValue < DqExtensionCount;

        private static bool IsDqConnectionCreatedValue { get; set; } = false;
        private static bool DqHasAnyCableValue { get; set; } = false;
        /// <summary>
        /// Mounting components are added on the same condition as trailability, so the two values
        /// always change together.
        /// </summary>
        private static bool AddMountingComponentsValue => ExtensionCountValue < DqExtensionCount;

        private static int ExtensionCountValue { get; set; } = 0;
    }
}
