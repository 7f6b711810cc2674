/*
 * Checks whether a cable run stays within the permissible length. CheckCable asks the provider for
 * the maximum length of a shielded or unshielded cable. It adds a fixed offset per extension to
 * the selected lengths and compares the two values.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices;

public class LengthChecker
{
    private IPermissibleCableLengthProvider PermissibleLengthProvider { get; }

    private bool IsCableShielded { get; }

    public double OffsetPerCableExtension { get; }

    public LengthChecker(IPermissibleCableLengthProvider permissibleCableLengthProvider, bool isCableShielded, double offsetPerCableExtension)
    {
        PermissibleLengthProvider = permissibleCableLengthProvider ?? throw new ArgumentNullException(nameof(permissibleCableLengthProvider));
        IsCableShielded = isCableShielded;
        OffsetPerCableExtension = offsetPerCableExtension;
    }

    public (ValidationResult checkResult, double effectiveLength, SZDouble? maxPermissibleLength) CheckCable(
        double sumOfSelectedLengths,
        int countOfExtensions)
    {
        var maxLength = PermissibleLengthProvider.GetPermissibleCableLength(IsCableShielded);
        // The cable tail length is passed as 0 here, so only the selected lengths and the
        // extension offsets count.
        var effectiveLength = GetEffectiveLength(0, sumOfSelectedLengths, countOfExtensions, OffsetPerCableExtension);

        ValidationResult checkResult;
        // When the provider cannot give a maximum length, the result is Unknown rather than Error.
        if (!maxLength.HasValue)
        {
            checkResult = ValidationResult.Unknown;
        }
        else if (IsLengthAllowed(maxLength.Value, effectiveLength))
        {
            checkResult = ValidationResult.Ok;
        }
        else
        {
            checkResult = ValidationResult.Error;
        }

        return (checkResult, effectiveLength, maxLength);
    }

    public static double GetEffectiveLength(double cableTailLength, double sumOfSelectedLengths, int countOfExtensions, double offsetPerCableExtension)
    {
        // Example: tail 0, selected lengths summing to 40, 2 extensions and an offset of 1.5 give
        // 0 + 40 + 3 = 43.
        var lengthForExtensions = offsetPerCableExtension * countOfExtensions;
        return cableTailLength + sumOfSelectedLengths + lengthForExtensions;
    }

    private bool IsLengthAllowed(SZDouble permissibleLength, double effectiveLength)
    {
        // Equal lengths pass, because the permissible length only has to be greater than or equal
        // to the effective length.
        return Compare.Double.IsGreaterOrEqualWithMaxSignificance(permissibleLength, effectiveLength);
    }
}
