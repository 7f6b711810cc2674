/*
 * Fills in the 24 V electronics current draw of each consumer from product data, picking a setter
 * by the consumer's main type. HandleRequest maps every input entry to a copy, and each setter
 * queries one of the four injected database adapters. A lookup that finds nothing gives 0 rather
 * than failing. Motor modules differ: their draw goes into a child item instead of OwnConsumption,
 * so later steps can append more children beside it.
 */
using System;
using System.Collections.Immutable;
using System.Linq;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes
{
    public sealed class CreateMainConsumers : PipeBase<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>
    {
        private readonly IDBAdapterForMotorModules _dbForMomo;
        private readonly IDBAdapterForLineModules _dbForLineModule;
        private readonly IDBAdapterForFreqConv _dbForBrakingModule;
        private readonly IDBAdapterForDcLink _dbForDcLink;

        public CreateMainConsumers(IDBAdapterForMotorModules momoDbAdapter,
        IDBAdapterForLineModules dbForLineModule,
        IDBAdapterForFreqConv dbForBrakingModule,
        IDBAdapterForDcLink dbForDcLink)
        {
            _dbForMomo = momoDbAdapter;
            _dbForLineModule = dbForLineModule;
            _dbForBrakingModule = dbForBrakingModule;
            _dbForDcLink = dbForDcLink;
        }

        /// <summary>
        /// Only the raw input is read and prevResult is ignored, so this step rebuilds the list and
        /// nothing carried in prevResult survives it.
        /// </summary>
        protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult)
        {
            // Every listed type keeps its position and count in the output; any type not listed
            // throws and stops the whole step. A VSM entry (line type flagged IsVsm) gets the VSM
            // consumption.
            return input.Select(x=>x.TypeInfo.MainType switch
            {
                ArrangementItemType.MotorModule => SetMotorModuleConsumption(x),
                ArrangementItemType.LineModule when x.IsVsm => SetVsmConsumption(x),
                ArrangementItemType.LineModule => SetLineModuleConsumption(x),
                ArrangementItemType.BrakingModule => SetBrakingModuleConsumption(x),
                ArrangementItemType.ActiveInterfaceModule => SetAimConsumption(x),
                ArrangementItemType.Unknown => x,
                ArrangementItemType.CapacitorModule => SetCapacitorModuleConsumption(x),
                _ => throw new InvalidOperationException($"{nameof(ArrangementItemType)} is not supported: {x.TypeInfo.MainType}")
            }).ToImmutableArray();
        }

        /// <summary>
        /// The capacitor module record is fetched without the consumer's order number, so every
        /// capacitor module entry gets the same value, or 0 if no record exists.
        /// </summary>
        private DcLink24VConsumer SetCapacitorModuleConsumption(DcLink24VConsumer x)
        {
            var dcs = _dbForDcLink.GetCapacitorModule();
            return x with { OwnConsumption = dcs?.CurrentConsumption24V ?? 0 };
        }

        private DcLink24VConsumer SetAimConsumption(DcLink24VConsumer x)
        {
            // Hyphens are stripped before the lookup, unlike the line and braking module paths,
            // which pass the order number unchanged; the second argument is always an empty
            // string.
            var orderNumber = ArticleWithQuantity.RemoveHyphens(x.OrderNumber);
            var aim = _dbForLineModule.GetActiveInterfaceModule(orderNumber, string.Empty);
            return x with
            {
                OwnConsumption = aim?.ElectronicsCurrentConsumption24V?.Value ?? 0
            };
        }

        private DcLink24VConsumer SetVsmConsumption(DcLink24VConsumer x)
        {
            // Same hyphen-free lookup as the AIM path, but for a voltage sensing module; a missing
            // module gives 0.
            var orderNumber = ArticleWithQuantity.RemoveHyphens(x.OrderNumber);
            var vsm = _dbForLineModule.GetVoltageSensingModule(orderNumber, string.Empty);
            return x with
            {
                OwnConsumption = vsm?.ElectronicsCurrentConsumption24V.Value ?? 0
            };
        }

        private DcLink24VConsumer SetMotorModuleConsumption(DcLink24VConsumer item)
        {
            // This lookup is keyed by both the order number and the control unit generation.
            MotorModuleProductData momoProduct = _dbForMomo.GetConverter(item.OrderNumber, item.ControlUnitGeneration);

            // A consumer whose combi slot type counts as internal gets no child; otherwise one
            // child named "Motor module" carries the looked-up draw, or 0 without product data.
            var items = !item.CombiSlotType.IsInternal()
                ? new[]
                {
                    new DcLink24VConsumer()
                    {
                        Name = "Motor module",
                        OwnConsumption = momoProduct?.ElectricalData?.ElectronicsCurrentConsumption24V.Value ?? 0
                    }
                }.ToImmutableArray()
                : ImmutableArray<DcLink24VConsumer>.Empty;
            // Items is replaced, not appended to, so any earlier children are dropped;
            // OwnConsumption is left untouched.
            return item with
            {
                Items = items
            };
        }

        private DcLink24VConsumer SetLineModuleConsumption(DcLink24VConsumer item)
        {
            // The order number is passed as received, and a missing record or missing electrical
            // data gives 0.
            var lineModuleData = _dbForLineModule.GetLineModuleByOrderNumber(item.OrderNumber);
            return item with
            {
                OwnConsumption = lineModuleData?.ElectricalData?.ElectronicsCurrentConsumption24V.Value ?? 0
            };
        }

        private DcLink24VConsumer SetBrakingModuleConsumption(DcLink24VConsumer item)
        {
            // Braking module data comes from the frequency converter adapter; a null record or
            // null consumption gives 0.
            BrakingModuleData? moduleData = _dbForBrakingModule.GetBrakingModuleDataByOrderNumber(item.OrderNumber);
            return item with
            {
                OwnConsumption = moduleData?.ElectronicsCurrentConsumption24V?.Value ?? 0
            };
        }
    }
}
