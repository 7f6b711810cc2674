/*
 * Strategy that supplies load-cycle validation input for one axis and writes the outcome back to
 * that axis's load group and load cycle. The input wraps a discretizer created from the axis ID
 * and its load distribution. LoadCycle comes from AbstractLoadBrokerStrategy.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData;

namespace Desktop.Load.Infrastructure.Broker.Common.CreateLoadCycleDataBroker
{
    public class CreateLoadCycleDataBrokerStrategy : AbstractLoadBrokerStrategy, IBrokerStrategy<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult>
    {

        private readonly ILoadDiscretizerFactory _loadDiscretizerFactory;

        public CreateLoadCycleDataBrokerStrategy(IAxis axis, IChangeObserver changeObserver, ILoadDiscretizerFactory loadDiscretizerFactory) : base(axis, changeObserver)
        {
            _loadDiscretizerFactory = loadDiscretizerFactory;
        }

        public ValidateLoadCycleDataInput GetInputData()
        {
            // A new discretizer is created on every call, so each validation run sees the current
            // load distribution.
            return new ValidateLoadCycleDataInput(_loadDiscretizerFactory.Create(Axis.Id, Axis.GetLoadDistributionSettings().GetLoadDistribution()));
        }

        /// <summary>
        /// True only when an axis is present and its load adapter returns a load group; a null Axis
        /// gives null != null, which is false.
        /// </summary>
        public bool IsCalculationNecessary()
        {
            return Axis?.GetLoadAdapter().GetLoadGroup() != null;
        }

        /// <summary>
        /// Inputs are always reported as Done, so whether validation runs depends on
        /// IsCalculationNecessary.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            return ValidationState.Done;
        }

        /// <summary>
        /// A null result counts as invalid: null, or LoadCycleIsValid false, gives
        /// ValidationResult.Error, and true gives Ok.
        /// </summary>
        public void SetValidationResult(ValidateLoadCycleDataResult result)
        {
            var validResult = result?.LoadCycleIsValid ?? false;
            LoadCycle?.SetDiscretizationValidationResult(validResult ? ValidationResult.Ok : ValidationResult.Error);
        }

        public void DeleteValidationResult()
        {
            LoadCycle?.DeleteDiscretizationValidationResult();
        }

        /// <summary>
        /// Clears the state on the load group only, whereas SetValidationState below writes it to
        /// both the load group and LoadCycle.
        /// </summary>
        public void DeleteValidationState()
        {
            Axis?.GetLoadAdapter().GetLoadGroup()?.DeleteValidationStateForDiscretization();
        }

        public void SetValidationState(ValidationState validationState)
        {
            Axis?.GetLoadAdapter().GetLoadGroup()?.SetValidationStateForDiscretization(validationState);
            LoadCycle?.SetDiscretizationValidationState(validationState);
        }
    }
}
