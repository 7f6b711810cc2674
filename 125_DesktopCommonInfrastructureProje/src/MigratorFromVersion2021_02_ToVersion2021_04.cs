/*
 * Upgrades rotary motor devices from the 2021_02 to the 2021_04 layout by adding properties they
 * may lack. Three independent updates run for each rotary motor. Asynchronous motors
 * (MainsMotorAtConverter) get a V_f control method, while servo motors get InertiaClasses and
 * RatedSpeeds lists holding only Any. Every update checks the stored MotorSolution first and keeps
 * any value already present, so a repeated run changes nothing more.
 */
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2021_02VersionObjects;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2021_02_ToVersion2021_04 : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
            if (graph == null) throw new ArgumentNullException(nameof(graph));

            // Devices of other types are skipped; each update decides on its own from the stored
            // MotorSolution.
            foreach (var motorDevice in graph.GetDevices())
            {
                if (motorDevice.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()))
                {
                    UpdateMotorControlMethod(motorDevice);

                    UpdateMotorInertiaClasses(motorDevice);

                    UpdateMotorRatedSpeeds(motorDevice);
                }
            }
        }

        /// <summary>
        /// All changes are made in DoMigration, so the second phase has nothing to do.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph){ }

        private void UpdateMotorControlMethod(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            if (!MotorSolutionIsAsynchronous(motor))
            {
                return;
            }

            // Any stored control method is kept, whatever its value.
            if (MotorPropertyControlMethodDoesExist(motor))
            {
                return;
            }

            CreateMotorPropertyControlMethodWithDefaultValue(motor);
        }

        private void UpdateMotorInertiaClasses(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            if (!MotorSolutionIsServo(motor))
            {
                return;
            }

            // Only a stored list with at least one entry counts; a missing or empty list is
            // replaced by the default.
            if (MotorPropertyInertiaClassesDoesExist(motor))
            {
                return;
            }

            CreateMotorPropertyInertiaClassesWithDefaultValue(motor);
        }

        private void UpdateMotorRatedSpeeds(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            if (!MotorSolutionIsServo(motor))
            {
                return;
            }

            // As with inertia classes, only a non-empty stored list is kept.
            if (MotorPropertyRatedSpeedsDoesExist(motor))
            {
                return;
            }

            CreateMotorPropertyRatedSpeedsWithDefaultValue(motor);
        }

        private bool MotorPropertyControlMethodDoesExist(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            var controlMethod = motor.RestoreEnum<ControlMethod>("ControlMethod");
            return controlMethod != null;
        }

        private void CreateMotorPropertyControlMethodWithDefaultValue(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            // V_f is written only for asynchronous motors that had no control method stored.
            motor.StoreEnum("ControlMethod", ControlMethod.V_f);
        }

        private bool MotorSolutionIsAsynchronous(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            var motorSolution = motor.RestoreEnum<MotorSolution>("MotorSolution");
            // A missing MotorSolution counts as not asynchronous, so such motors are left
            // unchanged.
            return motorSolution.HasValue && motorSolution.Equals(MotorSolution.MainsMotorAtConverter);
        }

        private bool MotorSolutionIsServo(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            var motorSolution = motor.RestoreEnum<MotorSolution>("MotorSolution");
            // Same read as above; only Servo qualifies, so a motor matches at most one of the two
            // solution checks.
            return motorSolution.HasValue && motorSolution.Equals(MotorSolution.Servo);
        }

        private bool MotorPropertyInertiaClassesDoesExist(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            var existingInertiaClasses = motor.RestoreList<InertiaClass>("InertiaClasses");

            // Null-conditional Any: a list that is not stored (null) and an empty list both yield
            // false.
            return existingInertiaClasses?.Any() == true;
        }

        private void CreateMotorPropertyInertiaClassesWithDefaultValue(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            // The default is a single Any entry, and likewise for rated speeds below.
            var defaultInertiaClasses = new[] {InertiaClass.Any};
            motor.StoreList("InertiaClasses", defaultInertiaClasses);
        }

        private bool MotorPropertyRatedSpeedsDoesExist(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            var existingRatedSpeeds = motor.RestoreList<RatedSpeed>("RatedSpeeds");

            return existingRatedSpeeds?.Any() == true;
        }

        private void CreateMotorPropertyRatedSpeedsWithDefaultValue(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            var ratedSpeeds = new[] { RatedSpeed.Any };
            motor.StoreList("RatedSpeeds", ratedSpeeds);
        }
    }
}
