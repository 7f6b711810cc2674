/*
 * Posts an Info entry to the status calculation service for line modules with more than one
 * parallel connection in certain combinations of line module type and construction, and a Success
 * entry for every other affected line module. When fires on changes to a line module's parallel
 * connection count or base order number. Then walks each distinct changed line module and reads
 * its count, its construction type and the line module type stored on its group, and a switch
 * picks the message id. Each read falls back to a default when the property is missing or not an
 * integer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Converter.Infrastructure.Rules.LineModule
{
    /// <summary>
    /// Rule to show an info in Results Manager if the Linemodule is selected with booksize or chassis as the type of construction with parallel connections.
    /// </summary>
    internal class LineModuleParallelInfoRule : IGraphTriggeredRule
    {
        public Guid RuleId => System.Guid.Parse("7B2A068E-47F7-4C81-8F77-06BAB5C847E1");
        public string Name => nameof(LineModuleParallelInfoRule);

        /// <summary>
        /// A null change set never triggers the rule.
        /// </summary>
        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return false;
            else
                return changeSet.AreDevicePropertiesChanged(LineModuleDeviceType.SizerDeviceTypeId,
                    LineModuleValidationKey.NumberOfParallelConnenctions, PropertyName.OrdNmb_Basetype);
        }

        private IEnumerable<IReadOnlyDevice> GetAffectedDevices(GraphChangeSet changeSet)
        {
            // Every line module in the change set is included, whichever property changed, so not
            // only the two properties checked in When. Distinct keeps a device listed under
            // several changes from being updated more than once, as far as its entries compare
            // equal.
            return changeSet.DeviceChanges
                .Where(d => d.Device.DeviceType.DeviceTypeId == LineModuleDeviceType.SizerDeviceTypeId.ToString())
                .Select(d => d.Device)
                .Distinct();
        }

        /// <summary>
        /// A missing or non-numeric count gives 1, which is never above 1 and so leads to a Success
        /// entry.
        /// </summary>
        private int GetNumberOfParallelConnections(IReadOnlyDevice device)
        {
            if (int.TryParse(device.GetProperty(LineModuleValidationKey.NumberOfParallelConnenctions), out var numberOfParallelConnection))
            {
                return numberOfParallelConnection;
            }
            return 1;
        }

        /// <summary>
        /// Unknown matches no switch case, so a line module without a readable construction type
        /// gets no message.
        /// </summary>
        private TypeOfConstruction GetTypeOfConstruction(IReadOnlyDevice device)
        {
            if (int.TryParse(device.GetProperty(PropertyName.TypeOfConstruction), out var typeOfConstruction))
            {
                return (TypeOfConstruction)typeOfConstruction;
            }
            return TypeOfConstruction.Unknown;
        }

        /// <summary>
        /// The line module type is read from the device's group, not the device. Basic, the
        /// fallback, has no switch case.
        /// </summary>
        private Shared.Common.DomainModel.Commons.Enums.LineModule GetLineModuleType(IReadOnlyGroup dcLinkGroup)
        {
            if (int.TryParse(dcLinkGroup.GetProperty(PropertyName.DCLinkLineModuleType), out var lineModuleType))
            {
                return (Shared.Common.DomainModel.Commons.Enums.LineModule)lineModuleType;
            }
            return Shared.Common.DomainModel.Commons.Enums.LineModule.Basic;
        }

        /// <summary>
        /// When the service is null, the loop still runs but posts nothing.
        /// </summary>
        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            foreach (var lineModuleDevice in GetAffectedDevices(changeSet))
            {
                string message = string.Empty;

                if (GetNumberOfParallelConnections(lineModuleDevice) > 1)
                {
                    var dcLinkGroup = lineModuleDevice.GetGroup();
                    var lineModuleType = GetLineModuleType(dcLinkGroup);
                    var typeOfConstruction = GetTypeOfConstruction(lineModuleDevice);

                    // Only four combinations produce a message: Smart with Chassis, and Active
                    // with Chassis, Booksize or Chassis_2. For example, Active with Booksize and 2
                    // connections gives the BS_ALM message, while Smart with Booksize gives none.
                    switch (lineModuleType)
                    {
                        case Shared.Common.DomainModel.Commons.Enums.LineModule.Smart when typeOfConstruction == TypeOfConstruction.Chassis:
                            message = "Sizer_ID_LineModule_Parallel_Info_Msg_Ch_SLM";
                            break;
                        case Shared.Common.DomainModel.Commons.Enums.LineModule.Active when typeOfConstruction == TypeOfConstruction.Chassis:
                            message = "Sizer_ID_LineModule_Parallel_Info_Msg_Ch_ALM";
                            break;
                        case Shared.Common.DomainModel.Commons.Enums.LineModule.Active when typeOfConstruction == TypeOfConstruction.Booksize:
                            message = "Sizer_ID_LineModule_Parallel_Info_Msg_BS_ALM";
                            break;
                        case Shared.Common.DomainModel.Commons.Enums.LineModule.Active when typeOfConstruction == TypeOfConstruction.Chassis_2:
                            message = "Sizer_ID_LineModule_Parallel_Info_Msg_Ch2_ALM";
                            break;
                    }
                }

                // Each affected device gets an entry under the same rule id, either Info with a
                // message or Success. A device whose count drops back to 1 therefore receives a
                // Success entry for this rule.
                if (!string.IsNullOrEmpty(message))
                {
                    statusCalculationService?.UpdateResult(lineModuleDevice.Id, RuleId,
                        new TstCalculationResult("Sizer_ID_LineModule_Parallel_Info_Title", message,
                            CalculationResultType.Info));
                }
                else
                {
                    statusCalculationService?.UpdateResult(lineModuleDevice.Id, RuleId,
                        new TstCalculationResult(string.Empty, string.Empty,
                            CalculationResultType.Success));
                }
            }
        }
    }
}
