/*
 * Builds the catalogue and selection data for 24 V DC power supplies, and computes the
 * load-current targets that a chosen supply is compared against. GetAllConcretePowerSupplyData
 * reads each article's properties from the product service and keeps only supplies that deliver
 * current, have a known input-voltage type and cover 24 V. The sufficiency and input-voltage
 * filters then narrow that list for a required load current and a selected input tension.
 * Separately, CalculateConsumptionData sums the consumption of the networks attached to a supply,
 * scales it by the concurrency percentage, and adds the reserve. It returns a pair of
 * PowerSupplyConsumptionData, one for load current and one for peak current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.Dc24Volt
{
    public static class Dc24VoltUpdatePsPropertiesHelper
    {
        public const string ChooseLargerPowerSupply = "NetworkViewer.Dc24Volt.ChooseLargerPowerSupply";

        public const string ChooseConcretePowerSupply = "NetworkViewer.Dc24Volt.ChooseConcretePowerSupply";

        public const string OnePhaseAc = "InputTension.OnePhaseAC";

        public const string ThreePhaseAc = "InputTension.ThreePhaseAC";

        /// <summary>
        /// The input-tension constants are the selection keys that
        /// GetSufficientPowerSuppliesWithInputVoltageType switches on; GetAllInputTensions offers
        /// them in its own fixed order.
        /// </summary>
        public const string OneTwoPhaseAc = "InputTension.OneAndTwoPhaseAC";

        public const string OnePhaseAcDc = "InputTension.OnePhaseACOrDC";

        public const string Dc = "InputTension.DC";

        private const string LoadCurrentTextId = "NetworkViewer.Dc24Volt.RequiredLoadCurrentDevice";

        private const string PeakCurrentTextId = "NetworkViewer.Dc24Volt.RequiredPeakCurrentDevice";

        /// <summary>
        /// The catalogue-text constants are all lower case because ResolveInputVoltageType
        /// lower-cases its input before matching; a value with upper-case letters here would never
        /// match.
        /// </summary>
        private const string OnePhaseAcValue = "1-phasig ac";

        private const string ThreePhaseAcValue = "3-phasig ac";

        private const string ThreePhaseAcDcValue = "3-phasig ac oder dc";

        private const string OnePhaseAcDcValue = "1-phasig ac oder dc";

        private const string OneTwoPhaseAcDcValue = "1- und 2-phasig ac oder dc";

        private const string OneTwoPhaseAcValue = "1- und 2-phasig ac";

        private const string DcValue = "gleichspannung";

        public const string NetworkInterface_1LPlus = "1L+";

        public const string NetworkInterface_2LPlus = "2L+";

        /// <summary>
        /// Maps device-type ids to product-line text ids in both directions; a device type missing
        /// from this table converts to null.
        /// </summary>
        private static readonly Dictionary<string, string> DeviceTypeToDbText =
            new Dictionary<string, string>
            {
                { "SitopCompact", "ProductLine.Selection.SitopCompact" },
                { "SitopLite", "ProductLine.Selection.SitopLite" },
                { "SitopModular", "ProductLine.Selection.SitopModular" },
                { "SitopPsu4200", "ProductLine.Selection.SitopPSU4200" },
                { "SitopPsu6200", "ProductLine.Selection.SitopPSU6200" },
                { "SitopPsu8400", "ProductLine.Selection.SitopPSU8400" },
                { "SitopPsu8600", "ProductLine.Selection.SitopPSU8600" },
                { "LogoPower", "ProductLine.Selection.LOGO" },
                { "SitopSmart", "ProductLine.Selection.SitopSmart" },
                { "SitopSpecialDesign", "ProductLine.Selection.SitopSpecialDesign" },
                { "SitopDcConverter", "ProductLine.Selection.SitopDcConverter" }
            };

        /// <summary>
        /// Every power-supply device type except the generic "PowerSupply" and "SitopSmart". This
        /// is a deferred Except, so it is re-evaluated each time it is enumerated.
        /// </summary>
        private static readonly IEnumerable<string> ConcretePowerSupplyDeviceTypes =
            DeviceTypes.PowerSupplies.GetAll().Except(new List<string> { "PowerSupply", "SitopSmart" });

        /// <summary>
        /// Adds voltageType only when at least one supply that GetSufficientPowerSupplies returns
        /// for the required current matches the predicate.
        /// </summary>
        public static void AddVoltageType(ICollection<string> inputVoltageTypes, List<PowerSupplyData> allConcretePowerSupplyDatas, double requiredLoadCurrent, string voltageType,
            Func<PowerSupplyData, bool> predicate)
        {
            if (GetSufficientPowerSupplies(allConcretePowerSupplyDatas, requiredLoadCurrent).Any(predicate))
                inputVoltageTypes.Add(voltageType);
        }

        /// <summary>
        /// Treats concurrencyFactor as a percentage: 10 A at factor 70 gives 10 × 70 × 0.01 = 7 A.
        /// </summary>
        private static double ApplyConcurrencyFactor(double current, int concurrencyFactor)
        {
            return current * System.Convert.ToDouble(concurrencyFactor) * 0.01;
        }

        public static List<PowerSupplyConsumptionData> CalculateConsumptionData(IDc24VoltCalculationService calculationService, ISolutionGraph solutionGraph, Device powerSupply)
        {
            var outputCurrentValue = calculationService.GetOutputCurrent(solutionGraph, powerSupply);
            // A missing output current becomes NaN, so the resulting Difference values are NaN as
            // well.
            var outputCurrent = outputCurrentValue == null ? Double.NaN : outputCurrentValue.AsUnit(Unit.Ampere).AsDouble();

            var concurrencyFactor = calculationService.GetPersistentConcurrencyFactor(powerSupply);

            var consumptionInNetwork = GetRequiredCurrentsFromNetwork(calculationService, solutionGraph, powerSupply);

            var reserve = calculationService.GetPersistentLoadCurrentReserve(powerSupply).AsUnit(Unit.Ampere).AsDouble();

            // The reserve and concurrency factor are read from the supply's persistent settings,
            // while the consumption comes from the attached networks.
            return CalculateConsumptionDatas(concurrencyFactor, consumptionInNetwork, reserve, outputCurrent);
        }

        /// <summary>
        /// Returns exactly two entries in a fixed order: the load-current entry first, then the
        /// peak-current entry. Both use the same reserve, concurrency factor and output current.
        /// </summary>
        public static List<PowerSupplyConsumptionData> CalculateConsumptionDatas(int concurrencyFactor,
            CurrentConsumptionInfo consumptionInNetwork, double reserve,
            double outputCurrent)
        {
            var targetConsumptionForCurrentConsumption = GetRequiredCurrent(reserve, consumptionInNetwork.CurrentConsumption, concurrencyFactor);
            var targetConsumptionForCurrentConsumptionMax = GetRequiredCurrent(reserve, consumptionInNetwork.CurrentConsumptionMax, concurrencyFactor);

            var consumptionCurrentConsumptionData = new PowerSupplyConsumptionData(LoadCurrentTextId, consumptionInNetwork.CurrentConsumption, reserve,
                concurrencyFactor, targetConsumptionForCurrentConsumption, outputCurrent, consumptionInNetwork.CurrentConsumptionValid);

            var consumptionCurrentConsumptionMaxData = new PowerSupplyConsumptionData(PeakCurrentTextId, consumptionInNetwork.CurrentConsumptionMax,
                reserve, concurrencyFactor, targetConsumptionForCurrentConsumptionMax, outputCurrent,
                consumptionInNetwork.CurrentConsumptionMaxValid);

            return new List<PowerSupplyConsumptionData>
            {
                consumptionCurrentConsumptionData,
                consumptionCurrentConsumptionMaxData
            };
        }

        /// <summary>
        /// Accepts only multiples of 10 from 0 to 100 and throws ArgumentException for any other
        /// value; ConcurrencyStringToInt is its exact inverse.
        /// </summary>
        public static string ConcurrencyIntToString(int value)
        {
            return value switch
            {
                0 => "ConcurrencyFactor.0",
                10 => "ConcurrencyFactor.10",
                20 => "ConcurrencyFactor.20",
                30 => "ConcurrencyFactor.30",
                40 => "ConcurrencyFactor.40",
                50 => "ConcurrencyFactor.50",
                60 => "ConcurrencyFactor.60",
                70 => "ConcurrencyFactor.70",
                80 => "ConcurrencyFactor.80",
                90 => "ConcurrencyFactor.90",
                100 => "ConcurrencyFactor.100",
                _ => throw new ArgumentException(@"unknown ConcurrencyFactor value")
            };
        }

        public static int ConcurrencyStringToInt(string value)
        {
            return value switch
            {
                "ConcurrencyFactor.0" => 0,
                "ConcurrencyFactor.10" => 10,
                "ConcurrencyFactor.20" => 20,
                "ConcurrencyFactor.30" => 30,
                "ConcurrencyFactor.40" => 40,
                "ConcurrencyFactor.50" => 50,
                "ConcurrencyFactor.60" => 60,
                "ConcurrencyFactor.70" => 70,
                "ConcurrencyFactor.80" => 80,
                "ConcurrencyFactor.90" => 90,
                "ConcurrencyFactor.100" => 100,
                _ => throw new ArgumentException(@"unknown ConcurrencyFactor value")
            };
        }

        /// <summary>
        /// Returns null for an unmapped device type.
        /// </summary>
        public static string ConvertFromDeviceTypeToTextId(string deviceType) => DeviceTypeToDbText.ContainsKey(deviceType) ? DeviceTypeToDbText[deviceType] : null;

        /// <summary>
        /// Reverse lookup by value. It returns the first key whose text id matches, or null when no
        /// key has that text id.
        /// </summary>
        public static string ConvertFromTextIdToDeviceType(string textId) =>
            DeviceTypeToDbText.ContainsValue(textId) ? DeviceTypeToDbText.First(pair => pair.Value.Equals(textId)).Key : null;

        /// <summary>
        /// Reloads the whole catalogue from the product service on every call, so callers that call
        /// it repeatedly, such as GetConcretePowerSupplyDataForDevice, pay that cost each time.
        /// </summary>
        public static IEnumerable<PowerSupplyData> GetAllConcretePowerSupplyData(IProductService productService)
        {
            var powerSupplyDataList = ConcretePowerSupplyDeviceTypes
                .SelectMany(d => GetPowerSupplyDatasForDeviceType(d, productService)).ToList();

            // Properties are written onto the materialized list so that the filter below sees the
            // filled values.
            foreach (var psData in powerSupplyDataList)
            {
                var mlfb = psData.Mlfb;
                psData.InputVoltageType = ResolveInputVoltageType(GetStringProperty(mlfb, "InputVoltageType", productService));
                // A missing OutputCurrent property becomes 0, and the OutputCurrent > 0 check
                // below then drops that supply.
                psData.OutputCurrent = GetDoubleProperty(mlfb, "OutputCurrent", productService);
                psData.OutputVoltageMin = GetValueWithUnitProperty(mlfb, "OutputVoltageMin", Unit.Volt, productService);
                psData.OutputVoltageMax = GetValueWithUnitProperty(mlfb, "OutputVoltageMax", Unit.Volt, productService);
            }

            // Keeps a supply only if it delivers current, has an input voltage type other than
            // None, and has an output range that covers 24 V.
            return powerSupplyDataList.Where(p => p.OutputCurrent > 0 && HasVoltageType(p) && IsDc24V(p));
        }

        static bool HasVoltageType(PowerSupplyData powerSupplyData)
        {
            return powerSupplyData.InputVoltageType != InputVoltageType.None;
        }

        static bool IsDc24V(PowerSupplyData powerSupplyData)
        {
            var twentyFourVoltWithUnit = ValueWithUnit.Create(24, Unit.Volt);
            // Both bounds are inclusive: a supply whose range is 24 V to 28 V passes.
            return powerSupplyData.OutputVoltageMin <= twentyFourVoltWithUnit && powerSupplyData.OutputVoltageMax >= twentyFourVoltWithUnit;
        }

        private static ValueWithUnit GetValueWithUnitProperty(string mlfb, string propertyKey, Unit unit, IProductService productService)
        {
            return productService.GetPropertyValueById(mlfb, propertyKey).AsUnit(unit);
        }

        /// <summary>
        /// With withNull, Range(0, 11) yields factors 0 to 100; without it, Range(1, 10) yields 10
        /// to 100. Each value is multiplied by 10 to form the text id.
        /// </summary>
        public static List<string> GetAllConcurrencyFactors(bool withNull)
        {
            var min = withNull ? 0 : 1;
            var count = withNull ? 11 : 10;
            return Enumerable.Range(min, count).Select(n => $"ConcurrencyFactor.{n * 10}").ToList();
        }

        public static IEnumerable<string> GetAllInputTensions()
        {
            yield return OnePhaseAc;
            yield return Dc;
            yield return OnePhaseAcDc;
            yield return OneTwoPhaseAc;
            yield return ThreePhaseAc;
        }

        /// <summary>
        /// Unmapped device types stay in the result as null entries rather than being skipped.
        /// </summary>
        public static IEnumerable<string> GetAllPowerSupplyDeviceTypes(List<string> deviceTypes)
        {
            return deviceTypes.Select(ConvertFromDeviceTypeToTextId);
        }

        private static bool GetBooleanProperty(string mlfb, string propertyKey, IProductService productService)
        {
            // Returns false when the property is missing.
            return productService.GetPropertyValueById(mlfb, propertyKey)?.AsBool() ?? false;
        }

        private static string GetStringProperty(string mlfb, string propertyKey, IProductService productService)
        {
            return productService.GetPropertyValueById(mlfb, propertyKey).AsString();
        }

        /// <summary>
        /// Returns null when there is no device, when the device has no power-supply article, or
        /// when no catalogue entry matches both the device type and the article's MLFB.
        /// </summary>
        public static PowerSupplyData GetConcretePowerSupplyDataForDevice(ISolutionGraph solutionGraph, IProductService productService, Device device)
        {
            if (null == device)
                return null;

            var powerSupply = Model.Helper.Dc24VoltNetworkHelper.GetPowerSupplyArticle(device, solutionGraph);

            if (null == powerSupply)
                return null;

            var powerSupplyData = GetAllConcretePowerSupplyData(productService).FirstOrDefault(data =>
                data.DeviceType == device.DeviceTypeId && data.Mlfb == powerSupply.Mlfb);

            return powerSupplyData;
        }

        /// <summary>
        /// Starts from the sufficient supplies for the selected input tension. It keeps only MLFBs
        /// that survive both MlfbFilterHelper filters, then narrows to selectedDeviceType unless
        /// that is null or empty.
        /// </summary>
        public static IEnumerable<PowerSupplyData> GetCurrentlyAvailableMlfbs(List<PowerSupplyData> allConcretePowerSupplyDatas, double requiredLoadCurrent,
            string selectedDeviceType, string selectedInputVoltageType, IProductService productService)
        {
            var powerSupplies = GetSufficientPowerSuppliesWithInputVoltageType(allConcretePowerSupplyDatas, requiredLoadCurrent, selectedInputVoltageType).ToList();
            var powerSupplyMlfbs = powerSupplies.Select(data => data.Mlfb);
            var noBaseProduct = MlfbFilterHelper.ExceptBaseOn(productService, powerSupplyMlfbs);
            var noForeign = MlfbFilterHelper.ExceptForeignProduct(productService, noBaseProduct);

            return powerSupplies.Where(powerSupplyData =>
                (string.IsNullOrEmpty(selectedDeviceType) || powerSupplyData.DeviceType == selectedDeviceType) &&
                noForeign.Contains(powerSupplyData.Mlfb));
        }

        private static double GetDoubleProperty(string mlfb, string propertyKey, IProductService productService)
        {
            return productService.GetPropertyValueById(mlfb, propertyKey)?.AsDouble() ?? 0d;
        }

        /// <summary>
        /// Passes zero as the required load current, so the selected input tension decides which
        /// supplies are returned.
        /// </summary>
        public static IEnumerable<PowerSupplyData> GetPowerSuppliesForInputVoltageType(
            List<PowerSupplyData> allConcretePowerSupplyData, string selectedInputVoltageType)
        {
            return GetSufficientPowerSuppliesWithInputVoltageType(allConcretePowerSupplyData, 0.0, selectedInputVoltageType);
        }

        /// <summary>
        /// On an empty list, DefaultIfEmpty makes the maximum 0 and the Where yields nothing.
        /// Otherwise every supply that ties for the highest output current is returned.
        /// </summary>
        private static IEnumerable<PowerSupplyData> GetPowerSuppliesWithHighestOutputCurrent(List<PowerSupplyData> allConcretePowerSupplyDatas)
        {
            var concretePowerSuppliesOutputCurrent = allConcretePowerSupplyDatas.Select(powerSupplyData => powerSupplyData.OutputCurrent);
            var max = concretePowerSuppliesOutputCurrent.DefaultIfEmpty().Max();
            return allConcretePowerSupplyDatas.Where(powerSupplyData => powerSupplyData.OutputCurrent.GreaterThanOrEqual(max));
        }

        private static IEnumerable<PowerSupplyData> GetPowerSupplyDatasForDeviceType(string deviceTypeId, IProductService productService)
        {
            // Only articles that belong to the "PowerSupply" article group become entries; each
            // entry carries just its device type and MLFB until properties are filled in.
            var mlfbs = productService.GetArticlesForDeviceType(deviceTypeId, false, EditionsFilterMode.Use, true).Where(mlfb => productService.IsMemberOfArticleGroup(mlfb, "PowerSupply"));
            return mlfbs.Select(mlfb => new PowerSupplyData { DeviceType = deviceTypeId, Mlfb = mlfb });
        }

        /// <summary>
        /// Example: 10 A network consumption at concurrency factor 70 with a 2 A reserve gives 7 +
        /// 2 = 9 A.
        /// </summary>
        public static double GetRequiredCurrent(double reserve, double networkConsumption, int concurrencyFactor) =>
            Dc24VoltUpdatePsPropertiesHelper.ApplyConcurrencyFactor(networkConsumption, concurrencyFactor) + reserve;

        /// <summary>
        /// Sums the normal and peak consumption over every network connected to the device. Both
        /// validity flags are always true here.
        /// </summary>
        public static CurrentConsumptionInfo GetRequiredCurrentsFromNetwork(IDc24VoltCalculationService calculationService, ISolutionGraph solutionGraph,
            Device device)
        {
            // A null device counts as zero consumption, not as an error.
            if (null == device)
                return new CurrentConsumptionInfo(0, true, 0, true);

            var connectedNetworks = Model.Helper.Dc24VoltNetworkHelper.GetNetworkConnectedToDevice(device, solutionGraph).ToList();

            if (!connectedNetworks.Any())
                return new CurrentConsumptionInfo(0, true, 0, true);

            var currentConsumption = connectedNetworks.Sum(network => calculationService.GetCurrentConsumption(solutionGraph, network));
            var currentConsumptionMax = connectedNetworks.Sum(network => calculationService.GetCurrentConsumptionMax(solutionGraph, network));

            return new CurrentConsumptionInfo(currentConsumption, true, currentConsumptionMax, true);
        }

        /// <summary>
        /// The largest supplies are always added to the sufficient ones. If the load exceeds every
        /// supply, the caller still gets the highest-rated ones rather than an empty list. Union
        /// removes duplicates under PowerSupplyData's default equality.
        /// </summary>
        public static IEnumerable<PowerSupplyData> GetSufficientPowerSupplies(List<PowerSupplyData> allConcretePowerSupplyDatas, double requiredLoadCurrent)
        {
            return allConcretePowerSupplyDatas.Where(psd => IsPowerSupplySufficient(psd, requiredLoadCurrent))
                .Union(GetPowerSuppliesWithHighestOutputCurrent(allConcretePowerSupplyDatas));
        }

        public static IEnumerable<PowerSupplyData> GetSufficientPowerSuppliesWithInputVoltageType(List<PowerSupplyData> allConcretePowerSupplyDatas,
            double requiredLoadCurrent,
            string selectedInputVoltageType)
        {
            var sufficientPowerSupplies = GetSufficientPowerSupplies(allConcretePowerSupplyDatas, requiredLoadCurrent);

            // OnePhaseAc and OnePhaseAcDc accept the same two types, and the DC selection also
            // accepts OnePhaseAcDc supplies. Any other selection, including null, leaves the list
            // unfiltered.
            return selectedInputVoltageType switch
            {
                OnePhaseAc => sufficientPowerSupplies.Where(powerSupplyData =>
                    powerSupplyData.InputVoltageType is InputVoltageType.OnePhaseAc or InputVoltageType.OnePhaseAcDc),
                ThreePhaseAc => sufficientPowerSupplies.Where(powerSupplyData =>
                    powerSupplyData.InputVoltageType == InputVoltageType.ThreePhaseAc),
                OnePhaseAcDc => sufficientPowerSupplies.Where(powerSupplyData =>
                    powerSupplyData.InputVoltageType is InputVoltageType.OnePhaseAc or InputVoltageType.OnePhaseAcDc),
                OneTwoPhaseAc => sufficientPowerSupplies.Where(powerSupplyData =>
                    powerSupplyData.InputVoltageType == InputVoltageType.OneTwoPhaseAc),
                Dc => sufficientPowerSupplies.Where(powerSupplyData =>
                    powerSupplyData.InputVoltageType is InputVoltageType.OnePhaseAcDc or InputVoltageType.Dc),
                _ => sufficientPowerSupplies
            };
        }

        /// <summary>
        /// Matches lower-cased catalogue text. The two "ac oder dc" variants collapse onto
        /// ThreePhaseAc and OnePhaseAcDc respectively. Any unrecognized text becomes None, which
        /// GetAllConcretePowerSupplyData then filters out.
        /// </summary>
        public static InputVoltageType ResolveInputVoltageType(string selectedInputVoltageType)
        {
            return selectedInputVoltageType.ToLower() switch
            {
                OnePhaseAcValue => InputVoltageType.OnePhaseAc,
                ThreePhaseAcValue => InputVoltageType.ThreePhaseAc,
                ThreePhaseAcDcValue => InputVoltageType.ThreePhaseAc,
                OnePhaseAcDcValue => InputVoltageType.OnePhaseAcDc,
                OneTwoPhaseAcDcValue => InputVoltageType.OnePhaseAcDc,
                OneTwoPhaseAcValue => InputVoltageType.OneTwoPhaseAc,
                DcValue => InputVoltageType.Dc,
                _ => InputVoltageType.None
            };
        }

        /// <summary>
        /// A null supply is never sufficient; otherwise its output current must reach the required
        /// load current.
        /// </summary>
        public static bool IsPowerSupplySufficient(PowerSupplyData powerSupplyData, double requiredLoadCurrent)
        {
            if (powerSupplyData == null)
                return false;

            return powerSupplyData.OutputCurrent.GreaterThanOrEqual(requiredLoadCurrent);
        }

        public static bool IsRedundancyEnabled(PowerSupplyData powerSupply, IProductService productService)
        {
            if (powerSupply == null)
                return false;

            // The property is looked up by device type, not by MLFB.
            var isRedundancyDisabled = productService.GetPropertyValueById(powerSupply.DeviceType, "IsRedundancyDisabled");
            // Redundancy counts as enabled when the property is absent or false.
            return isRedundancyDisabled.IsNull || !isRedundancyDisabled.AsBool();
        }
    }
}
