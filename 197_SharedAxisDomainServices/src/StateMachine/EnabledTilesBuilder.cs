/*
 * Collects tile enable flags on one EnabledTiles object created in the constructor. Each With
 * method sets a group of flags and returns the builder, so calls chain, and a later call
 * overwrites an earlier one for the same flag. Build returns that field itself; it does not build
 * a new object.
 */
using System;
using Shared.Axis.DomainModel.PortfolioStateMachine;

namespace Shared.Axis.DomainServices.StateMachine
{
    public sealed class EnabledTilesBuilder
    {
        private readonly EnabledTiles _enabledTiles;

        public EnabledTilesBuilder()
        {
            _enabledTiles = new EnabledTiles();
        }

        public EnabledTilesBuilder WithAllMotorsEnabledSetTo(bool state)
        {
            _enabledTiles.MotorMainsAtConverter = state;
            _enabledTiles.MotorConverterDuty = state;
            _enabledTiles.MotorServo = state;
            _enabledTiles.MotorSpindleCompact = state;
            _enabledTiles.MotorSpindleBuiltin = state;
            _enabledTiles.MotorTorqueComplete = state;
            _enabledTiles.MotorTorqueBuiltin = state;
            _enabledTiles.MotorLinear = state;
            _enabledTiles.MotorAlien = state;
            
            return this;
        }

        public EnabledTilesBuilder WithAllGearboxEnabledSetTo(bool state)
        {
            _enabledTiles.GearboxNo = state;
            _enabledTiles.GearboxStandardDirect = state;
            _enabledTiles.GearboxStandardAdapter = state;
            _enabledTiles.GearboxPlanetary = state;
            
            return this;
        }

        public EnabledTilesBuilder WithAllInstallationEnabledSetTo(bool state)
        {
            _enabledTiles.SingleCabinet = state;
            _enabledTiles.SingleMotorMounted = state;
            _enabledTiles.SingleWallMountedSystem = state;
            _enabledTiles.SingleWallMountedDistributed = state;
            _enabledTiles.MultiAxis = state;

            return this;
        }
        
        /// <summary>
        /// A null modifier is skipped and the tiles stay as they are. This is how callers set
        /// single flags that the group methods don't cover, such as one motor tile.
        /// </summary>
        public EnabledTilesBuilder WithEnabledSetTo(Action<EnabledTiles> modifier)
        {
            modifier?.Invoke(_enabledTiles);

            return this;
        }
        
        public EnabledTiles Build()
        {
            return _enabledTiles;
        }
    }
}
