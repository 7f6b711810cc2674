/*
 * Works out which motor and gearbox tiles may be chosen for a requested state. Create first
 * replaces the per-thread builder and switches every motor and gearbox tile off. It then turns
 * motor tiles on according to the selected installation, and gearbox tiles on according to the
 * selected motor solution. Installation tiles are left as the new EnabledTiles has them. The two
 * steps are independent: the gearbox tiles follow the selected motor even when the installation
 * switches that motor's tile off.
 */
using System;
using Shared.Axis.DomainModel.PortfolioStateMachine;

namespace Shared.Axis.DomainServices.StateMachine
{
    /// <summary>
    /// Keeps the builder in a per-thread static field, so concurrent Create calls on separate
    /// threads each build their own tiles.
    /// </summary>
    public static class EnabledTilesFactory
    {
        [ThreadStatic]
        private static EnabledTilesBuilder _enabledTilesBuilder;

        public static EnabledTiles Create(State requested)
        {
            // ResetTiles must run first. It creates the builder, which is null on a thread's first
            // call, and because it clears all flags, each later step only has to turn on what is
            // allowed.
            ResetTiles();
            SetMotorAccessibility(requested);
            SetGearboxAccessibility(requested);
            
            return _enabledTilesBuilder.Build();
        }

        private static void ResetTiles()
        {
            _enabledTilesBuilder = new EnabledTilesBuilder();
            _enabledTilesBuilder.WithAllMotorsEnabledSetTo(false)
                                .WithAllGearboxEnabledSetTo(false);
        }
        
        private static void SetMotorAccessibility(State requested)
        {
            // An installation not listed here throws NotSupportedException, so Create fails
            // instead of returning partly set tiles.
            switch (requested.SelectedInstallation)
            {
                // Example: SingleCabinet enables all nine motor tiles, then the modifier turns
                // MotorSpindleBuiltin back off, which leaves eight enabled.
                case SelectedInstallation.SingleCabinet:
                    _enabledTilesBuilder
                        .WithAllMotorsEnabledSetTo(true)
                        .WithEnabledSetTo(x => x.MotorSpindleBuiltin = false);
                    break;
                    
                case SelectedInstallation.CoupledSingleAxis:
                    _enabledTilesBuilder
                        .WithAllMotorsEnabledSetTo(true);
                    break;
                    
                // Both of these distributed single-axis installations enable only
                // MotorConverterDuty; every other motor tile stays off from the reset.
                case SelectedInstallation.SingleDistributedMotorMounted:
                case SelectedInstallation.SingleDistributedWallMountedSystem:
                    _enabledTilesBuilder
                        .WithEnabledSetTo(x => x.MotorConverterDuty = true);
                    break;
                    
                case SelectedInstallation.SingleDistributedWallMountedModular:
                    _enabledTilesBuilder
                        .WithEnabledSetTo(x =>
                        {
                            x.MotorServo = true;
                            x.MotorMainsAtConverter = true;
                            x.MotorConverterDuty = true;
                            x.MotorAlien = true;
                        });
                    break;
                    
                case SelectedInstallation.Multi:
                    _enabledTilesBuilder
                        .WithEnabledSetTo(x =>
                        {
                            x.MotorServo = true;
                            x.MotorAlien = true;
                        });
                    break;

                default:
                    throw new NotSupportedException("SelectedInstallation not supported yet!");
            }
        }
        
        private static void SetGearboxAccessibility(State requested)
        {
            switch (requested.SelectedMotorSolution)
            {
                case SelectedMotorSolution.Servo:
                    _enabledTilesBuilder
                        .WithEnabledSetTo(x =>
                        {
                            x.GearboxNo = true;
                            x.GearboxStandardDirect = true;
                            x.GearboxStandardAdapter = true;
                        });
                    break;
                    
                // GearboxNo depends on the installation here: SingleDistributedMotorMounted or
                // SingleDistributedWallMountedSystem give false, and any other installation gives
                // true. GearboxStandardAdapter and GearboxPlanetary stay off.
                case SelectedMotorSolution.ThreePhaseMainsMotor:
                    _enabledTilesBuilder
                        .WithEnabledSetTo(x =>
                        {
                            x.GearboxNo = GetThreePhaseConverterDutyNoGearBoxAccessibility(requested);
                            x.GearboxStandardDirect = true;
                        });
                    break;
                    
                case SelectedMotorSolution.ThreePhaseConverterDuty:
                    _enabledTilesBuilder
                        .WithEnabledSetTo(x =>
                        {
                            x.GearboxNo = true;
                            // Example: ThreePhaseConverterDuty with Multi enables GearboxNo,
                            // GearboxStandardAdapter and GearboxPlanetary, but not
                            // GearboxStandardDirect.
                            x.GearboxStandardDirect = requested.SelectedInstallation != SelectedInstallation.Multi;
                            x.GearboxStandardAdapter = true;
                            x.GearboxPlanetary = true;
                        });
                    break;
                    
                // These motor solutions allow only GearboxNo. A motor value not listed reaches
                // default and throws.
                case SelectedMotorSolution.SpindleBuiltin:
                case SelectedMotorSolution.TorqueBuiltin:
                case SelectedMotorSolution.SpindleComplete:
                case SelectedMotorSolution.TorqueComplete:
                case SelectedMotorSolution.Linear:
                case SelectedMotorSolution.Alien:
                    _enabledTilesBuilder
                        .WithEnabledSetTo(x => x.GearboxNo = true);
                    break;
                    
                default:
                    throw new NotSupportedException("SelectedMotorSolution not supported yet!");
            }
        }

        /// <summary>
        /// Returns false for the two distributed single-axis installations that also limit motors
        /// to converter duty. Every other installation, including CoupledSingleAxis and Multi,
        /// gives true.
        /// </summary>
        private static bool GetThreePhaseConverterDutyNoGearBoxAccessibility(State requested)
        {
            return requested.SelectedInstallation switch
            {
                SelectedInstallation.SingleDistributedWallMountedSystem => false,
                SelectedInstallation.SingleDistributedMotorMounted => false,
                _ => true
            };
        }
    }
}
