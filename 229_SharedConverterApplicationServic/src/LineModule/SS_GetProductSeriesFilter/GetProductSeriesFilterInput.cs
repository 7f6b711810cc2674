// Missing from the first commit: input of the line-module series filter service (written from 141's ProductFilterController).
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;

/// <summary>
/// The line module constructions that the motor modules on the DC link allow; compared by value.
/// </summary>
public sealed class GetProductSeriesFilterInput : ICloneable<GetProductSeriesFilterInput>
{
    public GetProductSeriesFilterInput(IReadOnlyList<TypeOfConstruction> supportedTypeOfConstructions)
    {
        SupportedTypeOfConstructions = supportedTypeOfConstructions;
    }

    public IReadOnlyList<TypeOfConstruction> SupportedTypeOfConstructions { get; }

    public GetProductSeriesFilterInput Clone() => new(SupportedTypeOfConstructions?.ToList());

    public override bool Equals(object obj) =>
        obj is GetProductSeriesFilterInput other && SupportedTypeOfConstructions.SequenceEqualSafe(other.SupportedTypeOfConstructions);

    public override int GetHashCode() => SupportedTypeOfConstructions.GetEnumerableHashCode();
}
