using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Converter.DomainModel.MotorModule;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Migration step from 2024.06 to 2024.07: converts Siemens DC-links to S210 converters,
    /// re-serializes stored motor module data, adds diagnostic participant containers and corrects
    /// 1MB1 order numbers.
    /// </summary>
    public sealed class MigratorFromVersion2024_06_ToVersion2024_07 : IMigrationStep
    {
        /// <summary>
        /// Container type name used by older projects to hold the converter articles.
        /// </summary>
        private const string LegacyContainerTypeInverter = "Inverter";
        
        private const string DqParticipantType_CU_G220 = "G220";
        private const string DqParticipantType_CU_G250S_2 = "CU250S-2";
        private const string DqParticipantType_CU305 = "CU305";
        private const string DqParticipantType_CU310_2 = "CU310-2";
        private const string DqParticipantType_CU_G130 = "G130";
        private const string DqParticipantType_PM_CIM1 = "CIM_1";
        private const string DqParticipantType_TM150_1 = "TM150_1";
        private const string DqParticipantType_TM150_2 = "TM150_2";
        private const string DqParticipantType_TM31_1 = "TM31_1";
        private const string DqParticipantType_TM31_2 = "TM31_2";
        private const string DqParticipantType_VSM10 = "VSM10";
        
        private const string OrderNumber_TM150 = "6SL30550AA003LA0";
        private const string OrderNumber_TM31 = "6SL30550AA003AA1";
        private const string OrderNumber_Vsm10 = "6SL30530AA003AA1";

        private const string PropertyName_OrderNumberBasetype = "OrdNmb_Basetype";

        /// <summary>
        ///     The list of options that must be deleted again from the 1MB1 motor type
        /// </summary>
        private readonly List<string> Options2Remove1MB1 = new List<string>
        {
            "M1C",
            "M1D",
            "M1E",
            "M1F",
            "M1K",
            "M1L",
            "M2C",
            "M2D",
            "M2E",
            "M2F",
            "M2K",
            "M2L",
            "M3A",
            "M4A",
            "M4B"
        };

        private const string PropertyName_DataIdOrderNumberBaseType = "DataIdOrderNumberBaseType";
        
        private const string PropertyName_DataIdShortOptionsBaseType = "DataIdShortOptionsBaseType";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
        
            MigrateDCLinksAndAxes(graph);
            MigrateOriginalMomoNameProperty(graph);
            CreateDqContainer4FreqConverter(graph);
            MigrateMotorBaseTypes1MB1(graph);
        }

        /// <summary>
        ///     In DataPortal to select the mcopdat2 archive the DataIdOrderNumber is converted to a byte array (DataIdOrderNumberBaseType).
        ///     Before this PBI is fixed, the value has to be converted also before loading the project into ConfiguringEngine.
        /// </summary>
        internal void MigrateMotorBaseTypes1MB1(IGraph graph)
        {
            // No migration with new SIZER motor devices, because motor devices does not contain a 1MB1 motor 
            foreach (var motorDevice in graph.GetDevices().Where(d =>
                         d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance())))
            {
                // Property may be absent or empty; such devices are skipped.
                var oldOrderNumberBaseType = motorDevice.RestoreString(PropertyName_OrderNumberBasetype);

                if (string.IsNullOrEmpty(oldOrderNumberBaseType) == false)
                {
                    if (oldOrderNumberBaseType.StartsWith("1MB1"))
                    {
                        // order number for synchronous motors starting with 1MB1 and their converted base type for data portal download
                        if (oldOrderNumberBaseType[5] == '1' ||
                            oldOrderNumberBaseType[5] == '2' ||
                            oldOrderNumberBaseType[5] == '3'
                           )
                        {
                            // 1MB101..-nc0 case
                            var options2Delete = Options2Remove1MB1;
                            var newOrderNubmerBaseType = GetMigratedOrderNumberBaseType(oldOrderNumberBaseType, options2Delete);
                            // Write base type string
                            motorDevice.StoreString(PropertyName_OrderNumberBasetype, newOrderNubmerBaseType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces positions 11 and 12 of the order number with ".." and drops the given short
        /// options; returns an empty string for null or empty input and the input unchanged when it
        /// is shorter than 16 characters.
        /// </summary>
        internal static string GetMigratedOrderNumberBaseType(string oldBaseType, ICollection<string> options2Delete)
        {
            if (string.IsNullOrEmpty(oldBaseType))
            {
                return string.Empty;
            }

            // First ensure that there are enough characters in the given order number for the transformation
            if (oldBaseType.Length < 16)
            {
                return oldBaseType; // return what was given
            }

            var orderNumberOperations = new OrderNumberOperations(oldBaseType);
            var onlyOrderNumber = orderNumberOperations.GetOrderNumber();

            // change the pos 11 and 12 from x-enum forst option (0) to ..
            onlyOrderNumber = onlyOrderNumber.Remove(11, 2).Insert(11, "..");

            // crate and plausibilize options 
            var optionsEnumerable = orderNumberOperations.GetShortOptions();
            var shortOptions = optionsEnumerable.ToList();
            // Options2Remove1MB1: Create and plausibilize short option defined in OptionHandling metadata
            shortOptions.RemoveAll(x => options2Delete.Contains(x));

            return new OrderNumberOperations(onlyOrderNumber, shortOptions).GetOrderNumberWithShortOptionsAsString();
        }

        private void MigrateOriginalMomoNameProperty(IGraph graph)
        {
            foreach (var signalConnection in graph.GetDevices()
                         .Where(x => x.DeviceType.DeviceTypeId == LineModuleDeviceType.SizerDeviceTypeId.ToString())
                         .SelectMany(lm => lm.GetLogicalConnections(LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)))
            {
                var momoString =
                    signalConnection.RestoreString("CombiAssignmentSlotMomo");
                if (momoString != null)
                {
                    // Round-tripping through OriginalMotorModule rewrites the stored JSON in the
                    // current shape of that type; unknown fields are dropped and missing ones get
                    // default values.
                    var tempMotorModule = JsonConvert.DeserializeObject<OriginalMotorModule>(momoString);
                    var tempMomoString = JsonConvert.SerializeObject(tempMotorModule);
                    signalConnection.StoreString("CombiAssignmentSlotMomo", tempMomoString);
                }
            }
        }

        public void DoFinalizeMigration(IGraph graph)
        {
            // Intentially left emtpy
        }

        /// <summary>
        /// Since version 2024.07, the Siemens DC-LINK can only be used together with S210 Frequency converters. All old DCLINKS containing
        /// options for other frequency converters are migrated to the S210.
        /// </summary>
        private void MigrateDCLinksAndAxes(IGraph graph)
        {
            string CreateS210Selection()
            {
                // The number in brackets is the converter option id that goes with each S210
                // variant.
                var cuS210Base = new PossibleOptionBase("SINAMICS S210", [62103], true);
                var cuS210PlanU = new PossibleOptionBase("SINAMICS S210 (new)", [62113], true);

                return JsonConvert.SerializeObject(new[]
                {
                    cuS210Base, 
                    cuS210PlanU,
                });
            }

            var dcLinks = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance());
            // Serialized once and reused as the same string for every connected axis.
            var s210Selection = CreateS210Selection();

            foreach (var dcLink in dcLinks)
            {
                // Only Siemens DC-links are converted; all other types stay as they are.
                if (dcLink.RestoreEnum<AxisDriveType>("DCLinkType") != AxisDriveType.Siemens)
                {
                    continue;
                }

                var dcLinkWriter = graph.GetWriter(dcLink);
                var logicalConnectionWrapper = new LogicalConnectionWrapper(dcLinkWriter, LogicalConnectionGuids.DcLinkAxisConnection);
                var connections = logicalConnectionWrapper.GetConnections();

                foreach (var connection in connections)
                {
                    // Each axis connected to the DC-link is switched to converter drive and
                    // limited to the two S210 options.
                    var axisGroup = graph.GetExtensibleGroup(connection.Target.Id);

                    axisGroup.StoreEnum("AxisDriveType", AxisDriveType.SingleAxis);
                    axisGroup.StoreString("FrequencyConverterOptions", s210Selection);
                }

                // Written last, after all axes are switched, so the DC-link type and its axes
                // match once the loop ends.
                dcLinkWriter.StoreEnum("DCLinkType", AxisDriveType.SingleAxis);
            }
        }

        private void CreateDqContainer4FreqConverter(IGraph graph)
        {
            //Only the Freq converter devices in axis groups
            foreach (var extensibleGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
            {
                // Only the first frequency converter of each axis group is considered.
                var freqConv = extensibleGroup.GetDevices()
                    .FirstOrDefault(d => d.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()));
                if (freqConv != null)
                {
                    var invArticles = freqConv.GetContainers()
                        .FirstOrDefault(x => LegacyContainerTypeInverter == x.ContainerType);
                    // There are drz files, where the freq conv contains no "Inverter" container.
                    // Hypothesis: This is happening, when the account is empty, since the ui will display only options, which the acount is allowed to select.
                    if (invArticles != null)
                    {
                        //Check if we have already a DqContainer
                        if (freqConv.GetContainers()
                                .FirstOrDefault(x => x.ContainerType == "DqParticipant") == null)
                        {
                            var invArticlesList = invArticles.GetArticles().ToList();
                            //calculate from the content of "Inverter" article container, which "DqContainer" we need.
                            foreach (var dqCntrInfo in DetermineDqContainersFromArticlesOfOneAxis(invArticlesList))
                            {
                                // One container per (type, id) pair returned; an empty list
                                // creates none.
                                var dqCntrObject = freqConv.CreateContainer("DqParticipant");
                                dqCntrObject.StoreString("DqParticipantType", dqCntrInfo.type);
                                dqCntrObject.StoreString("DqParticipantId", dqCntrInfo.id);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the diagnostic participants for one axis. The first CU match among G220,
        /// CU250S-2, CU305 and CU310-2 returns at once with a single entry. G130 adds CU plus CIM
        /// and then also collects TM150, TM31 and VSM10 modules. Null or empty input gives an empty
        /// list.
        /// </summary>
        private List<(string type, string id)> DetermineDqContainersFromArticlesOfOneAxis(IList<IArticle> articles)
        {
            //freqConvDqContainersConfig; //the CU type, which represents the axis. ".Type" and ".Id"
            List<(string type, string id)> freqConvDqContainersConfig = new List<(string type, string id)>();

            if (articles == null) { return freqConvDqContainersConfig; }
            if (articles.Count == 0){ return freqConvDqContainersConfig; }
            
            bool hasPM = false;

            //System currently supports only one PM in axis group. This is crosscheked also before the migration.
            foreach (var image in articles)
            {
                //Go thru the article list and look for a CU
                if (string.IsNullOrEmpty(image?.Mlfb)) { continue; }
                var conventionalOrderNumber = new OrderNumberOperations(image.Mlfb);
                var cuOrderNumber = conventionalOrderNumber.GetOrderNumber().RemoveHyphens();

                // The order of these checks decides the result when one article fits more than one
                // pattern.
                if (IsCuG220(cuOrderNumber, conventionalOrderNumber.GetShortOptions()))
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_CU), DqParticipantType_CU_G220));
                    return freqConvDqContainersConfig;
                }
                else if (IsG120AndHasCu250S2(cuOrderNumber))
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_CU), DqParticipantType_CU_G250S_2));
                    return freqConvDqContainersConfig;
                }
                else if (IsS110AndHasCu305(cuOrderNumber))
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_CU), DqParticipantType_CU305));
                    return freqConvDqContainersConfig;
                }
                else if (IsCu3102(cuOrderNumber))
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_CU), DqParticipantType_CU310_2));
                    return freqConvDqContainersConfig;
                }
                else if (IsG130(cuOrderNumber))
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_CU), DqParticipantType_CU_G130));
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_PM_1), DqParticipantType_PM_CIM1));
                    // No return here: the loop continues, and another G130 article would add the
                    // CU and CIM entries a second time.
                    hasPM = true;
                }
            }

            //If there is a PM, we have to look after all PM type to take. We can have max two
            if (hasPM)
            {
                // Counts articles by order number prefix; at most two TM150 entries are added,
                // however many articles match.
                int tm150Raedings = articles.Count(a => a?.Mlfb?.RemoveHyphens().StartsWith(OrderNumber_TM150) == true);
                if (tm150Raedings >= 1)
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_TM150_1), DqParticipantType_TM150_1));
                }

                if (tm150Raedings >= 2)
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_TM150_2), DqParticipantType_TM150_2));
                }

                int tm31Raedings = articles.Count(a => a?.Mlfb?.RemoveHyphens().StartsWith(OrderNumber_TM31) == true);
                if (tm31Raedings >= 1)
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_TM31_1), DqParticipantType_TM31_1));
                }

                if (tm31Raedings >= 2)
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_TM31_2), DqParticipantType_TM31_2));
                }

                // VSM10 needs an exact order number match, not just a matching prefix.
                if (articles.Any(a => a?.Mlfb?.RemoveHyphens() == OrderNumber_Vsm10))
                {
                    freqConvDqContainersConfig.Add((nameof(FreqConvDqParticipantTypes.DqParticipantType_VSM10), DqParticipantType_VSM10));
                }
            }

            return freqConvDqContainersConfig;
        }

        internal static bool IsCuG220(string orderNo, IEnumerable<string> shortOptions)
        {
            //Check the G220 orderno family
            if (string.IsNullOrEmpty(orderNo)) { return false;}
            // Example: "6SL411" followed by any seven characters and then 'B' at position 14
            // matches; the T01 short option also counts as G220 whatever the order number is.
            var g220OrderNumberRegex = new Regex(@"^6SL411[\w\.\?]{7}B[\w\.\?]*$");
            if (g220OrderNumberRegex.IsMatch(orderNo))
            {
                return true;
            }

            if (shortOptions.Contains("T01"))
                return true;

            return false;
        }

        internal static bool IsG120AndHasCu250S2(string orderNo)
        {
            //Check the G120 combi CU250S-2 orderno family
            if (string.IsNullOrEmpty(orderNo)) { return false;}
            // Only the letters B, P, F or C are accepted in position 14 of this exact order
            // number.
            var g120AndS2OrderNumberRegex = new Regex(@"^6SL32460BA221(B|P|F|C)A0$");
            if (g120AndS2OrderNumberRegex.IsMatch(orderNo))
            {
                return true;
            }
            return false;
        }

        internal static bool IsS110AndHasCu305(string orderNo)
        {
            //Check the S110 power modul with CU305 (base or PN) order number families
            if (string.IsNullOrEmpty(orderNo)) { return false;}
            var s110AndCu305OrderNumberRegex = new Regex(@"^6SL30400JA0[\w\.\?]*$");
            if (s110AndCu305OrderNumberRegex.IsMatch(orderNo))
            {
                return true;
            }
            return false;
        }

        internal static bool IsCu3102(string orderNo)
        {
            if (string.IsNullOrEmpty(orderNo)) { return false ;}
            // Accepts exactly two order numbers, differing only in the 0 or 1 at position 12.
            var regex = new Regex(@"^6SL30401LA0(0|1)0AA0$");
            if (regex.IsMatch(orderNo))
            {
                return true;
            }
            return false;
        }

        internal static bool IsG130(string orderNo)
        {
            //Check the G130 power combo. If so, we need after the CU300-2 also a CIM300-2
            if (string.IsNullOrEmpty(orderNo)) { return false;}
            // The '.' lets any single character stand in position 12.
            var regex = new Regex(@"^6SL30401GA0.1AA0$");
            if (regex.IsMatch(orderNo))
            {
                return true;
            }
            return false;
        }
    }
}
