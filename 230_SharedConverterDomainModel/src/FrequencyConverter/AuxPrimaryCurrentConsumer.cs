/*
 * Describes one primary consumer on the auxiliary current supply together with what hangs off it:
 * string pairs, its product type and product data ID, secondary consumers, sensor-module inputs
 * each paired with a flag, and terminal-module and hub 24 V consumers. The constructor sets all
 * state once, and init-only properties expose it. Clone builds a new instance, cloning the product
 * data ID, the secondary consumers and the sensor-module inputs, and handing the remaining lists
 * over as they are. Equals and GetHashCode both cover the same seven members, so instances can be
 * matched or used as keys in collections.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public class AuxPrimaryCurrentConsumer : EqualityComparerBase<AuxPrimaryCurrentConsumer>, ICloneable<AuxPrimaryCurrentConsumer>
{
    public IEnumerable<(string, string)> PrimaryConsumers { get; init; }
    public ProductType ProductType { get; init; }
    public IProductDataID ProductDataId { get; init; }
    public IReadOnlyList<AuxSecondaryCurrentConsumer> SecondaryConsumers { get; init; }
    public IReadOnlyList<(SmcFor24VInput, bool)> SensorModuleConsumers { get; init; }
    public IReadOnlyList<Simple24VConsumer> TerminalModuleConsumers { get; init; }
    public IReadOnlyList<Simple24VConsumer> HubConsumers { get; init; }

    public AuxPrimaryCurrentConsumer(IEnumerable<(string, string)> primaryConsumers,
                                     ProductType productType,
                                     IProductDataID productDataId,
                                     IReadOnlyList<AuxSecondaryCurrentConsumer> secondaryConsumers,
                                     IReadOnlyList<(SmcFor24VInput input, bool)> sensorModuleConsumers,
                                     IReadOnlyList<Simple24VConsumer> terminalModuleConsumers,
                                     IReadOnlyList<Simple24VConsumer> hubConsumers)
    {
        PrimaryConsumers = primaryConsumers;
        ProductType = productType;
        ProductDataId = productDataId;
        SecondaryConsumers = secondaryConsumers;
        SensorModuleConsumers = sensorModuleConsumers;
        TerminalModuleConsumers = terminalModuleConsumers;
        HubConsumers = hubConsumers;
    }

    public AuxPrimaryCurrentConsumer Clone()
    {
        // The sensor-module list is rebuilt pair by pair because each SmcFor24VInput is cloned
        // while its flag is copied as a value. If SensorModuleConsumers is null, the clone gets an
        // empty list rather than null.
        List<(SmcFor24VInput, bool)> clonedSmcSensorModules = new();
        if (SensorModuleConsumers != null)
        {
            foreach (var (input, value) in SensorModuleConsumers)
            {
                clonedSmcSensorModules.Add((input.CloneSafe(), value));
            }
        }
        
        return new AuxPrimaryCurrentConsumer(
            PrimaryConsumers,
            ProductType,
            ProductDataId?.Clone(),
            SecondaryConsumers?.CloneEnumerable().ToList(),
            clonedSmcSensorModules,
            TerminalModuleConsumers,
            HubConsumers);
    }

    /// <summary>
    /// Returns false at the first member that differs. The lists go through SequenceEqualSafe. The
    /// product data ID goes through the static object.Equals, so two null IDs count as equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        if (obj is not AuxPrimaryCurrentConsumer data)
            return false;

        if (!PrimaryConsumers.SequenceEqualSafe(data.PrimaryConsumers))
            return false;

        if (this.ProductType != data.ProductType)
            return false;

        if (!Equals(ProductDataId, data.ProductDataId))
            return false;

        if (!SecondaryConsumers.SequenceEqualSafe(data.SecondaryConsumers))
            return false;

        if (!SensorModuleConsumers.SequenceEqualSafe(data.SensorModuleConsumers))
            return false;

        if (!TerminalModuleConsumers.SequenceEqualSafe(data.TerminalModuleConsumers))
            return false;

        if (!HubConsumers.SequenceEqualSafe(data.HubConsumers))
            return false;

        return true;
    }

    /// <summary>
    /// Each list is hashed through GetEnumerableHashCode, matching the SequenceEqualSafe checks in
    /// Equals, and the product data ID is hashed directly.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            PrimaryConsumers.GetEnumerableHashCode(),
            ProductType,
            ProductDataId,
            SecondaryConsumers.GetEnumerableHashCode(),
            SensorModuleConsumers.GetEnumerableHashCode(),
            TerminalModuleConsumers.GetEnumerableHashCode(),
            HubConsumers.GetEnumerableHashCode());
    }
}
