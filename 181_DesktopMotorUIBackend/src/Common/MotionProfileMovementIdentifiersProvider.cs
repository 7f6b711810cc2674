/*
 * Turns a braking record and an axis into a movement index and a movement name taken from the axis
 * motion profile. The public method reads the index from the braking details, then looks the name
 * up in the movement list of the restored profile. Any missing link along the way gives index -1.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel.MechanicalBrake;
using System.Diagnostics.CodeAnalysis;

namespace Desktop.Motor.UI.Backend.Common;
public static class MotionProfileMovementIdentifiersProvider
{
    internal static int GetMovementIndexFromBrakingDetails(BrakingDetails? brakingDetails)
    {
        // -1 marks "no movement". The later lookup rejects any negative index.
        if (brakingDetails == null)
        {
            return -1;
        }

        return brakingDetails.MovementIndex;
    }

    /// <summary>
    /// Returns an empty list for a null axis, an absent load group or motion profile, or a profile
    /// that fails to restore. Callers therefore only need to check the count.
    /// </summary>
    internal static List<MotionProfileMovement> GetMovementsFromAxis(IReadOnlyAxis readOnlyAxis)
    {
        if (readOnlyAxis == null)
        {
            return new List<MotionProfileMovement>();
        }

        IReadOnlyMotionProfile? readOnlyMotionProfile = readOnlyAxis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile();
        if (readOnlyMotionProfile == null)
        {
            return new List<MotionProfileMovement>();
        }

        if (!readOnlyMotionProfile.TryRestoreMotionProfile(out MotionProfile? motionProfile))
        {
            return new List<MotionProfileMovement>();
        }

        return motionProfile!.Movements;
    }

    internal static bool TryGetMovementNameForMovementIndex(IReadOnlyAxis readOnlyAxis, int movementIndex, [NotNullWhen(true)] out string? movementName)
    {
        // Preset to empty so that every false return leaves a non-null, empty name.
        movementName = string.Empty;

        if (movementIndex < 0)
        {
            return false;
        }

        if (readOnlyAxis == null)
        {
            return false;
        }

        List<MotionProfileMovement> motionProfileMovements = GetMovementsFromAxis(readOnlyAxis);
        if (!motionProfileMovements.Any())
        {
            return false;
        }

        // Example: with three movements, index 3 gives Count 3 <= 3, so the method returns false.
        if (motionProfileMovements.Count <= movementIndex)
        {
            return false;
        }

        if (motionProfileMovements[movementIndex].Name == null)
        {
            return false;
        }

        movementName = motionProfileMovements[movementIndex].Name!.Value;
        return true;

    }

    public static Tuple<int, string?> GetMotionProfileMovementIdentifiersForBrakingDetails(BrakingDetails? brakingDetails, IReadOnlyAxis? readOnlyaxis)
    {
        int movementIndex = GetMovementIndexFromBrakingDetails(brakingDetails);
        string? movementName = null;
        // The null-forgiving axis is still checked for null inside the lookup. On failure the
        // index becomes -1 and the name stays empty, so the result is (-1, "").
        if (!TryGetMovementNameForMovementIndex(readOnlyaxis!, movementIndex, out movementName))
        {
            movementIndex = -1;
        }

        return new Tuple<int, string?>(movementIndex, movementName);
    }
}
