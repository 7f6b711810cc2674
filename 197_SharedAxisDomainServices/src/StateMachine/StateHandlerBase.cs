/*
 * Base for handlers that decide, in CanHandle, whether they apply to a change from a current State
 * to a requested one, and then produce the ResultState for it in Handle. Each handler gets its own
 * ResultStateBuilder when it is constructed. The three static helpers each compare one selection
 * between two states.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine
{
    internal abstract class StateHandlerBase
    {
        protected readonly ResultStateBuilder _resultStateBuilder;

        protected IFeatureToggleState _featureToggleState;

        public abstract bool CanHandle(State current, State requested);
        
        public abstract ResultState Handle(State requested);

        protected StateHandlerBase(IFeatureToggleState featureToggleState)
        {
            _featureToggleState = featureToggleState;
            _resultStateBuilder = new ResultStateBuilder();
        }
        
        protected static bool InstallationHasBeenChanged(State a, State b)
        {
            return a.SelectedInstallation != b.SelectedInstallation;
        }
        
        protected static bool MotorSolutionHasBeenChanged(State a, State b)
        {
            return a.SelectedMotorSolution != b.SelectedMotorSolution;
        }

        protected static bool GearboxHasBeenChanged(State a, State b)
        {
            return a.SelectedGearbox != b.SelectedGearbox;
        }

        /// <summary>
        /// A handler counts as enabled unless a subclass overrides this method; the stored feature
        /// toggle state is not read here.
        /// </summary>
        public virtual bool IsEnabled()
        {
            return true;
        }
    }
}
