/*
 * Replaces each deprecated control method with the control mode that now stands for it, so
 * migrated projects carry a mode.
 */
using Desktop.Common.Infrastructure.ProjectMigration.CTVersionObjects;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_09VersionObjects
{
  public static class ControlMethodExtensions
  {
    /// <summary>
    /// Converts the deprecated <see cref="ControlMethod"/> to the <see cref="ControlMode"/>.
    /// </summary>
    public static ControlMode ToControlMode(this ControlMethod controlMethod)
    {
      switch (controlMethod)
      {
        case ControlMethod.SC:
          return ControlMode.Servo;
        case ControlMethod.V_f:
          return ControlMode.V_f;
        case ControlMethod.VC:
        // Both vector methods become the single Vector mode, so the mapping cannot be reversed.
        case ControlMethod.SLVC:
          return ControlMode.Vector;
        // Any other value falls back to Servo.
        default:
          return ControlMode.Servo;
      }
    }
  }
}
