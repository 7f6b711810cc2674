/*
 * Computes the 24 V auxiliary current drawn through a frequency converter network interface. It
 * walks from the interface to its article, device, group and axis. It then builds an input with
 * the converter's articles and DRIVE-CLiQ hubs as primary consumers and the motor as a secondary
 * consumer, and sends it synchronously to the resolved consumption service. The public methods
 * return the rated or peak total in amperes, or null when any link in that chain is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Converter.ApplicationServices.FrequencyConverter;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Cyravex.Shared.Units;

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter
{
    public class FrequencyConverterElectricalDataProvider : IElectricalDataProvider
    {
        /// <summary>
        /// May be null when the device type's Resolver was unset. Every query then returns null.
        /// </summary>
        private readonly IInstanceProvider _instanceProvider;
        public FrequencyConverterElectricalDataProvider(IInstanceProvider instanceProvider)
        {
            _instanceProvider = instanceProvider;
        }

        /// <summary>
        /// Each public call runs the full lookup and service request again. Nothing is cached
        /// between the rated and peak queries.
        /// </summary>
        public ValueWithUnit? GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface)
        {
            var result = GetCurrentConsumptionInternal(networkInterface);
            if (result == null)
                return null;

            // The total is converted with ToString and wrapped as an ampere value.
            return ValueWithUnit.Create(result.TotalRatedCurrentNeeds.ToString(), Unit.Ampere);
        }

        public ValueWithUnit? GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface)
        {
            var result = GetCurrentConsumptionInternal(networkInterface);
            if (result == null)
                return null;

            return ValueWithUnit.Create(result.TotalPeakCurrentNeeds.ToString(), Unit.Ampere);
        }

        /// <summary>
        /// Returns null at the first missing link: instance provider, interface, article, device,
        /// group, axis from the project, or service. The caller then reports no consumption instead
        /// of throwing.
        /// </summary>
        private GetAuxiliaryCurrentConsumptionResult? GetCurrentConsumptionInternal(IReadOnlyNetworkInterface networkInterface)
        {
            if (_instanceProvider == null)
                return null;

            if (networkInterface == null)
                return null;

            var article = networkInterface.GetArticle();
            if (article == null)
                return null;

            var device = article.GetDevice();
            if (device == null)
                return null;

            var vectorGroup = device.GetGroup();
            if (vectorGroup == null)
                return null;

            // The axis is found by the Id of the group that holds the device, so the device must
            // sit inside an axis group of the resolved project.
            IReadOnlyAxis? readOnlyAxis;
            var project = _instanceProvider?.Resolve<IProject>();
            readOnlyAxis = project?.GetAxis(vectorGroup.Id);

            if (readOnlyAxis == null)
                return null;

            // Both factories are resolved before the service and are not null-checked.
            // GetInputData uses them directly.
            var motorAuxCurrentProviderFactory = _instanceProvider.Resolve<IMotorAuxCurrentProviderFactory>();
            var cableAuxCurrentProviderFactory = _instanceProvider.Resolve<ICableAuxCurrentProviderFactory>();
            var input = GetInputData(readOnlyAxis, motorAuxCurrentProviderFactory, cableAuxCurrentProviderFactory);

            // The consumption service is resolved by its generic input and result types. If it
            // cannot be resolved, the method returns null.
            var service = _instanceProvider.Resolve<IServiceBase<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>>();

            if (service == null)
                return null;

            return service.RequestSync(input);
        }


        /// <summary>
        /// Builds the service input from one axis. The frequency converter articles and hubs are
        /// the primary consumers, the motor is an optional secondary consumer, and the cable,
        /// sensor and terminal modules come from the factories for the axis id.
        /// </summary>
        private GetAuxiliaryCurrentConsumptionInput GetInputData(IReadOnlyAxis axis,
                                                                              IMotorAuxCurrentProviderFactory motorAuxCurrentProviderFactory,
                                                                              ICableAuxCurrentProviderFactory cableAuxCurrentProviderFactory)
        {
            var motorProduct = axis.GetProduct(ProductType.Motor);
            // With no motor product, both parts become empty strings, so no secondary consumer is
            // added below.
            var (motorOrderNumber, motorShortOptions) = motorProduct == null ? (string.Empty, string.Empty) : motorProduct.GetProductOrderNumber("Motor");

            List<AuxSecondaryCurrentConsumer>? additionalAuxSecondaryCurrentConsumers = null;

            // A motor with no order number adds no secondary consumer, and the list stays null
            // rather than empty.
            if (!string.IsNullOrEmpty(motorOrderNumber))
            {
                IProductDataID? motorBaseTypeId = null;
                var motor = axis.GetMotor();
                if (motor != null)
                {
                    // The base type id stays null when the axis has an order number but no motor
                    // object.
                    motorBaseTypeId = motor.GetSelectedBaseTypeDataId();
                }

                additionalAuxSecondaryCurrentConsumers = new List<AuxSecondaryCurrentConsumer>(1);

                var auxMotorAuxCurrentConsumer = new AuxSecondaryCurrentConsumer(motorOrderNumber, motorShortOptions, ProductType.Motor, motorBaseTypeId);
                additionalAuxSecondaryCurrentConsumers.Add(auxMotorAuxCurrentConsumer);
            }

            IProductDataID? freqConvertProductDataId = null;
            var auxFreqConvPrimaryConsumers = new List<(string, string)>();
            var freqConv = axis.GetFrequencyConverter();
            var simple24VConsumers = new List<Simple24VConsumer>();

            if (freqConv != null)
            {
                freqConvertProductDataId = freqConv.GetSelectedBaseTypeDataId();
                // Each article is added once per unit. For example, an article with Quantity 3
                // adds three identical (order number, short options) tuples, and Quantity 0 adds
                // none.
                foreach (var article in freqConv.GetArticles().ToList())
                {
                    for (int i = 0; i < article.Quantity; i++)
                    {
                        auxFreqConvPrimaryConsumers.Add((article.OrderNumberWithoutShortOptions, article.ShortOptions));
                    }
                }

                // Hubs are expanded per unit the same way and become simple 24 V consumers
                // labelled "Hub". A missing order number becomes an empty string.
                foreach(var hub in freqConv.GetHubArticles().ToList())
                {
                    for (int i = 0; i < hub.Quantity; i++)
                    {
                        simple24VConsumers.Add(new Simple24VConsumer("Hub", hub.OrderNumber ?? string.Empty));
                    }
                }
            }

            // Sensor and terminal modules are looked up by axis id, so they are included even when
            // the axis has no frequency converter. In that case the primary consumer list is
            // empty.
            var primaryCurrentConsumer = new AuxPrimaryCurrentConsumer(auxFreqConvPrimaryConsumers, ProductType.FrequencyConverter, freqConvertProductDataId,
                                                                       additionalAuxSecondaryCurrentConsumers,
                                                                       cableAuxCurrentProviderFactory.GetSensorModules(axis.Id),
                                                                       cableAuxCurrentProviderFactory.GetTerminalModules(axis.Id),
                                                                       simple24VConsumers);

            NumericInputValue? extraRatedCurrent = null;
            NumericInputValue? extraPeakCurrent = null;
            // Without a converter both extra currents stay null. The Try result is not checked, so
            // whatever the out values hold is passed on.
            freqConv?.TryGetExtraCurrentsFor24V(out extraRatedCurrent, out extraPeakCurrent);

            var motorAuxCurrentProvider = motorAuxCurrentProviderFactory.CreateForMotor(axis.Id);
            var cableAuxCurrentProvider = cableAuxCurrentProviderFactory.CreateAuxCurrentProvider();

            // Null extra currents reach the input as null domain values.
            return new GetAuxiliaryCurrentConsumptionInput(primaryCurrentConsumer, motorAuxCurrentProvider, cableAuxCurrentProvider,
                                                       extraRatedCurrent: extraRatedCurrent?.DomainValue,
                                                       extraPeakCurrent: extraPeakCurrent?.DomainValue);
        }
    }
}
