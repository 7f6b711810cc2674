/*
 * Adapts the shared 24 V DC calculation to ET200SP stations, covering attached ET200AL modules,
 * servo drive technology modules and TM charging modules. Segments are cut from the device's
 * plugged modules after Ex modules are removed, using GetSegment with a selector that admits
 * modules without a 2L infeed. Per-segment 1L and 2L currents are summed from those modules. Power
 * supply modules act as both 1L and 2L sources, and whether a CPU or interface module is fed by 1L
 * depends on whether the device holds one. Modules whose SupplyVoltageServoDrives property is
 * 24VDC48VDC are never 2L-fed and are never a segment tail.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    class Dc24VoltCalculatorEt200Sp : Dc24VoltCalculatorBase
    {
        public Dc24VoltCalculatorEt200Sp(IProductService productService) : base(productService) { }

        public override bool AreCurrentsDefinedByUser => false;

        /// <summary>
        /// Group names counted for infeed handling; no exclusion list is overridden here.
        /// </summary>
        protected override IEnumerable<string> InfeedInclusion
        {
            get
            {
                yield return "ElectronicModule";
                yield return "CommunicationModule";
                yield return "MotorStarter";
                yield return "PotModule";
                yield return "BaseUnitCover";
                yield return "TechnologyModuleCharging";
                yield return "Powermodule";
            }
        }

        public override bool SupportsDetailedCalculation(Device device)
        {
            return true;
        }

        /// <summary>
        /// The checks run in order and the first match decides: a base veto, then ASi masters
        /// refused, then 24 V DC modules on a B1 base unit accepted, then 24 V DC servo drives on a
        /// base unit with infeed accepted. After that only 24 V DC modules remain, and they are
        /// accepted when they are ET200AL articles or sit on a base unit with infeed. Example: a 24
        /// V DC module on a B1 base unit is accepted even without an infeed base unit.
        /// </summary>
        public override bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
        {
            if (!base.CanHaveInfeed2L(solutionGraph, article))
            {
                return false;
            }

            if (IsAsiMaster(article))
            {
                return false;
            }

            if (IsBaseUnitTypeB1WithDc24VModule(solutionGraph, article))
            {
                return true;
            }

            if (IsDc24VServoDrive(article) && HasBaseUnitWithInfeed(solutionGraph, article))
            {
                return true;
            }

            if (!IsDc24VModule(article))
            {
                return false;
            }

            return IsEt200AlArticle(article) || HasBaseUnitWithInfeed(solutionGraph, article);
        }

        /// <summary>
        /// Any 24 V DC module may carry a 2L load current, whatever its base unit.
        /// </summary>
        public override bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article)
        {
            return IsDc24VModule(article);
        }

        public override IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
        {
            // The segment starts at the first plugged power supply, so a device without one gets
            // no articles.
            Module firstModule = device.GetArticlesPluggedAnywhere<Module>(solutionGraph).FirstOrDefault(IsPowerSupply);

            if (null == firstModule)
            {
                return Enumerable.Empty<Article>();
            }

            // From that segment, only modules on an infeed base unit, CPUs, interface modules and
            // power supplies are returned.
            return GetSegmentOfPluggedModules(solutionGraph, firstModule, m => !HasInfeed2L(m))
                .Where(m => HasBaseUnitWithInfeed(solutionGraph, m) || IsCpu(m) || IsIm(m) || IsPowerSupply(m));
        }

        public override IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
        {
            // The base result is copied to a list so TM charging modules can be appended and later
            // checked with Contains.
            List<Article> withSeparateInfeed = base.GetArticlesWithMandatorySeparateInfeed(solutionGraph, device).ToList();

            IEnumerable<Module> tmChargings = device.GetArticlesPluggedAnywhere<Module>(solutionGraph)
                .Where(t => ProductService.IsMemberOfArticleGroup(t.Mlfb, "TechnologyModuleCharging"));

            foreach (Module tmCharging in tmChargings)
            {
                // Only the first base unit accessory is inspected, and a TM charging module
                // without one is skipped.
                Accessory baseunit = solutionGraph.GetAccessories(tmCharging).Where(IsBaseUnit).FirstOrDefault();

                if(baseunit == null)
                    continue;

                object buType = ProductService.GetArticlePropertyValue(baseunit.Mlfb, "BuType");
                // A TM charging module whose base unit reports BuType B1 needs a separate infeed.
                if (buType.ToString() == "B1")
                {
                    withSeparateInfeed.Add(tmCharging);
                }
            }

            // A plugged power supply makes the whole result empty, base-class entries included.
            // Because the method uses yield, none of this, the base call included, runs until the
            // result is enumerated.
            if (device.GetArticlesPluggedAnywhere<Module>(solutionGraph).Any(IsPowerSupply))
            {
                yield break;
            }

            foreach (Article article in withSeparateInfeed)
            {
                yield return article;
            }

            // Without a power supply, the first ET200AL module also needs a separate infeed, and
            // Contains prevents listing it twice.
            Module etAl = device.GetArticlesPluggedAnywhere<Module>(solutionGraph).FirstOrDefault(IsEt200AlArticle);
            if (null != etAl && !withSeparateInfeed.Contains(etAl))
            {
                yield return etAl;
            }
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
        }

        /// <summary>
        /// Modules with a 24VDC48VDC servo supply are never a segment tail; all others follow the
        /// base rule.
        /// </summary>
        protected override bool IsSegmentTail(Article module)
        {
            return !HasSupplyVoltageServoDriveProperty(module, "24VDC48VDC") && base.IsSegmentTail(module);
        }

        /// <summary>
        /// Only a 2L network interface belonging to an ET200ALModule article yields a value. For
        /// each module in its segment, the 1L load current and the module's own consumption are
        /// added. Example: two segment modules, each with load 0.1 and own 0.02, give 0.24.
        /// </summary>
        public override double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            if (!IsNetworkInterface2L(networkInterface))
            {
                return 0;
            }

            Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);

            if (null == article || !ProductService.IsMemberOfArticleGroup(article.Mlfb, "ET200ALModule"))
            {
                return 0;
            }

            return GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m))
                .Sum(m => GetLoadCurrent1L(solutionGraph, m) + GetCurrentConsumptionOwn(m));
        }

        /// <summary>
        /// Uses the same gating as the 1L variant but sums only the 2L load currents of the
        /// segment.
        /// </summary>
        public override double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            if (!IsNetworkInterface2L(networkInterface))
            {
                return 0;
            }

            Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);

            if (null == article || !IsAlModule(article))
            {
                return 0;
            }

            return GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m))
                .Sum(m => GetLoadCurrent2L(solutionGraph, m));
        }

        private bool IsAlModule(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "ET200ALModule");
        }

        /// <summary>
        /// The product maximum is used when it is positive; otherwise the nominal CurrentConsumtion
        /// is scaled by 1.5, so 0.02 gives 0.03. The base implementation is not consulted.
        /// </summary>
        public override double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
        {
            double currentConsumptionMax1L = GetDoubleFromProductData(article, "CurrentConsumptionMax");

            if (currentConsumptionMax1L > 0)
            {
                return currentConsumptionMax1L;
            }

            return GetDoubleFromProductData(article, "CurrentConsumtion") * 1.5;
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            // The rack total is built by the private helper below, with GetCurrentConsumption1L as
            // the per-module 1L selector.
            return GetCurrentConsumptionInRack(solutionGraph, articleInSegment, GetCurrentConsumption1L);
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
        }

        public override bool HasOtherSupplyVoltage(Article article)
        {
            return HasSupplyVoltageServoDriveProperty(article, "24VDC48VDC");
        }

        /// <summary>
        /// ET200AL modules are always 1L-fed. CPUs and interface modules are 1L-fed only when their
        /// device has no power supply, and every other article is not.
        /// </summary>
        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            if (IsAlModule(article))
            {
                return true;
            }

            if (!IsCpu(article) && !IsIm(article))
            {
                return false;
            }

            return !DeviceHasPowerSupply(solutionGraph, solutionGraph.GetDevice(article));
        }

        /// <summary>
        /// Servo drives on 24VDC48VDC are never 2L-fed. Any other article is 2L-fed when its device
        /// holds a power supply or when it does not lie before the first infeed.
        /// </summary>
        public override bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
        {
            if (HasSupplyVoltageServoDriveProperty(article, "24VDC48VDC"))
            {
                return false;
            }

            return DeviceHasPowerSupply(solutionGraph, solutionGraph.GetDevice(article)) || !IsBeforeFirstInfeed(solutionGraph, article);
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return IsPowerSupply(article);
        }

        public override bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article)
        {
            return IsPowerSupply(article);
        }

        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            return IsSuppliedBy1L(solutionGraph, article);
        }

        /// <summary>
        /// ET200AL modules store the value directly under PropertyKeySumCurrent2L, formatted with
        /// the invariant culture so the decimal separator is always a point. All other modules go
        /// through the base setter.
        /// </summary>
        public override void SetLoadCurrent2L(Article article, double value)
        {
            if (IsAlModule(article))
            {
                article.SetProperty(PropertyKeySumCurrent2L, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                return;
            }

            base.SetLoadCurrent2L(article, value);
        }

        private double GetCurrentConsumptionInRack(ISolutionGraph solutionGraph, Article pluggedModule, System.Func<Article, double> consumption1LSelector)
        {
            // The segment is materialised once because it is first scanned for a power supply and
            // then iterated.
            List<Module> segment = GetSegmentOfPluggedModules(solutionGraph, pluggedModule, m => !HasInfeed2L(m)).ToList();
            bool psModuleFound = segment.Any(IsPowerSupply);
            double consumption = 0;

            foreach (Module module in segment)
            {
                double loadCurrent1L = GetLoadCurrent(solutionGraph, module);
                double consumption1L = consumption1LSelector(module);

                //We reduce the consumption for PLCs and DPs if a PS is in the rack to prevent errors in the tool. When all modules are calculated the error must disappear.
                if (psModuleFound)
                {
                    if (IsCpu(module) || IsIm(module))
                    {
                        // Example: with a power supply in the segment, a CPU with load 0.5 and 1L
                        // current 0.1 contributes 0.1 instead of 0.6.
                        loadCurrent1L = GetCurrentConsumption1L(module);
                        consumption1L = 0;
                    }
                }

                consumption += (loadCurrent1L + consumption1L);
            }

            return consumption;
        }

        private bool IsEt200AlArticle(Article article)
        {
            return ProductService.IsMemberOfDeviceType(article.Mlfb, "ET200_AL");
        }

        private bool IsAsiMaster(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "AsiMaster");
        }

        private bool IsBaseUnitTypeB1WithDc24VModule(ISolutionGraph solutionGraph, Article article)
        {
            // Voltage and voltage type are checked before the base unit is looked up, and only a
            // base unit whose Mlfb ends in B1 qualifies.
            if (ProductService.GetArticlePropertyValue(article.Mlfb, "Voltage") != ValueWithUnit.Create(24, Unit.Volt))
            {
                return false;
            }

            if (ProductService.GetArticlePropertyValue(article.Mlfb, "VoltageType") != ValueWithUnit.Create("DC", Unit.String))
            {
                return false;
            }

            Accessory baseUnit = GetBaseUnit(solutionGraph, article);
            return null != baseUnit && baseUnit.Mlfb.EndsWith("B1");
        }

        protected override IEnumerable<Module> GetSegmentOfPluggedModules(ISolutionGraph solutionGraph, Article segmentStart, System.Func<Article, bool> allowedArticleSelector)
        {
            // Ex modules are stripped from all of the device's plugged modules before GetSegment
            // starts from segmentStart, so they never appear in a segment built by this override.
            ExModulesHelper exModulesHelper = new ExModulesHelper(solutionGraph, ProductService);
            IEnumerable<Module> modulesStandard = solutionGraph.GetDevice(segmentStart).GetArticlesPluggedAnywhere<Module>(solutionGraph);
            modulesStandard = exModulesHelper.RemoveExModules(modulesStandard.ToList());
            return GetSegment(modulesStandard, segmentStart, allowedArticleSelector);
        }

        private bool IsDc24VModule(Article article)
        {
            ValueWithUnit voltage = ProductService.GetArticlePropertyValue(article.Mlfb, "Voltage");
            ValueWithUnit voltageType = ProductService.GetArticlePropertyValue(article.Mlfb, "VoltageType");
            return voltage == ValueWithUnit.Create(24, Unit.Volt) && voltageType == ValueWithUnit.Create("DC", Unit.String);
        }

        private bool IsDc24VServoDrive(Article article)
        {
            return IsTechnologyModuleServoDrive(article) && HasSupplyVoltageServoDriveProperty(article, "24VDC");
        }

        /// <summary>
        /// Reads the raw article property rather than product data, so a missing or non-string
        /// value never matches.
        /// </summary>
        private static bool HasSupplyVoltageServoDriveProperty(Article article, string expectedValue)
        {
            var supplyVoltageServoDrive = article.GetProperty("SupplyVoltageServoDrives");

            if (null == supplyVoltageServoDrive)
            {
                return false;
            }

            return (supplyVoltageServoDrive as string) == expectedValue;
        }

        private bool IsTechnologyModuleServoDrive(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "TechnologyModuleServoDrive");
        }
    }
}
