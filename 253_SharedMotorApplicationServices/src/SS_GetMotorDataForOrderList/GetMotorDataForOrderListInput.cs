/*
 * Holds the input for looking up a motor's order-list data: a product data id, dimensioning
 * specifications, a motor solution, a supply system and a converter data provider. Clone copies
 * the id, the specifications and the provider, and passes the two remaining values through. Equals
 * and GetHashCode use the same five members, so the input can act as a value key, for example
 * against the request table limit of the service that consumes it.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList;

public class GetMotorDataForOrderListInput : EqualityComparerBase<GetMotorDataForOrderListInput>, ICloneable<GetMotorDataForOrderListInput>
{
    #region constructors
    /// <summary>
    /// Values are stored without validation; the service job rejects input whose product data id is
    /// missing or has an empty base type.
    /// </summary>
    public GetMotorDataForOrderListInput(MotorProductDataId motorProductDataId, MotorDimensioningSpecifications motorDimensioningSpecifications, MotorSolution motorSolution, StandardSupplySystem standardSupplySystem, IConverterDataProvider converterDataProvider)
    {
        MotorProductDataId = motorProductDataId;
        MotorDimensioningSpecifications = motorDimensioningSpecifications;
        MotorSolution = motorSolution;
        StandardSupplySystem = standardSupplySystem;
        ConverterDataProvider = converterDataProvider;
    }
    #endregion

    #region properties
    public MotorSolution MotorSolution { get; }
    public MotorDimensioningSpecifications MotorDimensioningSpecifications { get; }
    public MotorProductDataId MotorProductDataId { get; }

    public StandardSupplySystem StandardSupplySystem { get; }
    public IConverterDataProvider ConverterDataProvider { get; }

    public GetMotorDataForOrderListInput Clone()
    {
        MotorProductDataId? motorProductDataId = null;
        if (MotorProductDataId != null)
        {
            // Clone returns a value that is cast with as, so the copy would be null if that value
            // were not a MotorProductDataId.
            motorProductDataId = MotorProductDataId.Clone() as MotorProductDataId;
        }

        MotorDimensioningSpecifications? motorDimensioningSpecifications = null;
        if (MotorDimensioningSpecifications != null)
        {
            motorDimensioningSpecifications = MotorDimensioningSpecifications.Clone();
        }

        // MotorSolution and StandardSupplySystem are passed to the copy as they are, without
        // cloning.
        return new GetMotorDataForOrderListInput(
            motorProductDataId: motorProductDataId,
            motorDimensioningSpecifications: motorDimensioningSpecifications,
            motorSolution: MotorSolution,
            standardSupplySystem: StandardSupplySystem,
            converterDataProvider: ConverterDataProvider?.Clone()
            );
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GetMotorDataForOrderListInput other)
        {
            return false;
        }

        if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, other.MotorDimensioningSpecifications))
        {
            return false;
        }

        if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, other.MotorProductDataId))
        {
            return false;
        }

        // Solution and supply system are compared with the != operator instead of a comparer.
        if (MotorSolution != other.MotorSolution)
        {
            return false;
        }

        if (StandardSupplySystem != other.StandardSupplySystem)
        {
            return false;
        }

        // For the interface-typed provider, the default comparer calls the Equals of the runtime
        // object, and two null providers count as equal.
        if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // The provider is hashed through the same default comparer that Equals uses, which yields
        // 0 for a null provider.
        return HashCode.Combine(MotorDimensioningSpecifications, MotorProductDataId, MotorSolution, StandardSupplySystem, EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider));
    }
    #endregion
}
