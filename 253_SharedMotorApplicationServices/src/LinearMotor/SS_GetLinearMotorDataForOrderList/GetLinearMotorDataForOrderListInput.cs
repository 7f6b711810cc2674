/*
 * Carries the linear motor product id, its dimensioning specs and a converter data provider as the
 * input of the order-list service, with copying and value equality. Clone copies each member
 * through its own Clone call and keeps a null member null. Equals compares all three members with
 * their default comparers, and GetHashCode combines the same three so that equal inputs hash
 * alike.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList;

/// <summary>
/// Input for the service function <see cref="SS_GetLinearMotorDataForOrderList"/> 
/// </summary>
public class GetLinearMotorDataForOrderListInput(LinearMotorProductDataId linearMotorProductDataId,
    LinearMotorDimSpecs linearMotorDimSpecs, IConverterDataProvider converterDataProvider)
     : EqualityComparerBase<GetLinearMotorDataForOrderListInput>, ICloneable<GetLinearMotorDataForOrderListInput>
{
    /// <summary>
    /// Set once by the primary constructor; the constructor has no null checks, so any member may
    /// be null, which Clone and Equals allow for.
    /// </summary>
    public LinearMotorDimSpecs LinearMotorDimSpecs { get; } = linearMotorDimSpecs;
    public LinearMotorProductDataId LinearMotorProductDataId { get; } = linearMotorProductDataId;
    public IConverterDataProvider ConverterDataProvider { get; } = converterDataProvider;


    /// <inheritdoc cref="ICloneable{T}.Clone"/>
    public GetLinearMotorDataForOrderListInput Clone()
    {
        LinearMotorProductDataId? motorProductDataIdClone = null;
        if (LinearMotorProductDataId != null)
        {
            // The as cast gives null if the cloned object is not a LinearMotorProductDataId, so
            // the copy can end up with a null id.
            motorProductDataIdClone = LinearMotorProductDataId.Clone() as LinearMotorProductDataId;
        }
        LinearMotorDimSpecs? dimSpecsClone = null;
        if (LinearMotorDimSpecs != null)
        {
            dimSpecsClone = LinearMotorDimSpecs.Clone();
        }
        // Null members are passed on as null, and the provider is cloned only when it is present.
        var input = new GetLinearMotorDataForOrderListInput(motorProductDataIdClone, dimSpecsClone, ConverterDataProvider?.Clone());
        return input;
    }

    /// <summary>
    /// Overridden Equals operator
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object? obj)
    {
        if (this == obj) return true;
        var other = obj as GetLinearMotorDataForOrderListInput;
        // A null argument or an object of another type is never equal.
        if (other == null) return false;

        // The default comparer treats two nulls as equal and one null as unequal, and otherwise
        // calls the member's own Equals.
        if (!EqualityComparer<LinearMotorDimSpecs>.Default.Equals(LinearMotorDimSpecs, other.LinearMotorDimSpecs)) return false;
        if (!EqualityComparer<LinearMotorProductDataId>.Default.Equals(LinearMotorProductDataId, other.LinearMotorProductDataId)) return false;
        if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider)) return false;

        return true;
    }

    /// <summary>
    /// Overridden GetHashCode operator
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode() => HashCode.Combine(LinearMotorDimSpecs, LinearMotorProductDataId, EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider));
}
