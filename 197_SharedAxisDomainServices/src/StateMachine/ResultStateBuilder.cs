/*
 * Assembles a ResultState from a State that it keeps between calls. CreateNew starts from a new or
 * a given State, the With methods set single selections, and Build pairs the state with the tiles
 * EnabledTilesFactory derives from it. Build does not reset the state, so later With calls carry
 * on from it until CreateNew is called.
 */
using System;
using Shared.Axis.DomainModel.PortfolioStateMachine;

namespace Shared.Axis.DomainServices.StateMachine
{
    internal class ResultStateBuilder
    {
        public State _state;

        public ResultStateBuilder()
        {
            _state = new State();
        }

        public ResultStateBuilder CreateNew()
        {
            _state = new State();
            
            return this;
        }

        public ResultStateBuilder CreateNew(State template)
        {
            _state = template;
            
            return this;
        }

        public ResultState Build()
        {
            // The tiles are computed from the state as it is now. If EnabledTilesFactory does not
            // handle the installation or motor, Build throws NotSupportedException.
            return new ResultState(_state, EnabledTilesFactory.Create(_state));
        }
        
        public ResultStateBuilder WithInstallation(SelectedInstallation installation)
        {
            _state.SelectedInstallation = installation;
            
            return this;
        }
        
        public ResultStateBuilder WithGearbox(SelectedGearbox gearbox)
        {
            _state.SelectedGearbox = gearbox;

            return this;
        }
        
        public ResultStateBuilder WithGearbox(Predicate<SelectedGearbox> predicate, 
            SelectedGearbox predicateParameter, SelectedGearbox gearbox)
        {
            // The predicate tests predicateParameter, not the current selection. When it returns
            // false, the gearbox stays as it was.
            if (predicate(predicateParameter))
            {
                _state.SelectedGearbox = gearbox;    
            }

            return this;
        }
        
        public ResultStateBuilder WithMotor(SelectedMotorSolution motor)
        {
            _state.SelectedMotorSolution = motor;
            
            return this;
        }
        
        public ResultStateBuilder WithMotor(Predicate<SelectedMotorSolution> predicate, 
            SelectedMotorSolution predicateParameter, SelectedMotorSolution motor)
        {
            // Same rule as the gearbox overload: a false result leaves the motor unchanged.
            if (predicate(predicateParameter))
            {
                _state.SelectedMotorSolution = motor;    
            }

            return this;
        }
    }
}
