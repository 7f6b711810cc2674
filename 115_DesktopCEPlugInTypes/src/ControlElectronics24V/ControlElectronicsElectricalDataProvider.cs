/*
 * Gives the current drawn by a 24V consumer group, taken from the article behind a network
 * interface. For each request it builds new service input from the two factories for the article's
 * device. It then calls the consumption service synchronously and picks the group whose Id matches
 * the article's Id. The result is that group's accumulated consumption in amperes, or a null value
 * in amperes if no group is found. The plain and the maximum getters give the same result.
 */
using System.Linq;
using Cyravex.Plugin;
using Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Cyravex.Shared.Units;

namespace Desktop.CE.PlugIn.Types.ControlElectronics24V
{
    /// <summary>
    /// Provides the current consumption of the consumer groups
    /// of the 24V control electronics.
    /// </summary>
    internal sealed class ControlElectronicsElectricalDataProvider : IElectricalDataProvider
    {
        /// <summary>
        /// This is the service that computes accumulated consumption for every consumer group in
        /// the input.
        /// </summary>
        private readonly IServiceBase<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult> _consumerGroupConsumptions;
        private readonly ICe24VDataFactory _ce24VDataFactory;
        private readonly ICable24VForCeDataFactory _cable24VForCeDataFactory;

        public ControlElectronicsElectricalDataProvider(
            IServiceBase<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult> consumerGroupConsumptions,
            ICe24VDataFactory ce24VDataFactory,
            ICable24VForCeDataFactory cable24VForCeDataFactory
        )
        {
            _consumerGroupConsumptions = consumerGroupConsumptions;
            _ce24VDataFactory = ce24VDataFactory;
            _cable24VForCeDataFactory = cable24VForCeDataFactory;
        }

        /// <inheritdoc />
        public ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInternal(networkInterface);
        }

        /// <inheritdoc />
        public ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface)
        {
            // No separate maximum is computed here, so this returns the same value as
            // GetCurrentConsumption.
            return GetCurrentConsumptionInternal(networkInterface);
        }

        private ValueWithUnit GetCurrentConsumptionInternal(IReadOnlyNetworkInterface networkInterface)
        {
            var article = networkInterface.GetArticle();
            // The device id can be null if the article has no device, and it is then passed to the
            // factory as null.
            var ce24VDeviceId = article.GetDevice()?.Id;
            var serviceInputData = GetServiceInputData(ce24VDeviceId);

            // The service is called on every request, so nothing is cached between calls. If the
            // result is null, the null value is returned.
            var result = _consumerGroupConsumptions.RequestSync(serviceInputData);
            // The interface's article is itself the consumer group, so the two are matched by
            // article Id.
            var consumerGroup = result
                ?.ConsumerGroupsForCe24V
                .FirstOrDefault(ce => ce.Id == article.Id);

            return consumerGroup != null
                ? ValueWithUnit.Create(
                    consumerGroup.CummulatedConsumption,
                    Unit
                        .Ampere
                )
                : CreateZeroValue();
        }

        private ConsumerGroupConsumptionsInput GetServiceInputData(string? ce24VDeviceId)
        {
            // ToArray reads the factory's sequence once, so the service gets a fixed array.
            var consumerGroupsForCe24V = _ce24VDataFactory
                .CreateExtendedConsumerGroupData(ce24VDeviceId)
                .ToArray();
            // A new cable consumption provider is created for each request.
            var cable24VConsumptionProvider
                = _cable24VForCeDataFactory
                    .CreateConsumptionProviderForCe();

            var inputData = new ConsumerGroupConsumptionsInput
            {
                ConsumerGroupsForCe24V = consumerGroupsForCe24V,
                Cable24VConsumptionProvider = cable24VConsumptionProvider
            };

            return inputData;
        }

        /// <summary>
        /// This returns a value with no number but with the unit ampere, not a numeric zero.
        /// </summary>
        private static ValueWithUnit CreateZeroValue()
        {
            return ValueWithUnit.CreateNull(Unit.Ampere);
        }
    }
}
