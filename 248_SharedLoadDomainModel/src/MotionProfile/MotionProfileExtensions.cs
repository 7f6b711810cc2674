/*
 * A profile counts as empty when null or with zero movements; null Movements is not empty.
 */
namespace Shared.Load.DomainModel.MotionProfile;
public static class MotionProfileExtensions {
    public static bool IsEmpty(this MotionProfile? profile) => profile == null || profile.Movements?.Count == 0;
}
