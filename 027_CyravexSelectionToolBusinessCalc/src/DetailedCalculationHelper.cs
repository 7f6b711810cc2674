/*
 * Builds the detailed tables behind the configuration limits: address space, backplane bus current
 * and width, module and extension-rack counts, dimensions, power loss, weight and power segments.
 * Most public methods follow the same path. They get the device's racks in position order through
 * GetOrderedRacks and create a table of CalculationResult columns through
 * GetEmptyDataTableWithColumns. They then walk each plugged module, look up article properties and
 * groups through IProductService, and add one row per module in header order. A property that
 * comes back null gives an Incomplete cell. The group lists and small predicates at the end decide
 * which modules each table includes and which branch computes a value.
 */
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Shared.Units;
using Math = System.Math;

namespace Cyravex.SelectionTool.Business.Calculation
{
    public static partial class DetailedCalculationHelper
    {
        /// <summary>
        /// Maximum backplane bus current as a parseable string, turned into amperes by
        /// GetMaxBackplaneBusCurrentForS7300 when a rack holds a CPU. The CPU check is made first,
        /// so this value wins over the Im361 one.
        /// </summary>
        private const string RuckwandbusMaxCurrentForS7300WithCpu = "1.2";
        /// <summary>
        /// Maximum backplane bus current used when a rack has an Im361 but no CPU. A rack with
        /// neither gets 0 A instead.
        /// </summary>
        private const string RuckwandbusMaxCurrentWithIm361 = "0.8";
        /// <summary>
        /// Source label that GetSourceName returns when a rack has neither a CPU nor an Im361.
        /// </summary>
        private const string
            WithoutSource = "-"; //Bei den CPU´s in den Hardwareeinstellungen -> Sonstiges Einstellungen -> Stromaufnahme ist als Voreinstellung "-" hinterlegt
        /// <summary>
        /// Default analog input resolution. CalculateAddressSpaceAnalogInputWithStandardResolution
        /// falls back to it when the resolution lookup throws.
        /// </summary>
        private const string BasisInputResolution = "10";


        /// <summary>
        /// Header key of the order-number column. It is the first column of every per-module table
        /// here and the second one of the configuration-options table.
        /// </summary>
        public const string Mlfb = "Limits.OrderNumber";

        /// <summary>
        /// Article groups that exclude a module from the backplane bus width table. A single shared
        /// group is enough, because IsRelevantForBackplaneBusWidth only tests for a non-empty
        /// intersection.
        /// </summary>
        public static readonly System.Collections.Generic.IEnumerable<string> NotBackplaneModules =
            new System.Collections.Generic.List<string>
                { "Interfacemodule", "PowerSupply", "Cpu" };


        /// <summary>
        /// Article groups that CalculateDetailedModuleCount skips, so only the remaining periphery
        /// modules get a counting row.
        /// </summary>
        public static readonly System.Collections.Generic.IEnumerable<string> NotPeripheryModules =
            new System.Collections.Generic.List<string>
            {
                "EmbeddedController",
                "PowerSupply",
                "Powermodule",
                "ActivationModule",
                "ExpansionModule",
                "Cpu",
                "Interfacemodule"
            };

        public static readonly System.Collections.Generic.IEnumerable<string> ElectronicCpuAnd400VModules =
            new System.Collections.Generic.List<string>
            {
                "ElectronicModule",
                "TechnologyModule",
                "Cpu",
                "Module400V"
            };

        /// <summary>
        /// Groups that qualify a module for the address-space tables: every signal module group
        /// plus Cpu and FunctionModule. Concat is deferred, so the combined sequence is evaluated
        /// again on each Intersect call.
        /// </summary>
        private static readonly System.Collections.Generic.IEnumerable<string>
            SignalInputOutputWithCpuModules = ArticleGroup.SignalModules.Concat(
                new System.Collections.Generic.List<string>
                    { "Cpu", "FunctionModule" });

        /// <summary>
        /// Calculates the address space for analog input modules with standard resolution (which is 10 after the IEC Spezification)
        /// </summary>
        private static ValueWithUnit CalculateAddressSpaceAnalogInputWithStandardResolution(Cyravex.Business.Model.IArticle countModule,
            IProductService productService)
        {
            // The count is read first so that modules without analog inputs return before any
            // resolution lookup.
            var analogInputCount = productService.GetArticlePropertyValue(countModule.Mlfb, "AnalogInputCount");

            // A count of zero ends the method with "0" bytes, for example for a purely digital
            // module.
            if (analogInputCount.AsInt() == 0)
            {
                return ValueWithUnit.Create("0", Unit.Byte);
            }

            // Starts from the basis resolution as a plain number. It stays in place if
            // GetAnalogInputResolution throws a CalculationServiceException, which the empty catch
            // swallows.
            var standardAnalogInputResolution = ValueWithUnit.Create(BasisInputResolution, Unit.Number);

            try
            {
                standardAnalogInputResolution =
                    standardAnalogInputResolution = CalculationHelper.GetAnalogInputResolution(countModule.Mlfb,
                        productService);
            }
            catch (CalculationServiceException)
            {
            }

            // Resolution multiplied by channel count gives the total size, which is then converted
            // to bytes. For example, a product of 30 bits gives 3.75 bytes, and Math.Ceiling
            // rounds that up to 4.
            var addressSpaceInByte = standardAnalogInputResolution * analogInputCount;

            // The rounded double is formatted with the invariant culture, so the decimal separator
            // stays '.' whatever the UI culture is. This matches the other numeric strings passed
            // to ValueWithUnit.Create.
            return ValueWithUnit.Create(
                Math.Ceiling(addressSpaceInByte.AsUnit(Unit.Byte).AsDouble()).ToString(System.Globalization.CultureInfo.InvariantCulture),
                Unit.Byte);
        }


        /// <summary>
        /// Calculates the dimensions for configuration options
        /// </summary>
        public static DataTable CalculateDimensionsForConfigurationOptions(Device currentDevice,
            ISolutionGraph solutionGraph, IProductService productService, string selectedModulesText)
        {
            // Eight headers, but the method adds a single summary row for the chosen configuration
            // options rather than one row per module.
            var tableHeaders = new[]
            {
                "Limits.ModuleDescription", Mlfb, "MDC.CO.Slot", "Limits.DeviceDimension.Height",
                "Limits.DeviceDimensionModules.Width", "Limits.DeviceDimension.Depth", "Limits.DeviceDimension.Width",
                "Limits.ConfigurationControlsFlag"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            // Only options marked Selected count. A module is kept if it is connected to any of
            // them, so a module linked to two selected options is still listed once.
            var optionsOfSolution = ConfigurationOptionHelper.GetConfigurationOptions(solutionGraph);
            var activeOptions = optionsOfSolution.Where(opt => opt.Selected);
            var modules = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).Where(module =>
                    activeOptions.Any(opt => ConfigurationOptionHelper.IsConnected(solutionGraph, opt, module)))
                .ToList();

            // Widths are summed in meters because the modules sit side by side. Height and depth
            // go through CalculateDimensionInDouble instead of a sum.
            var totalSum = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                modules.Select(module => productService.GetArticlePropertyValue(module.Mlfb, "Width")), Unit.Meter);
            var maxHeight = CalculationHelper.CalculateDimensionInDouble(
                modules.Select(module => productService.GetArticlePropertyValue(module.Mlfb, "Height")));
            var maxDepth = CalculationHelper.CalculateDimensionInDouble(
                modules.Select(module => productService.GetArticlePropertyValue(module.Mlfb, "Depth")));

            // The description cell shows the caller's selectedModulesText. The order-number and
            // slot cells are null strings because the row stands for a group of modules.
            var calculationResultModuleDescription =
                new CalculationResult(ValueWithUnit.Create(selectedModulesText, Unit.String));
            var calculationResultMlfb = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
            var calculationResultSlotNo = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
            var calculationResultHeight = new CalculationResult(maxHeight.ValueWithUnit);
            var calculationResultWidth = new CalculationResult(totalSum.ValueWithUnit);
            var calculationResultDepth = new CalculationResult(maxDepth.ValueWithUnit);
            var calculationResultConfigurationControlsFlag = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

            // Rows.Add fills columns by position, so these eight values must stay in header order.
            // The last two are both null string results.
            table.Rows.Add(calculationResultModuleDescription, calculationResultMlfb, calculationResultSlotNo,
                calculationResultHeight, calculationResultWidth, calculationResultDepth, calculationResultConfigurationControlsFlag, new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            return table;
        }


        /// <summary>
        /// Calculates the detailed address space
        /// </summary>
        public static DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            // Racks are ordered by position, so the rows come out rack by rack in mounting order.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.AdressSpaceIn.Current", "Limits.AdressSpaceIn.Max",
                "Limits.AdressSpaceOut.Current", "Limits.AdressSpaceOut.Max"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            // Nested loop over every module plugged into every rack. Each module gets at most one
            // row.
            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var moduleGroups = productService.GetArticleGroupNames(module.Mlfb);

                // Modules outside the signal, CPU and function groups get no row at all.
                if (!moduleGroups.Intersect(SignalInputOutputWithCpuModules).Any())
                {
                    continue;
                }

                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                // The rack name is appended only when the device has several racks. For example,
                // slot "4" on rack "R1" becomes "4(R1)". With a single rack the plain slot name
                // stays.
                if (racks.Count > 1)
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                // Each row starts with null string results. The two Max columns are never filled
                // in this method, and the Current columns stay null for CPU modules.
                var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var calculationResultSlotName =
                    new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultAddressSpaceInputCurrent =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var calculationResultAddressSpaceInputMax =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var calculationResultAddressSpaceOutputCurrent =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var calculationResultAddressSpaceOutputMax =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                // Only non-CPU modules get computed input and output address spaces. CPU rows keep
                // all four null cells.
                if (!productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                {
                    var calculationDetailedAddressSpaceInput =
                        CalculateDetailedAddressSpaceInput(module, moduleGroups, productService);
                    var calculationDetailedAddressSpaceOutput =
                        CalculateDetailedAddressSpaceOutput(module, moduleGroups, productService);

                    calculationResultAddressSpaceInputCurrent = calculationDetailedAddressSpaceInput;
                    calculationResultAddressSpaceOutputCurrent = calculationDetailedAddressSpaceOutput;
                }

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName,
                    calculationResultAddressSpaceInputCurrent, calculationResultAddressSpaceInputMax,
                    calculationResultAddressSpaceOutputCurrent, calculationResultAddressSpaceOutputMax);
            }

            return table;
        }

        /// <summary>
        /// Resolves a module's input address space in three steps. A technology module is handed to
        /// CalculateAddressSpaceTechnologyModuleInput with the device's product type. Otherwise an
        /// explicit AdressSpaceInput property wins. Only without one is the value summed from
        /// channel counts according to the module's group.
        /// </summary>
        public static CalculationResult CalculateDetailedAddressSpaceInputForEt200(Device device, Module module,
            System.Collections.Generic.IEnumerable<string> moduleGroups, IProductService productService)
        {
            if (productService.IsMemberOfArticleGroup(module.Mlfb, "TechnologyModule"))
            {
                return new CalculationResult(
                    CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(device.ProductType, module,
                        productService));
            }

            // A non-null catalogue value is returned as is, so the channel-based calculation below
            // runs only when the property is missing.
            var addressSpaceInput = productService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");
            if (!addressSpaceInput.IsNull)
            {
                return new CalculationResult(addressSpaceInput);
            }

            // The sum starts at 0 bit, and containsMandatoryData turns false when a group needs a
            // channel count that the article lacks.
            var containsMandatoryData = true;
            var addressSpaceValue = ValueWithUnit.Create("0", Unit.Bit);

            // The group checks are exclusive and run in this order. A module that is both digital
            // input and analog input is therefore counted only as digital.
            if (productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInput") ||
                productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInputOutput"))
            {
                var digitalInputCount = productService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount");

                // A missing count only flags the data as incomplete. The helper's contribution is
                // still added to the sum.
                if (digitalInputCount.IsNull)
                {
                    containsMandatoryData = false;
                }

                addressSpaceValue += CalculationHelper.CalculateAddressSpaceDigitalInput(module, productService);
            }
            else if (productService.IsMemberOfArticleGroup(module.Mlfb, "AnalogInput"))
            {
                var analogInputCount = productService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCount");

                if (analogInputCount.IsNull)
                {
                    containsMandatoryData = false;
                }

                addressSpaceValue += CalculationHelper.CalculateAddressSpaceAnalogInput(module, productService);
            }
            else if (productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
            {
                // A CPU needs both the digital and the analog input count, and it contributes both
                // to the sum.
                var digitalInputCount = productService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount");
                var analogInputCount = productService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCount");

                if (digitalInputCount.IsNull || analogInputCount.IsNull)
                {
                    containsMandatoryData = false;
                }

                // This override comes after the null check, so an interface-module CPU counts as
                // complete even when both counts are missing.
                if (productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                {
                    containsMandatoryData =
                        true; //Wenn es sich in der Gruppe der IF Module befindet, müssen sie keine I/O Werte enthalten
                }

                addressSpaceValue += CalculationHelper.CalculateAddressSpaceDigitalInput(module, productService);
                addressSpaceValue += CalculationHelper.CalculateAddressSpaceAnalogInput(module, productService);
            }

            // Status rule. When the data is complete and the module is an input or CPU module, the
            // result uses the one-argument constructor. Otherwise an input module gets Incomplete,
            // for example a DigitalInput module without DigitalInputCount. A module that is
            // neither input nor CPU gets Complete with whatever was summed, often 0 bit.
            var containsInputGroup =
                CheckIfModuleIsOfTypeInput(module.Mlfb, productService);
            var containsCpuGroup = CheckIfModuleIsCpu(module.Mlfb, productService);

            if (!(containsMandatoryData && (containsInputGroup || containsCpuGroup)))
            {
                return new CalculationResult(addressSpaceValue,
                    containsInputGroup ? CalculationStatus.Incomplete : CalculationStatus.Complete);
            }

            return new CalculationResult(addressSpaceValue);
        }


        /// <summary>
        /// Mirrors the input variant for outputs. The order is technology module helper, then the
        /// explicit AdressSpaceOutput property, then channel-based summing by group.
        /// </summary>
        public static CalculationResult CalculateDetailedAddressSpaceOutputForEt200(Device device, Module module,
            System.Collections.Generic.IEnumerable<string> moduleGroups, IProductService productService)
        {
            if (productService.IsMemberOfArticleGroup(module.Mlfb, "TechnologyModule"))
            {
                return new CalculationResult(
                    CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, module,
                        productService));
            }

            // The explicit output address space from the catalogue. When present it is returned
            // directly and nothing is summed.
            var addressSpaceInput = productService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");
            if (!addressSpaceInput.IsNull)
            {
                return new CalculationResult(addressSpaceInput);
            }


            var containsMandatoryData = true;
            var addressSpaceValue = ValueWithUnit.Create("0", Unit.Bit);

            // Digital output and DI/DO modules are checked before analog outputs. A module in both
            // groups is summed only as digital.
            if (productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput") ||
                productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInputOutput"))
            {
                var digitalOutputCount = productService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");

                if (digitalOutputCount.IsNull)
                {
                    containsMandatoryData = false;
                }

                addressSpaceValue += CalculationHelper.CalculateAddressSpaceDigitalOutput(module, productService);
            }
            else if (productService.IsMemberOfArticleGroup(module.Mlfb, "AnalogOutput"))
            {
                var analogOutputCount = productService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");

                if (analogOutputCount.IsNull)
                {
                    containsMandatoryData = false;
                }

                addressSpaceValue += CalculationHelper.CalculateAddressSpaceAnalogOutput(module, productService);
            }
            else if (productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
            {
                // A CPU needs both output counts. The interface-module override below can clear
                // the missing-data flag again.
                var digitalOutputCount = productService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
                var analogOutputCount = productService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");

                if (analogOutputCount.IsNull || digitalOutputCount.IsNull)
                {
                    containsMandatoryData = false;
                }

                if (productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                {
                    containsMandatoryData =
                        true; //Wenn es sich in der Gruppe der IF Module befindet, müssen sie keine I/O Werte enthalten           
                }

                addressSpaceValue += CalculationHelper.CalculateAddressSpaceDigitalOutput(module, productService);
                addressSpaceValue += CalculationHelper.CalculateAddressSpaceAnalogOutput(module, productService);
            }

            // Same status rule as the input side. An output module with a missing count gets
            // Incomplete. A module that is neither output nor CPU gets Complete.
            var containsOutputGroup = CheckIfModuleIsOfTypeOutput(module.Mlfb, productService);
            var isCpu = CheckIfModuleIsCpu(module.Mlfb, productService);
            if (!(containsMandatoryData && (containsOutputGroup || isCpu)))
            {
                return new CalculationResult(addressSpaceValue,
                    containsOutputGroup ? CalculationStatus.Incomplete : CalculationStatus.Complete);
            }

            return new CalculationResult(addressSpaceValue); //den Wert in die Liste setzen aber nicht bewerten
        }

        /// <summary>
        /// Calculates the detailed address space with standard resolution (which is 10 after the IEC Spezification)
        /// </summary>
        public static DataTable CalculateDetailedAddressSpaceWithStandartResolution(this Device device,
            ISolutionGraph solutionGraph, IProductService productService)
        {
            // Same table as CalculateDetailedAddressSpace. Only the input cell is computed by the
            // standard-resolution variant. Outputs use the same call as the other table.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.AdressSpaceIn.Current", "Limits.AdressSpaceIn.Max",
                "Limits.AdressSpaceOut.Current", "Limits.AdressSpaceOut.Max"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var moduleGroups = productService.GetArticleGroupNames(module.Mlfb);
                // Non-signal, non-CPU, non-function modules are skipped before any row values are
                // built.
                if (!moduleGroups.Intersect(SignalInputOutputWithCpuModules).Any())
                {
                    continue;
                }

                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                if (racks.Count > 1)
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var calculationResultSlotName =
                    new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultAddressSpaceInputCurrent =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var calculationResultAddressSpaceInputMax =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var calculationResultAddressSpaceOutputCurrent =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var calculationResultAddressSpaceOutputMax =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                // CPU rows again keep null Current cells. The Max columns are never set here
                // either.
                if (!productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                {
                    var calculationDetailedAddressSpaceInput =
                        CalculateDetailedAddressSpaceInputWithStandardResolution(module, moduleGroups, productService);
                    var calculationDetailedAddressSpaceOutput =
                        CalculateDetailedAddressSpaceOutput(module, moduleGroups, productService);

                    calculationResultAddressSpaceInputCurrent = calculationDetailedAddressSpaceInput;
                    calculationResultAddressSpaceOutputCurrent = calculationDetailedAddressSpaceOutput;
                }

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName,
                    calculationResultAddressSpaceInputCurrent, calculationResultAddressSpaceInputMax,
                    calculationResultAddressSpaceOutputCurrent, calculationResultAddressSpaceOutputMax);
            }


            return table;
        }

        /// <summary>
        /// Calculates the detailed backplane bus current
        /// </summary>
        public static DataTable CalculateDetailedBackplaneBusCurrent(Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            // Per-module backplane bus consumption. CPUs are left out entirely, and interface
            // modules get a row with an empty value cell.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.BackplaneBusCurrent.Current"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                // CPUs are skipped before the slot lookup, so they never appear in this table.
                if (productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                {
                    continue;
                }

                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                if (racks.Count > 1)
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var calculationResultSlotName =
                    new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultBackplaneBusCurrentCurrent =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                // Interface modules keep the null cell. Every other module shows its
                // CurrentConsumptionBackplaneBus, marked Incomplete when the article has no such
                // value.
                if (!productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                {
                    var currentConsumptionBackplaneBus =
                        productService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionBackplaneBus");
                    calculationResultBackplaneBusCurrentCurrent = new CalculationResult(currentConsumptionBackplaneBus,
                        currentConsumptionBackplaneBus.IsNull
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);
                }

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName,
                    calculationResultBackplaneBusCurrentCurrent);
            }

            return table;
        }

        /// <summary>
        /// Calculates the detailed backplane bus current for S7-300 and S7-mEC
        /// </summary>
        public static DataTable CalculateDetailedBackplaneBusCurrentForS7300AndS7mEC(this Device device,
            ISolutionGraph solutionGraph, IProductService productService)
        {
            // Builds rows for every plugged module, CPUs included. The CPU row carries the rack's
            // maximum current, and the other rows carry their consumption. The source column names
            // the rack and what feeds its bus.
            var racks = GetOrderedRacks(device, solutionGraph);
            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.BackplaneBusCurrentSource", "Limits.BackplaneBusCurrent.Current",
                "Limits.BackplaneBusCurrent.Max"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            {
                var pluggedModules = rack.GetPluggedModules(solutionGraph);

                foreach (var module in pluggedModules)
                {
                    var slotName = module.GetSlotIncoming(solutionGraph).Name;

                    if (racks.Count > 1)
                    {
                        slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                    }

                    // The source depends only on the rack's module list, so every row of a rack
                    // shows the same text. For example, a rack "R0" holding a CPU gives "R0: Cpu".
                    var sourceProviderName = GetSourceName(pluggedModules, productService);
                    var source = rack.Name + ": " + sourceProviderName;

                    var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var calculationResultSlotName =
                        new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                    var calculationResultBackplaneBusCurrentSource =
                        new CalculationResult(ValueWithUnit.Create(source, Unit.String));
                    var calculationResultBackplaneBusCurrentCurrent =
                        new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    var calculationResultBackplaneBusCurrentMax =
                        new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                    // A CPU row gets only the Max cell, taken from GetMaxCurrentForS7300OrS7mEC
                    // for the whole rack. Non-CPU rows get only the Current cell.
                    if (productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                    {
                        calculationResultBackplaneBusCurrentMax = new CalculationResult(
                            GetMaxCurrentForS7300OrS7mEC(device, productService, pluggedModules));
                    }
                    else
                    {
                        var currentConsumptionBackplaneBus =
                            productService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionBackplaneBus");
                        calculationResultBackplaneBusCurrentCurrent = new CalculationResult(
                            currentConsumptionBackplaneBus,
                            currentConsumptionBackplaneBus.IsNull
                                ? CalculationStatus.Incomplete
                                : CalculationStatus.Complete);
                    }

                    table.Rows.Add(calculationResultMlfb, calculationResultSlotName,
                        calculationResultBackplaneBusCurrentSource, calculationResultBackplaneBusCurrentCurrent,
                        calculationResultBackplaneBusCurrentMax);
                }
            }

            return table;
        }


        /// <summary>
        /// Calculates the detailed backplane bus width
        /// </summary>
        public static DataTable CalculateDetailedBackplaneBusWidth(Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            // Width of each module that uses the backplane bus. Interface modules, power supplies
            // and CPUs get no row.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.BackplaneBusWidth.Current"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                if (racks.Count > 1)
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                // The relevance check comes after the slot name is built. Skipped modules only
                // cost that lookup.
                if (!IsRelevantForBackplaneBusWidth(module, productService))
                {
                    continue;
                }

                // Width comes straight from the catalogue. A null width is kept in the cell and
                // marked Incomplete.
                var width = productService.GetArticlePropertyValue(module.Mlfb, "Width");

                var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var calculationResultSlotName =
                    new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultDimensionWidthCurrent = new CalculationResult(width,
                    width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultDimensionWidthCurrent);
            }

            return table;
        }

        private static bool IsRelevantForBackplaneBusWidth(Module module, IProductService productService)
        {
            // True when none of the module's groups appears in NotBackplaneModules.
            var groups = productService.GetArticleGroupNames(module.Mlfb);

            return !groups.Intersect(NotBackplaneModules).Any();
        }

        /// <summary>
        /// Calculates the number of racks of extension type
        /// </summary>
        public static DataTable CalculateDetailedExtensionRackCount(this Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            // Lists extension racks only. Each row's current count is 1, so a sum over the column
            // equals the number of extension racks. The Max cell is null.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "Limits.ExtensionRackName", "Limits.ExtensionRackCount.Current", "Limits.ExtensionRackCount.Max"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            // Racks are filtered by the exact RackType string "Extension". Central or other rack
            // types produce no row.
            foreach (var rack in racks.Where(rack => rack.RackType == "Extension"))
            {
                var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(rack.Mlfb, Unit.String));
                var calculationResultRackName =
                    new CalculationResult(ValueWithUnit.Create(rack.Name, Unit.String));
                var calculationResultExtensionRackCountCurrent =
                    new CalculationResult(ValueWithUnit.Create(1.0, Unit.Number));
                var calculationResultExtensionRackCountMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                table.Rows.Add(calculationResultMlfb, calculationResultRackName, calculationResultExtensionRackCountCurrent, calculationResultExtensionRackCountMax);
            }

            return table;
        }


        /// <summary>
        /// Calculates the detailed module count
        /// </summary>
        public static DataTable CalculateDetailedModuleCount(this Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            // One row per periphery module, each with a current count of 1 and a null Max cell.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.ModuleCount.Current", "Limits.ModuleCount.Max"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var groups = productService.GetArticleGroupNames(module.Mlfb);
                // A module sharing any group with NotPeripheryModules, for example a CPU or a
                // power supply, is left out of the count.
                var typeOfUnit = groups.Intersect(NotPeripheryModules).Any();
                if (typeOfUnit)
                {
                    continue;
                }

                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                // The rack suffix is added only with several racks and a non-empty rack name.
                if (racks.Count > 1 && !string.IsNullOrEmpty(rack.Name))
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var calculationResultSlotName = new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultModuleCountCurrent = new CalculationResult(ValueWithUnit.Create(1.0, Unit.Number));
                var calculationResultModuleCountMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultModuleCountCurrent,
                    calculationResultModuleCountMax);
            }

            return table;
        }


        /// <summary>
        /// Calculates the detailed module dimensions
        /// </summary>
        public static DataTable CalculateDetailedModuleDimensions(this Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            // Chooses the dimension layout from the device's ActiveBackplaneBus property. Without
            // it, rows go into the six-column table built here. With it, that table is dropped and
            // the seven-column active-backplane table is returned instead.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.DeviceDimension.Height", "Limits.DeviceDimensionModules.Width",
                "Limits.DeviceDimension.Depth", "Limits.DeviceDimension.Width"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            if (!device.GetProperty("ActiveBackplaneBus").IsTruthy())
            {
                return CalculateModuleDimension(solutionGraph, productService, racks, table);
            }

            return CalculateDetailedModuleDimensionsWithActiveBackplane(device, solutionGraph, productService);
        }
        
        /// <summary>
        /// Variant with five columns and no device-width column. It switches to the same
        /// seven-column active-backplane table when ActiveBackplaneBus is truthy, so callers can
        /// get either layout.
        /// </summary>
        public static DataTable CalculateDetailedModuleDimensionsWithoutMountingRail(Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.DeviceDimension.Height", "Limits.DeviceDimensionModules.Width",
                "Limits.DeviceDimension.Depth"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            if (!device.GetProperty("ActiveBackplaneBus").IsTruthy())
            {
                return CalculateModuleDimensionWithoutMountingRail(solutionGraph, productService, racks, table);
            }

            return CalculateDetailedModuleDimensionsWithActiveBackplane(device, solutionGraph, productService);
        }

        /// <summary>
        /// Fills the five-column table from WithoutMountingRail with one row per plugged module. It
        /// adds exactly five values to match the headers.
        /// </summary>
        private static DataTable CalculateModuleDimensionWithoutMountingRail(ISolutionGraph solutionGraph, IProductService productService,
            System.Collections.Generic.List<Rack> racks, DataTable table)
        {
            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                if (racks.Count > 1)
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                var height = productService.GetArticlePropertyValue(module.Mlfb, "Height");
                var width = productService.GetArticlePropertyValue(module.Mlfb, "Width");
                var depth = productService.GetArticlePropertyValue(module.Mlfb, "Depth");

                // The order-number cell is an ExtendedCalculationResult that also holds the module
                // object next to its order number.
                var calculationResultMlfb =
                    new ExtendedCalculationResult(ValueWithUnit.Create(module.Mlfb,
                        Unit.String),
                        module);
                var calculationResultSlotName =
                    new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                // Each dimension comes from the catalogue as is. A null height, width or depth
                // marks only that cell Incomplete.
                var calculationResultDimensionHeightCurrent =
                    new CalculationResult(height,
                        height.IsNull
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);
                var calculationResultDimensionWidthCurrent =
                    new CalculationResult(width,
                        width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var calculationResultDimensionDepthCurrent =
                    new CalculationResult(depth,
                        depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultDimensionHeightCurrent,
                    calculationResultDimensionWidthCurrent, calculationResultDimensionDepthCurrent);
            }

            return table;
        }

        /// <summary>
        /// Fills the six-column table of CalculateDetailedModuleDimensions. The sixth value is a
        /// null string result that goes into the last column by position.
        /// </summary>
        private static DataTable CalculateModuleDimension(ISolutionGraph solutionGraph, IProductService productService,
            System.Collections.Generic.List<Rack> racks, DataTable table)
        {
            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                if (racks.Count > 1)
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                // Height, width and depth are read per module and not combined. Totals are left to
                // whoever consumes the table.
                var height = productService.GetArticlePropertyValue(module.Mlfb, "Height");
                var width = productService.GetArticlePropertyValue(module.Mlfb, "Width");
                var depth = productService.GetArticlePropertyValue(module.Mlfb, "Depth");

                var calculationResultMlfb =
                    new ExtendedCalculationResult(ValueWithUnit.Create(module.Mlfb,
                        Unit.String),
                        module);
                var calculationResultSlotName =
                    new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultDimensionHeightCurrent =
                    new CalculationResult(height,
                        height.IsNull
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);
                var calculationResultDimensionWidthCurrent =
                    new CalculationResult(width,
                        width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var calculationResultDimensionDepthCurrent =
                    new CalculationResult(depth,
                        depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var calculationResultConfigurationControlsFlag = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultDimensionHeightCurrent,
                    calculationResultDimensionWidthCurrent, calculationResultDimensionDepthCurrent, calculationResultConfigurationControlsFlag);
            }

            return table;
        }

        /// <summary>
        /// Calculates the detailed module dimensions with active backplane
        /// </summary>
        private static DataTable CalculateDetailedModuleDimensionsWithActiveBackplane(Device device,
            ISolutionGraph solutionGraph, IProductService productService)
        {
            // Builds its own seven-column table. The two backplane-related cells are null but
            // explicitly Complete, so they never make a row incomplete.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.DeviceDimension.Height", "Limits.DeviceDimensionModules.Width",
                "Limits.DeviceDimension.Depth", "Limits.DeviceDimensionModules.ActiveBackplaneWidth",
                "Limits.DeviceDimension.Width"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                if (racks.Count > 1)
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                var height = productService.GetArticlePropertyValue(module.Mlfb, "Height");
                var width = productService.GetArticlePropertyValue(module.Mlfb, "Width");
                var depth = productService.GetArticlePropertyValue(module.Mlfb, "Depth");

                var calculationResultMlfb =
                    new ExtendedCalculationResult(ValueWithUnit.Create(module.Mlfb,
                        Unit.String),
                        module);
                var calculationResultSlotName =
                    new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultDimensionHeightCurrent =
                    new CalculationResult(height,
                        height.IsNull
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);
                var calculationResultDimensionWidthCurrent =
                    new CalculationResult(width,
                        width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var calculationResultDimensionDepthCurrent =
                    new CalculationResult(depth,
                        depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                // These placeholders use CalculationStatus.Complete on purpose. Only the catalogue
                // dimensions can mark a row Incomplete here.
                var calculationResultActiveBackplaneBusWidthCurrent =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String),
                        CalculationStatus.Complete);
                var calculationResultDimensionBackplaneWidthCurrent =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String), CalculationStatus.Complete);

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultDimensionHeightCurrent,
                    calculationResultDimensionWidthCurrent, calculationResultDimensionDepthCurrent,
                    calculationResultActiveBackplaneBusWidthCurrent, calculationResultDimensionBackplaneWidthCurrent);
            }

            return table;
        }

        /// <summary>
        /// Calculates the detailed module dimensions for ET200PRO (fixed width of 19mm)
        /// </summary>
        public static DataTable CalculateDetailedModuleDimensionsForEt200Pro(Device device,
            ISolutionGraph solutionGraph, IProductService productService,
            Cyravex.Text.ITextProvider<string> textProvider)
        {
            // Reuses the generic dimension table. When the device has any interface module plugged
            // in its racks, it appends one extra row for a terminating module with a fixed width
            // of 19 mm.
            var table = CalculateDetailedModuleDimensions(device, solutionGraph, productService);

            // The presence check counts interface modules only. A device without one returns the
            // generic table unchanged.
            var hasModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule",
                solutionGraph, productService).Any();

            if (!hasModules)
            {
                return table;
            }

            // The terminating module is not an article, so its first cell holds a localized label
            // and no module object.
            var calculationResultMlfb =
                new ExtendedCalculationResult(ValueWithUnit.Create(
                    textProvider.GetText("Limits.Dimensions.TerminatingModule"), Unit.String), null);
            var calculationResultSlotName =
                new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
            // Height and depth are null but Complete, so this synthetic row adds only its 19 mm
            // width without flagging missing data.
            var calculationResultDimensionHeightCurrent =
                new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter), CalculationStatus.Complete);
            var calculationResultDimensionWidthCurrent =
                new CalculationResult(ValueWithUnit.Create(19.0, Unit.MilliMeter), CalculationStatus.Complete);
            var calculationResultDimensionDepthCurrent =
                new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter), CalculationStatus.Complete);
            var calculationResultConfigurationControlsFlag = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

            table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultDimensionHeightCurrent,
                calculationResultDimensionWidthCurrent, calculationResultDimensionDepthCurrent, calculationResultConfigurationControlsFlag);

            return table;
        }


        /// <summary>
        /// Calculates the detailed module power loss
        /// </summary>
        public static DataTable CalculateDetailedModulePowerLoss(this Device device, ISolutionGraph solutionGraph,
            IProductService productService, bool includePowerSupply = false)
        {
            // Power loss per module. Power supplies and power modules are excluded unless
            // includePowerSupply is true.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.PowerLoss.Typic"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                // With the default false, any module in the PowerSupply or Powermodule group is
                // skipped. Passing true lists them like every other module.
                var ExcludePowerSupply = !includePowerSupply &&
                                         (productService.IsMemberOfArticleGroup(module.Mlfb,
                                              "PowerSupply") ||
                                          productService.IsMemberOfArticleGroup(module.Mlfb,
                                              "Powermodule"));
                if (ExcludePowerSupply)
                {
                    continue; // PowerSupply´s are not relevant here
                }

                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                // The suffix is added only with several racks and a non-empty rack name.
                if (racks.Count > 1 && !string.IsNullOrEmpty(rack.Name))
                {
                    slotName += "(" + rack.Name + ")";
                }

                var powerLoss = productService.GetArticlePropertyValue(module.Mlfb, "PowerLoss");
                // For ET200SP motor starters the catalogue value is multiplied by PolesCount. For
                // example, a PowerLoss of 2 with 3 poles gives 6. A null power loss skips the
                // multiplication and stays Incomplete.
                if (!powerLoss.IsNull && IsEt200SpMotorStarter(module, productService))
                {
                    var poles = productService.GetArticlePropertyValue(module.Mlfb, "PolesCount");
                    powerLoss *= poles;
                }


                var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var calculationResultSlotName = new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultPowerLoss =
                    new CalculationResult(powerLoss, powerLoss.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultPowerLoss);
            }

            return table;
        }

        /// <summary>
        /// Both conditions are needed: the MotorStarter group and "ET200_SP" among the article's
        /// device type ids.
        /// </summary>
        private static bool IsEt200SpMotorStarter(Module module, IProductService productService)
        {
            var typeIds = productService.GetDeviceTypeIdsForArticle(module.Mlfb);
            return productService.IsMemberOfArticleGroup(module.Mlfb, "MotorStarter") &&
                   typeIds.Contains("ET200_SP");
        }

        /// <summary>
        /// Calculates the detailed module weight
        /// </summary>
        public static DataTable CalculateDetailedModuleWeight(Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            // Weight table with one row per article that the module's incoming slot returns, so a
            // slot holding several articles gives several rows with the same slot name.
            var racks = GetOrderedRacks(device, solutionGraph);

            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.Weight.Current"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var slot = module.GetSlotIncoming(solutionGraph);
                var slotName = slot.Name;

                if (racks.Count > 1)
                {
                    slotName += (rack.Name != null ? "(" + rack.Name + ")" : string.Empty);
                }

                // The inner loop walks the slot's articles rather than the module itself, so the
                // rows use carriedModule's order number and weight.
                foreach (var carriedModule in slot.GetArticlesAll(solutionGraph, false))
                {
                    var weight = productService.GetArticlePropertyValue(carriedModule.Mlfb, "Weight");

                    var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(carriedModule.Mlfb, Unit.String));
                    var calculationResultSlotName = new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                    var calculationResultWeightCurrent =
                        new CalculationResult(weight, weight.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                    table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultWeightCurrent);
                }
            }

            return table;
        }

        /// <summary>
        ///  Calculates the detailed power segments
        /// </summary>
        public static DataTable CalculateDetailedPowerSegments(Device device, ISolutionGraph solutionGraph,
            IProductService productService)
        {
            // Lists the consumers of each power segment with the segment index. Supplying modules
            // show their PowerSupplyBackplaneBus, and consuming modules show their
            // PowerConsumptionBackplaneBus.
            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.Powersegment", "Limits.PowerSegmentsTable.Current",
                "Limits.PowerSegmentsTable.Max"
            };

            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);
            var powerSegments = CalculationHelper
                .GetPowerSegments(device, solutionGraph, productService, true, false)
                .ToList();

            // Without power segments the table is returned with headers and no rows.
            if (!powerSegments.Any())
            {
                return table;
            }

            // A module appears once for each segment that lists it as a consumer. Slot names here
            // carry no rack suffix.
            foreach (var segment in powerSegments)
            foreach (var module in segment.Consumers)
            {
                var hasCpuGroup = productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
                var hasPowerSupplyGroup =
                    productService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply");
                var hasInterfaceModuleGroup =
                    productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");
                // notCpu is true only for modules that are neither CPU nor interface module. Power
                // supplies are already handled by the first branch.
                var notCpu = !hasCpuGroup && !hasInterfaceModuleGroup;

                var slotName = module.GetSlotIncoming(solutionGraph).Name;

                var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var calculationResultSlotName = new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                var calculationResultPowerSegmentsCount = new CalculationResult(
                    ValueWithUnit.Create(segment.Index, Unit.Number));
                var calculationResultCurrentConsumtion = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var calculationResultPowerSupplyCalculation =
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                // CPUs and power supplies fill the fifth column with the current they feed into
                // the bus. Their consumption cell stays null.
                if (hasCpuGroup || hasPowerSupplyGroup)
                {
                    var currentConsumptionInBackplanebus =
                        productService.GetArticlePropertyValue(module.Mlfb, "PowerSupplyBackplaneBus");
                    calculationResultPowerSupplyCalculation = new CalculationResult(
                        currentConsumptionInBackplanebus,
                        currentConsumptionInBackplanebus.IsNull
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);
                }
                else if (notCpu || module["SupplyVoltageConnected"] as string == bool.FalseString)
                {
                    var powerConsumtion =
                        productService.GetArticlePropertyValue(module.Mlfb, "PowerConsumptionBackplaneBus");
                    calculationResultCurrentConsumtion = new CalculationResult(powerConsumtion,
                        powerConsumtion.IsNull
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);
                }

                table.Rows.Add(calculationResultMlfb, calculationResultSlotName, calculationResultPowerSegmentsCount,
                    calculationResultCurrentConsumtion, calculationResultPowerSupplyCalculation);
            }

            return table;
        }

        /// <summary>
        /// Returns the consumption cell for a power-segment row. It replaces the given column with
        /// PowerConsumptionBackplaneBus when the article consumes from the bus, and otherwise
        /// returns it unchanged.
        /// </summary>
        public static CalculationResult GetPowerConsumptionBackplane(IProductService productService, Article article,
            CalculationResult powerConsumptionColumn)
        {
            var hasCpuGroup = productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
            var hasPowerSupplyGroup =
                productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
            var hasInterfaceModuleGroup =
                productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule");
            var hasCpuOrInterfaceModule = hasCpuGroup || hasInterfaceModuleGroup;
            var isHighfeature = productService.IsMemberOfArticleGroup(article.Mlfb, "HighFeature");

            // && binds tighter than ||, so there are three cases. The first is an article that is
            // neither CPU/interface module nor power supply. The second is any HighFeature
            // article. The third is a CPU or interface module whose SupplyVoltageConnected is not
            // truthy. A plain power supply, or a CPU with connected supply voltage, keeps the
            // incoming column.
            if (!hasCpuOrInterfaceModule && !hasPowerSupplyGroup || isHighfeature ||
                hasCpuOrInterfaceModule && !article.GetProperty("SupplyVoltageConnected").IsTruthy())
                //Cpus and Im345 connect with a PowerSegment but, Cpu forwards PowerSegment in Backplanebus to expansionRacks and Im345 do it too
            {
                var powerConsumption =
                    productService.GetArticlePropertyValue(article.Mlfb, "PowerConsumptionBackplaneBus");
                powerConsumptionColumn = new CalculationResult(powerConsumption,
                    powerConsumption.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
            }

            return powerConsumptionColumn;
        }

        /// <summary>
        /// Returns the supply cell for a power-segment row. Only CPUs, interface modules, power
        /// supplies and active backplane bus articles get their PowerSupplyBackplaneBus. Any other
        /// article gets the passed column back unchanged.
        /// </summary>
        public static CalculationResult GetPowerSupplyBackplaneBus(IProductService productService, Article article,
            CalculationResult powerSupplyBackplaneColumn)
        {
            var hasCpuGroup = productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
            var hasPowerSupplyGroup =
                productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
            var hasInterfaceModuleGroup =
                productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule");
            var hasActiveBackplaneBusGroup =
                productService.IsMemberOfArticleGroup(article.Mlfb, "ActiveBackplaneBus");
            if (!hasCpuGroup && !hasInterfaceModuleGroup && !hasPowerSupplyGroup && !hasActiveBackplaneBusGroup)
            {
                return powerSupplyBackplaneColumn;
            }

            var powerConsumption =
                productService.GetArticlePropertyValue(article.Mlfb, "PowerSupplyBackplaneBus");
            powerSupplyBackplaneColumn = new CalculationResult(powerConsumption,
                powerConsumption.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

            return powerSupplyBackplaneColumn;
        }


        /// <summary>
        /// True when the article belongs to a digital or analog input or output group. Cpu is added
        /// to the digital input set, so a CPU also counts as a signal module.
        /// </summary>
        public static bool CheckIfModuleBelongsToSignalGroup(string mlfb, IProductService productService)
        {
            // The four group sets are rebuilt on every call by intersecting ArticleGroup lists.
            var digitalInputModuleGroups = ArticleGroup.DigitalModules.Intersect(ArticleGroup.SignalInputModules)
                .Concat(new System.Collections.Generic.List<string> { "Cpu" })
                .ToList();

            var digitalOutputModuleGroups = ArticleGroup.DigitalModules.Intersect(ArticleGroup.SignalOutputModules)
                .ToList();

            var analogInputModuleGroups = ArticleGroup.AnalogModules.Intersect(ArticleGroup.SignalInputModules)
                .ToList();

            var analogOutputModuleGroups = ArticleGroup.AnalogModules.Intersect(ArticleGroup.SignalOutputModules)
                .ToList();

            var moduleGroups = productService.GetArticleGroupNames(mlfb);

            return moduleGroups.Intersect(digitalInputModuleGroups).Any() ||
                   moduleGroups.Intersect(digitalOutputModuleGroups).Any() ||
                   moduleGroups.Intersect(analogInputModuleGroups).Any() ||
                   moduleGroups.Intersect(analogOutputModuleGroups).Any();
        }

        /// <summary>
        /// Exact, case-sensitive match on the group name "Cpu" in the article's groups.
        /// </summary>
        public static bool CheckIfModuleIsCpu(string mlfb, IProductService productService)
        {
            var moduleGroups = productService.GetArticleGroupNames(mlfb);

            return moduleGroups.Contains("Cpu");
        }

        /// <summary>
        /// True when any of the article's groups is a signal input group. Used by the input
        /// address-space status rule.
        /// </summary>
        public static bool CheckIfModuleIsOfTypeInput(string mlfb, IProductService productService)
        {
            var moduleGroups = productService.GetArticleGroupNames(mlfb);

            return ArticleGroup.SignalInputModules.Intersect(moduleGroups).Any();
        }

        /// <summary>
        /// True when any of the article's groups is a signal output group. Used by the output
        /// address-space status rule.
        /// </summary>
        public static bool CheckIfModuleIsOfTypeOutput(string mlfb, IProductService productService)
        {
            var moduleGroups = productService.GetArticleGroupNames(mlfb);

            return ArticleGroup.SignalOutputModules.Intersect(moduleGroups).Any();
        }

        /// <summary>
        /// Wraps a value and marks it Incomplete when it is null, Complete otherwise.
        /// </summary>
        public static CalculationResult CreateWithStatus(ValueWithUnit valueWithUnit)
        {
            return new CalculationResult(valueWithUnit,
                valueWithUnit.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
        }


        /// <summary>
        /// Creates columnsCount columns, all typed CalculationResult, named from tableHeaders in
        /// order. Headers beyond columnsCount are ignored. Missing headers give columns with an
        /// empty name, which the DataColumnCollection replaces with a generated default name. For
        /// example, 3 columns with headers A and B give A, B and one generated name.
        /// </summary>
        public static DataTable GetEmptyDataTableWithColumns(int columnsCount, params string[] tableHeaders)
        {
            var headers = tableHeaders.ToList();

            //Initialize the table
            var returnTable = new DataTable();
            for (var i = 0; i < columnsCount; i++)
            {
                // The test headers.Count - 1 >= i checks whether a header exists for index i.
                returnTable.Columns.Add(headers.Count - 1 >= i
                    ? new DataColumn(headers[i], typeof(CalculationResult))
                    : new DataColumn(string.Empty, typeof(CalculationResult)));
            }

            return returnTable;
        }


        /// <summary>
        /// Maximum backplane current of one rack. A CPU gives the CPU limit, an Im361 without a CPU
        /// gives the lower limit, and a rack with neither gives 0 A.
        /// </summary>
        public static ValueWithUnit GetMaxBackplaneBusCurrentForS7300(
            System.Collections.Generic.IEnumerable<Module> pluggedModules,
            IProductService productService)
        {
            var containsCpu = pluggedModules.Any(module => productService.IsMemberOfArticleGroup(module.Mlfb,
                "Cpu"));
            var containsIm361 =
                pluggedModules.Any(module => productService.IsMemberOfArticleGroup(module.Mlfb, "Im361"));
            var maxCurrent = ValueWithUnit.Create("0", Unit.Ampere);

            if (containsCpu)
            {
                maxCurrent = ValueWithUnit.Create(RuckwandbusMaxCurrentForS7300WithCpu, Unit.Ampere);
            }
            else if (containsIm361)
            {
                maxCurrent = ValueWithUnit.Create(RuckwandbusMaxCurrentWithIm361, Unit.Ampere);
            }

            return maxCurrent;
        }

        /// <summary>
        /// Only devices whose DeviceTypeId is exactly "S7_300" get a rack-based limit. Any other
        /// type id gets 0 A.
        /// </summary>
        public static ValueWithUnit GetMaxCurrentForS7300OrS7mEC(Device device, IProductService productService,
            System.Collections.Generic.IEnumerable<Module> pluggedModules)
        {
            var maxCurrent = ValueWithUnit.Create("0", Unit.Ampere);
            if (device.DeviceTypeId == "S7_300")
            {
                maxCurrent = GetMaxBackplaneBusCurrentForS7300(pluggedModules, productService);
            }

            return maxCurrent;
        }

        /// <summary>
        /// Collects the device's unplugged racks and sorts them by graph position. Returning a List
        /// lets callers use Count to decide on the rack-name suffix, and OrderBy keeps racks with
        /// equal positions in their source order.
        /// </summary>
        public static System.Collections.Generic.List<Rack> GetOrderedRacks(this Device device, ISolutionGraph solutionGraph)
        {
            return device.GetArticlesUnplugged<Rack>(solutionGraph).OrderBy(rack => rack.GetPosition(solutionGraph))
                .ToList();
        }

        /// <summary>
        /// Names what feeds a rack's backplane bus, using the same precedence as
        /// GetMaxBackplaneBusCurrentForS7300. A CPU wins over an Im361, and with neither the
        /// WithoutSource dash is returned.
        /// </summary>
        public static string GetSourceName(System.Collections.Generic.IEnumerable<Module> pluggedModules,
            IProductService productService)
        {
            var containsCpu = pluggedModules.Any(module => productService.IsMemberOfArticleGroup(module.Mlfb,
                "Cpu"));
            var containsIm361 =
                pluggedModules.Any(module => productService.IsMemberOfArticleGroup(module.Mlfb, "Im361"));

            var sourceName = WithoutSource;

            if (containsCpu)
            {
                sourceName = "Cpu";
            }
            else if (containsIm361)
            {
                sourceName = "Im361";
            }

            return sourceName;
        }
    }
}
