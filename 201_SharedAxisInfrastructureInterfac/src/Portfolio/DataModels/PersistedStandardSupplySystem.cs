/*
 * Holds a supply system's voltage, phase count and frequency as an immutable record, with value
 * equality across all three integers.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.Significance;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.MultiAxis.Infrastructure.Interfaces;
using Shared.Common.DomainModel;

namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels
{
    public sealed record PersistedStandardSupplySystem
    {
        /// <summary>
        /// The parameterless constructor doesn't mark these required members as set, so every
        /// object initializer must assign all three, and init prevents later changes.
        /// </summary>
        public required int Voltage { get; init; }
        public required int Phases { get; init; }
        public required int Frequency { get; init; }

        /// <summary>
        /// Initialises a new <see cref="PersistedStandardSupplySystem"/>.
        /// </summary>
        public PersistedStandardSupplySystem()
        {
        }

    }
}
