/*
 * Holds the inputs for validating one control unit: CU data, CPU data and DriveCliqHubCount. Clone
 * copies each part, and Equals and GetHashCode compare content, so two separately built inputs
 * with the same data are equal.
 */
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.VS_ControlUnitValidation;

public sealed class ControlUnitValidationInput
    : ICloneable<ControlUnitValidationInput>, IEquatable<ControlUnitValidationInput>
{
    public CuValidationData CuValidationData { get; init; }
    public CpuValidationData CpuValidationData { get; init; }
    public int DriveCliqHubCount { get; init; }

    /// <summary>
    /// Both data objects start non-null. An initializer can still set them to null, which Clone and
    /// Equals tolerate.
    /// </summary>
    public ControlUnitValidationInput()
    {
        CuValidationData = new();
        CpuValidationData = new();
    }

    /// <summary>
    /// The null-conditional calls keep a null property null in the copy instead of throwing. The
    /// count is a value type and is copied directly.
    /// </summary>
    public ControlUnitValidationInput Clone() => new()
    {
        CuValidationData = CuValidationData?.CloneSafe(),
        CpuValidationData = CpuValidationData?.CloneSafe(),
        DriveCliqHubCount = DriveCliqHubCount
    };

    public override bool Equals(object obj) => Equals(obj as ControlUnitValidationInput);

    public bool Equals(ControlUnitValidationInput other)
    {
        if (ReferenceEquals(this, other))
            return true;

        return other != null
               && EqualityComparer<CuValidationData>.Default.Equals(CuValidationData, other.CuValidationData)
               && EqualityComparer<CpuValidationData>.Default.Equals(CpuValidationData, other.CpuValidationData)
               && DriveCliqHubCount == other.DriveCliqHubCount;
    }

    /// <summary>
    /// Hashes the same three members that Equals compares.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(CuValidationData, CpuValidationData, DriveCliqHubCount);
}
