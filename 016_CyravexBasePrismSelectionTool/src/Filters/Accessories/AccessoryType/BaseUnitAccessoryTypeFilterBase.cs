/*
 * Narrows and preselects the base-unit accessories offered for a module that is being placed in a
 * rack slot, deciding mostly from what sits in the preceding slot. FilterItems edits an accessory
 * option graph in place: it shows or hides option values, sets defaults and selects one entry of
 * the base-unit mode list. MapAccessoryMlfbs instead rewrites a plain list of accessory article
 * numbers, swapping base units for mapped variants. Both draw on the same slot helpers and on
 * product properties such as "Einspeisung", "BuType" and article-group membership. The protected
 * members and the DidSpecificallySetBaseUnitToInfeed flag are exposed to derived filters, which
 * can override either entry point.
 */
using Cyravex.Business;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared.Units;
using Article = Cyravex.Business.SelectionTool.Model.Article;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    internal class BaseUnitAccessoryTypeFilterBase : IAccessoryTypeFilter
    {
        /// <summary>
        /// Compared against each predecessor article's "BuType" property value to detect a base
        /// carrier in the previous slot.
        /// </summary>
        private static readonly ValueWithUnit BaseCarrier = "BaseCarrier".As(Unit.String);
        /// <summary>
        /// Name shared by the accessory group, by the article group tested through the product and
        /// group services, and by the lookups that locate the base-unit options.
        /// </summary>
        protected const string BaseUnitAccessoryGroup = "BaseUnit";
        protected const string BaseUnitNonInfeed = "BaseUnitNonInfeed";
        protected const string BaseUnitInfeed = "BaseUnitInfeed";
        /// <summary>
        /// Name of the option list whose values BaseUnitNonInfeed and BaseUnitInfeed switch the
        /// graph between non-infeed and infeed base units.
        /// </summary>
        private const string BaseUnitMode = "BaseUnitMode";
        private const string BaseUnitOption = "BaseUnitOption";
        private const string BaseCarrierOption = "BaseCarrierOption";
        /// <summary>
        /// Option list holding the BaseUnitOption and BaseCarrierOption values, switched by
        /// SelectBaseCarrierWithInfeed.
        /// </summary>
        private const string AssemblyMethod = "AssemblyMethodOption";
        /// <summary>
        /// The three article option names defined here are the only options that BaseUnitOptions
        /// yields.
        /// </summary>
        protected const string Et200SpBaseUnitInfeedArticles = "BaseUnitInfeedArticles";
        private const string BaseUnitArticles = "BaseUnitArticles";
        private const string Et200SpBaseUnitNonInfeedArticles = "BaseUnitNonInfeedArticles";
        private readonly IGroupService _groupService;
        private readonly IProductService _productService;

        /// <summary>
        /// Only SetOnlyBaseUnitWithInfeed sets this, and always to true; nothing in this class sets
        /// it back to false.
        /// </summary>
        protected bool DidSpecificallySetBaseUnitToInfeed { get; private set; }

        public BaseUnitAccessoryTypeFilterBase(IProductService productService, IGroupService groupService)
        {
            _productService = productService;
            _groupService = groupService;
        }

        /// <summary>
        /// Runs a cascade of slot checks in which the first matching rule shapes the base-unit
        /// options, and most rules then return. The hiding of one article family runs before any of
        /// them, so it applies whichever rule wins.
        /// </summary>
        public virtual void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            // The groups are read again by every helper below, so the sequence is materialized
            // once.
            var accessoryGroupsList = accessoryGroups.ToList();
            var positionAfterInterfaceModule = PositionAfterInterfaceModule(slot, solutionGraph);
            var positionAfterBaseCarrier = PositionAfterBaseCarrier(slot, solutionGraph);
            // IsSiplusActive yields false when the device property is missing or does not parse as
            // a boolean, so in that case those base units are hidden.
            if (!IsSiplusActive(device)) {
                SetSiplusBaseUnitsVisible(accessoryTypeGraph, accessoryGroupsList, device, false);
            }

            // A non-U0 module placed after a U0-type base unit is forced to an infeed base unit,
            // and every later rule is skipped.
            if (IsPredecessorBaseUnitU0Type(slot, solutionGraph) && !IsU0Module(catalogMlfb)) {
                SetOnlyBaseUnitWithInfeed(accessoryTypeGraph, accessoryGroupsList);
                return;
            }

            // Because && binds tighter than ||, the flow-transmitter test and the check against
            // the single excluded article number form one operand. The whole condition reads:
            // after an interface module, and (relay 230 V module, or charging module, or a flow
            // transmitter that is not that one article).
            if (positionAfterInterfaceModule && (IsDigitalOutputRelay230VModule(catalogMlfb) || IsTechnologyModuleChargingModule(catalogMlfb) || IsFlowTransmitter(catalogMlfb) && !IsSitransFST070(catalogMlfb))) {
                SetOnlyBaseUnitB1(accessoryTypeGraph, accessoryGroupsList);
                return;
            }

            // Only for the device type id compared here. A predecessor base carrier ends the
            // cascade. Outside any load group, B1 is forced but there is no return, so the
            // branches further down can still change the mode selection.
            if (device.DeviceTypeId == "ET200_SP") {
                if (positionAfterBaseCarrier) {
                    SelectBaseCarrierWithInfeed(accessoryTypeGraph, accessoryGroupsList);
                    return;
                }

                if (!IsContainedInAnyLoadGroup(slot, device, solutionGraph)) {
                    SetOnlyBaseUnitB1(accessoryTypeGraph, accessoryGroupsList);
                }
            }

            // A reserve module placed directly before a motor starter keeps its options untouched.
            if (IsMemberOf(catalogMlfb, "Reservemodule") && SuccessorSlotHasMemberOf(slot, solutionGraph, "MotorStarter")) {
                return;
            }

            // Grouping as written: after an interface module, OR (after an infeed
            // potential-distribution module AND an I/O module), OR (after an ASi module AND not
            // itself ASi), OR after a motor starter, OR when the device has no infeed base unit at
            // all (see PositionAfterSpecialModulesNextToCpuIm).
            if (positionAfterInterfaceModule || (PositionAfterPotDisModuleWithInfeed(slot, solutionGraph) && IsIoModule(catalogMlfb) || (PositionAfterAsiModule(slot, solutionGraph) && !IsAsiModule(catalogMlfb) || (PositionAfterMotorstarterModule(slot, solutionGraph) || PositionAfterSpecialModulesNextToCpuIm(device, solutionGraph))))) {
                SetOnlyBaseUnitWithInfeed(accessoryTypeGraph, accessoryGroupsList);
            } else if (PredecessorSlotHasMemberOf(slot, solutionGraph, "TwoSlotBaseUnit")) {
                SetTwoSlotBaseUnitNonInfeedOptions(accessoryTypeGraph, accessoryGroupsList);
            } else if (PositionAfterBaseUnitMitEinspeisung(slot, solutionGraph) || PositionAfterBaseUnitOhneEinspeisung(slot, solutionGraph)) {
                SelectBaseUnitWithoutInfeed(accessoryTypeGraph, accessoryGroupsList);
                SelectBaseUnitFromPredecessorSlot(slot, solutionGraph, accessoryTypeGraph, accessoryGroupsList);
            } else {
                SelectBaseUnitWithInfeed(accessoryTypeGraph, accessoryGroupsList);
            }
        }

        /// <summary>
        /// Matches only when the article's "AccessoryType" property equals this exact group id. A
        /// missing property gives null, which counts as false.
        /// </summary>
        private bool IsU0Module(string catalogMlfb)
        {
            var articleProductGroup = _productService.GetArticlePropertyValue(catalogMlfb, "AccessoryType")?.AsString();
            return !string.IsNullOrEmpty(articleProductGroup) && articleProductGroup == "ET200_SP_AccessoryGroup_BaseUnit_U0";
        }

        /// <summary>
        /// Finds the first base-unit accessory of the module in the previous slot and reports
        /// whether that accessory is also in the "BaseUnitTypeU0" group.
        /// </summary>
        private bool IsPredecessorBaseUnitU0Type(Slot slot, ISolutionGraph solutionGraph)
        {
            // Rack positions 0 and 1 are treated as having no predecessor to inspect.
            if (slot.SlotPositionInRack < 2) return false;
            var visualSlot = solutionGraph.GetPredecessorSlot(slot);
            var module = visualSlot.PluggedModule(solutionGraph);
            if (module is null) return false;
            var baseUnit = module.GetAccessories(solutionGraph).FirstOrDefault(acc => _productService.IsMemberOfArticleGroup(acc.Mlfb, BaseUnitAccessoryGroup));
            return baseUnit is not null && _productService.IsMemberOfArticleGroup(baseUnit.Mlfb, "BaseUnitTypeU0");
        }

        /// <summary>
        /// Builds the device's load groups and reports whether any of them contains the first
        /// module of the previous slot.
        /// </summary>
        private bool IsContainedInAnyLoadGroup(Slot slot, Device device, ISolutionGraph solutionGraph)
        {
            var loadGroups = CalculationServiceEt200Sp.GetLoadGroups(device, solutionGraph, _productService);
            var predecessorModule = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Module>().FirstOrDefault();
            return loadGroups.Any(l => l.Modules.Any(m => m == predecessorModule));
        }

        private static bool IsSitransFST070(string catalogMlfb)
        {
            return catalogMlfb == "7ME3448-6AA00-0BB1";
        }

        private bool IsFlowTransmitter(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "TechnologyModuleFlowTransmitter");
        }

        /// <summary>
        /// The property value is converted with ToString and parsed, so only text that
        /// bool.TryParse accepts, such as "True" or "false", can enable the flag.
        /// </summary>
        private static bool IsSiplusActive(Device device)
        {
            bool.TryParse(device.GetProperty("SiplusCatalog")?.ToString(), out var siplusActive);
            return siplusActive;
        }

        private bool IsIoModule(string catalogMlfb)
        {
            return Et200SpHelper.IsIoModule(_productService, catalogMlfb);
        }

        private bool IsPotDisModule(string catalogMlfb)
        {
            return Et200SpHelper.IsPotModule(_productService, catalogMlfb);
        }
        private ValueWithUnit GetVoltage(string catalogMlfb)
        {
            return _productService.GetPropertyValueById(catalogMlfb, "Voltage");
        }
        /// <summary>
        /// True only when the previous slot holds a potential-distribution module whose accessories
        /// include a base unit that HasAccessoriesInfeed reports as infeed.
        /// </summary>
        private bool PositionAfterPotDisModuleWithInfeed(Slot slot, ISolutionGraph solutionGraph)
        {
            var module = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Module>().FirstOrDefault();
            if(module == null)
            {
                return false;
            }

            if(!IsPotDisModule(module.Mlfb))
            {
                return false;
            }
             var asseccoryMlfbs = solutionGraph.GetAccessories(module).Select(accessory => accessory.Mlfb);
            return HasAccessoriesInfeed(asseccoryMlfbs);
        }

        /// <summary>
        /// False when there is no predecessor module. In MapAccessoryMlfbs that counts as a voltage
        /// change and leads to the interface-module mapping, unless an earlier branch already
        /// matched.
        /// </summary>
        private bool HasModuleSameVoltageAsPredecessor(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
        {
            var module = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Module>().FirstOrDefault();
            if (module == null)
            {
                return false;
            }

            var voltage = GetVoltage(module.Mlfb);
            var catalogVoltage = GetVoltage(catalogMlfb);


            return voltage.Equals(catalogVoltage);
        }

        /// <summary>
        /// Forces the non-infeed mode and then hides and deselects one specific article among the
        /// non-infeed base-unit articles. Each missing group, option or value ends the method
        /// quietly.
        /// </summary>
        private static void SetTwoSlotBaseUnitNonInfeedOptions(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroupsList)
        {
            var baseUnitGroup = accessoryGroupsList.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return;

            if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == BaseUnitMode) is not OptionList baseUnitModeOption) return;

            var baseUnitNonInfeedMode = accessoryTypeGraph.GetOptionListValuesFromOption(baseUnitModeOption).FirstOrDefault(item => item.Name == BaseUnitNonInfeed);
            if (null == baseUnitNonInfeedMode) return;

            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, baseUnitModeOption, baseUnitNonInfeedMode);

            if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == Et200SpBaseUnitNonInfeedArticles) is not ArticleOption baseunitOption) return;
            foreach (var articleOptionValue in accessoryTypeGraph.GetOptionValues(baseunitOption).ToList())
            {
                // First() requires every option value to have an edge whose target is an article;
                // a value without one throws InvalidOperationException.
                var article = articleOptionValue.Edges.Select(e => e.Target).OfType<Cyravex.Business.ProductDefinition.Model.Article.Article>().First();
                if (article.Mlfb == "6ES7193-6BP00-0BA0")
                {
                    articleOptionValue.DefaultActive = false;
                    articleOptionValue.DefaultVisible = false;
                    articleOptionValue.UserSelected = false;
                }
            }
        }


        /// <summary>
        /// Keeps only the article numbers whose "BuType" property is exactly "B1". For example, of
        /// three base units with types B0, B1 and B1, two remain.
        /// </summary>
        private IEnumerable<string> GetAccessoryMlfbsOnlyBaseUnitB1(IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(HasBaseUnitTypeB1);
        }

        private bool HasBaseUnitTypeB1(string mlfb)
        {
            return _productService.GetArticlePropertyValue(mlfb, "BuType").AsString() == "B1";
        }

        /// <summary>
        /// Returns the articles of the previous slot, or an empty list when there is none. Every
        /// PositionAfter... helper relies on this, so a first slot yields false in each of them.
        /// </summary>
        private static IEnumerable<Article> GetArticlesOfPredecessorSlot(Slot slot, ISolutionGraph solutionGraph)
        {
            var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
            var result = null != predecessorSlot
                ? predecessorSlot.GetArticlesAll(solutionGraph)
                : new List<Article>();
            return result;
        }

        /// <summary>
        /// True when any article in the next slot belongs to the given article group. A missing
        /// next slot gives false.
        /// </summary>
        private bool SuccessorSlotHasMemberOf(Slot slot, ISolutionGraph solutionGraph, string articleGroup)
        {
            var successorSlot = slot.GetSuccessorSlot(solutionGraph);
            if (null == successorSlot)
            {
                return false;
            }
            return successorSlot.GetArticlesAll(solutionGraph).Select(a => a.Mlfb).Any(m => IsMemberOf(m, articleGroup));
        }
        private bool PredecessorSlotHasMemberOf(Slot slot, ISolutionGraph solutionGraph, string articleGroup)
        {
            var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
            if (null == predecessorSlot)
            {
                return false;
            }
            return predecessorSlot.GetArticlesAll(solutionGraph).Select(a => a.Mlfb).Any(m => IsMemberOf(m, articleGroup));
        }

        /// <summary>
        /// Looks only at base-unit accessories and decides on the first one whose "Einspeisung" is
        /// "Mit" (true) or "Ohne" (false). Base units with any other value, and non-base-unit
        /// accessories, are skipped. For example, [cover, BU Ohne, BU Mit] yields false because the
        /// Ohne unit comes first.
        /// </summary>
        private bool HasAccessoriesInfeed(IEnumerable<string> accessoryMlfbs)
        {
            foreach (var mlfb in accessoryMlfbs)
            {
                if (_groupService.IsMemberOfGroup(mlfb, BaseUnitAccessoryGroup))
                {
                    switch (_productService.GetArticlePropertyValue(mlfb, "Einspeisung").AsString())
                    {
                        case "Mit":
                            return true;
                        case "Ohne":
                            return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the first accessory of the previous slot for an "FdiEinspeisung" value of "Mit".
        /// Derived filters use this protected helper.
        /// </summary>
        protected bool HasInfeed(ISolutionGraph solutionGraph, Slot slot)
        {
            var articleOfPredecessorJson = (Accessory)GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Accessory>().FirstOrDefault();
            if (null == articleOfPredecessorJson) return false;
            return _productService.GetArticlePropertyValue(articleOfPredecessorJson.Mlfb, "FdiEinspeisung").AsString().Equals("Mit");
        }

        /// <summary>
        /// Always returns true, whatever the arguments.
        /// </summary>
        public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
        {
            return true;
        }

        /// <summary>
        /// Builds a predicate for LINQ filters that compares a property's string value with the
        /// expected text.
        /// </summary>
        private Func<string, bool> HasPropertyWithValue(string propertyKey, string value)
        {
            return mlfb => _productService.GetArticlePropertyValue(mlfb, propertyKey).AsString() == value;
        }

        private bool IsAsiModule(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "AsiModule");
        }

        private bool IsDigitalOutputRelay230VModule(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "DigitalOutputRelay") &&
                   _productService.IsMemberOfArticleGroup(mlfb, "SupportsVoltageUpTo230V");
        }

        protected bool IsFailsafe(string mlfb)
        {
            return _productService.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool();
        }

        /// <summary>
        /// Predicate form of the group-membership test, so it can be passed straight to Where.
        /// </summary>
        private Func<string, bool> IsMemberOfArticleGroup(string articleGroup)
        {
            return mlfb => _productService.IsMemberOfArticleGroup(mlfb, articleGroup);
        }

        private bool IsMotorstarterModule(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "MotorStarter");
        }

        private bool IsTechnologyModuleChargingModule(string articleNumber)
        {
            return _productService.IsMemberOfArticleGroup(articleNumber, "TechnologyModuleCharging");
        }

        /// <summary>
        /// First picks one mapping strategy from the slot context. It then converts base units to
        /// the variant matching the module's Siplus and rail properties, and finally removes the
        /// fan article when the motor starter already includes it.
        /// </summary>
        public virtual IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            // A null list is treated as empty, so every strategy below receives a concrete list.
            var accessoryMlfbsList = accessoryMlfbs?.ToList() ?? new List<string>();
            var positionAfterInterfaceModule = PositionAfterInterfaceModule(slot, solutionGraph);
            IEnumerable<string> asiMlbfs = accessoryMlfbsList;
            // Unlike FilterItems, the flow-transmitter case is not part of this test, so here only
            // relay 230 V and charging modules are limited to B1 base units.
            if (positionAfterInterfaceModule && (IsDigitalOutputRelay230VModule(catalogMlfb) || IsTechnologyModuleChargingModule(catalogMlfb)))
            {
                asiMlbfs = GetAccessoryMlfbsOnlyBaseUnitB1(accessoryMlfbsList);
            }
            else if (positionAfterInterfaceModule)
            {
                asiMlbfs = MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbsList);
            }
            else
            {
                // All predicates are evaluated up front, even though only the first matching
                // branch below is used. Branch order is therefore the only priority rule.
                var positionAfterBaseUnitMitEinspeisung = PositionAfterBaseUnitMitEinspeisung(slot, solutionGraph);
                var positionAfterAsiModule = PositionAfterAsiModule(slot, solutionGraph);
                var isAsiModule = IsAsiModule(catalogMlfb);
                var isMotorstarterModule = IsMotorstarterModule(catalogMlfb);
                var positionAfterMotorstarterModule = PositionAfterMotorstarterModule(slot, solutionGraph);
                var positionAfterSpecialModulesNextToCpuIm = PositionAfterSpecialModulesNextToCpuIm(device, solutionGraph);
                var positionAfterModuleTypeChanged = PositionAfterModuleTypeChanged(catalogMlfb, slot, solutionGraph);
                var positionAfterPotDisModuleWithInfeed = PositionAfterPotDisModuleWithInfeed(slot, solutionGraph);
                var isIoModule = IsIoModule(catalogMlfb);
                var hasModuleSameVoltageAsPredecessor = HasModuleSameVoltageAsPredecessor(catalogMlfb, slot, solutionGraph);
                var isFailsafePowerModule = IsFailsafePowerModule(catalogMlfb);
                // An ASi module not following another ASi module gets the interface-module
                // mapping, which prefers infeed base units.
                if (isAsiModule && !positionAfterAsiModule)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbsList);
                }
                else if (isMotorstarterModule && positionAfterMotorstarterModule)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterMotorStarterModuleWithInfeed(accessoryMlfbsList);
                }
                else if (isMotorstarterModule)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbsList);
                }
                else if (positionAfterSpecialModulesNextToCpuIm)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbsList);
                }
                else if (positionAfterModuleTypeChanged)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbsList);
                }
                else if (!hasModuleSameVoltageAsPredecessor)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbsList);
                }
                else if (positionAfterBaseUnitMitEinspeisung && !positionAfterAsiModule && !positionAfterMotorstarterModule && !isFailsafePowerModule)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterBaseUnitWithInfeed(accessoryMlfbsList, slot, solutionGraph);
                }
                else if (positionAfterAsiModule)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterAsiModule(catalogMlfb, accessoryMlfbsList, slot, solutionGraph);
                }
                else if (positionAfterPotDisModuleWithInfeed && isIoModule)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbsList);
                }
                else if (isFailsafePowerModule)
                {
                    asiMlbfs = MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbsList);
                }
                else if (accessoryMlfbsList.Count > 1 && HasAccessoriesInfeed(accessoryMlfbsList))
                {
                    asiMlbfs = MapAccessoryMlfbsAfterBaseUnitWithInfeed(accessoryMlfbsList, slot, solutionGraph, false);
                }
            }

            // Applied to the result of every branch, including the unmapped list.
            asiMlbfs = MapSiplusBaseUnits(IsSiplusModule(catalogMlfb), IsTxRailModule(catalogMlfb), asiMlbfs, device.DeviceTypeId);
            // The fan accessory is removed when the product data says the motor starter already
            // includes one.
            if (IsMotorstarterModule(catalogMlfb) && Et200SpHelper.IsFanAlreadyIncludedForArticle(_productService, catalogMlfb))
            {
                asiMlbfs = asiMlbfs.Where(mlfb => mlfb != "3RW4928-8VB00");
            }

            return asiMlbfs;
        }

        /// <summary>
        /// Requires both membership in "Powermodule" and a truthy "IsFailsafe" property.
        /// </summary>
        private bool IsFailsafePowerModule(string catalogMlfb)
        {
            return _productService.IsMemberOfArticleGroup(catalogMlfb, "Powermodule") && _productService.GetArticlePropertyValue(catalogMlfb, "IsFailsafe").AsBool();
        }

        private bool IsSiplusModule(string catalogMlfb)
        {
            return _productService.IsMemberOfArticleGroup(catalogMlfb, "Siplus");
        }

        /// <summary>
        /// Because of Distinct, when a normal base unit and its Siplus equivalent both appear in
        /// the list and both map to the same article, only one entry is returned.
        /// </summary>
        private IEnumerable<string> MapSiplusBaseUnits(bool shouldBeSiplus, bool shouldBeRail, IEnumerable<string> accessoryMlfbs, string deviceType)
        {
            // make articles distinct, because differentiation between Siplus and Non-Siplus may not be relevant for all modules
            return accessoryMlfbs.Select(a => MapAccessoryBySiplusBu(a, shouldBeSiplus, shouldBeRail, deviceType)).Distinct();
        }

        // Returns siplus mlfb if siplus attribute does not match either given mlfb or siplus equivalent is already present. Otherwise given mlfb is returned.
        private string MapAccessoryBySiplusBu(string accessoryMlfb, bool shouldBeSiplus, bool shouldBeRail, string deviceType)
        {
            // Accessories that are not base units are never mapped.
            if (!_productService.IsMemberOfArticleGroup(accessoryMlfb, BaseUnitAccessoryGroup)) return accessoryMlfb;
            // When the accessory already has the wanted Siplus and rail flags, it is returned as
            // is. For example, a normal non-rail base unit requested for a normal non-rail module
            // comes back unchanged.
            if (IsSiplusModule(accessoryMlfb) == shouldBeSiplus && IsTxRailModule(accessoryMlfb) == shouldBeRail) return accessoryMlfb;

            var result = accessoryMlfb;

            // A rail variant that is not wanted is first taken back to the article named in its
            // "BasedOnMlfb" property.
            if (shouldBeRail == false && IsTxRailModule(result)) result = NormalBuForSiplusBu(result) ?? result; 

            // Worked case: normal base unit A, wanted Siplus and non-rail. SiplusBuForNormalBu
            // finds the group member S whose BasedOnMlfb equals A and returns S. When no member
            // matches, A is kept.
            result = shouldBeSiplus ? (SiplusBuForNormalBu(result, deviceType) ?? result) : NormalBuForSiplusBu(result) ?? result;

            // A wanted rail variant is looked up last, so it is derived from the already
            // Siplus-mapped article.
            if (shouldBeRail && IsTxRailModule(result) == false) result = RailForSiplusBu(result, deviceType);

            return result;

            // Scans all base-unit articles of the device type for the first one whose
            // "BasedOnMlfb" equals the given article number; null when none matches.
            string? SiplusBuForNormalBu(string normalBuMlfb, string ofDeviceType)
            {
                return _productService.GetArticleGroupMembers(ofDeviceType, EditionsFilterMode.Use, BaseUnitAccessoryGroup).FirstOrDefault(bu => IsBasedOn(normalBuMlfb, bu));
            }
            // Reads "BasedOnMlfb"; when it is null the input comes back, so a normal article maps
            // to itself.
            string NormalBuForSiplusBu(string siplusBuMlfb)
            {
                var compare = BasedOnMlfb(siplusBuMlfb);
                if (compare.IsNull) return siplusBuMlfb;
                return compare.AsString();
            }
            // Collects every base unit of the device type with a truthy "SiplusExtremeRail"
            // property.
            string? RailForSiplusBu(string siplusBuMlfb, string ofDeviceType)
            {
                var compare = BasedOnMlfb(siplusBuMlfb);
                var result = _productService.GetArticleGroupMembers(ofDeviceType, EditionsFilterMode.Use, BaseUnitAccessoryGroup).Where(bu => _productService.GetArticlePropertyValue(bu, "SiplusExtremeRail").IsTruthy()).ToList();
                if (compare.IsNull) return result.FirstOrDefault() ?? siplusBuMlfb;

                // Prefers the rail unit that shares the input's BasedOnMlfb, then any rail unit,
                // and finally keeps the input when no rail unit exists.
                return result.FirstOrDefault(bu => HasBasedOnMlfb(bu, compare)) ?? result.FirstOrDefault() ?? siplusBuMlfb;
            }
        }

        /// <summary>
        /// True when the second article's "BasedOnMlfb" names the first, which links a variant to
        /// its normal article.
        /// </summary>
        private bool IsBasedOn(string normalArticleMlfb, string siplusArticleMlfb)
        {
            return _productService.GetArticlePropertyValue(siplusArticleMlfb, "BasedOnMlfb").AsString() == normalArticleMlfb;
        }

        /// <summary>
        /// A null BasedOnMlfb never matches, even against a null compare value.
        /// </summary>
        private bool HasBasedOnMlfb(string siplusBuMlfb, ValueWithUnit compareMlfb)
        {
            var basedOnMlfb = BasedOnMlfb(siplusBuMlfb);
            return !basedOnMlfb.IsNull && basedOnMlfb.Equals(compareMlfb);
        }

        private ValueWithUnit BasedOnMlfb(string siplusBuMlfb)
        {
            return _productService.GetArticlePropertyValue(siplusBuMlfb, "BasedOnMlfb");
        }

        /// <summary>
        /// For an ASi catalog module this defers to the infeed mapping with the predecessor check.
        /// Otherwise the first base unit whose "Einspeisung" is "Ohne" is replaced by its mapped
        /// article, as a one-item list.
        /// </summary>
        private IEnumerable<string> MapAccessoryMlfbsAfterAsiModule(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Slot slot, ISolutionGraph solutionGraph)
        {
            if (_groupService.IsMemberOfGroup(catalogMlfb, "AsiModule"))
            {
                return MapAccessoryMlfbsAfterBaseUnitWithInfeed(accessoryMlfbs, slot, solutionGraph, true);
            }

            var enumerable = accessoryMlfbs.ToList();
            // Despite the variable name, this selects a base unit with "Ohne", not "Mit".
            var accessoryMlfbWithInfeed = enumerable.Where(IsMemberOfArticleGroup(BaseUnitAccessoryGroup)).FirstOrDefault(HasPropertyWithValue("Einspeisung", "Ohne"));
            if (accessoryMlfbWithInfeed == null)
            {
                return enumerable;
            }

            // A null mapping keeps the whole original list, including non-base-unit accessories.
            var mappedBaseUnit = Mlfbs.GetMappedBaseUnitMlfbByInfeed(accessoryMlfbWithInfeed);
            return mappedBaseUnit != null ? new List<string> { mappedBaseUnit } : enumerable;
        }

        /// <summary>
        /// Swaps the first decisive infeed base unit in the list for its mapped article. The list
        /// is returned unchanged when the predecessor has no accessories, when the required
        /// predecessor infeed base unit is absent, or when the first decisive base unit is "Ohne".
        /// </summary>
        private IEnumerable<string> MapAccessoryMlfbsAfterBaseUnitWithInfeed(IEnumerable<string> accessoryMlfbs, Slot slot, ISolutionGraph solutionGraph, bool checkPreSlot = true)
        {
            var accessoryMlfbsList = accessoryMlfbs?.ToList() ?? new List<string>();
            // Accessories of the previous slot are required even when checkPreSlot is false. An
            // empty predecessor always keeps the list as it is.
            var accessoriesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Accessory>().ToList();
            if (!accessoriesOfPredecessorSlot.Any())
            {
                return accessoryMlfbsList;
            }
            if (checkPreSlot)
            {
                var hasPredecessorInfeed = accessoriesOfPredecessorSlot.FirstOrDefault(article => _productService.IsMemberOfArticleGroup(article.Mlfb, BaseUnitAccessoryGroup) && _productService.GetArticlePropertyValue(article.Mlfb, "Einspeisung").AsString() == "Mit");
                if (null == hasPredecessorInfeed)
                {
                    return accessoryMlfbsList;
                }
            }

            // Same first-decisive-unit rule as HasAccessoriesInfeed: base units whose
            // "Einspeisung" is neither "Mit" nor "Ohne" are skipped.
            foreach (var mlfb in accessoryMlfbsList)
            {
                if (_groupService.IsMemberOfGroup(mlfb, BaseUnitAccessoryGroup))
                {
                    switch (_productService.GetArticlePropertyValue(mlfb, "Einspeisung").AsString())
                    {
                        case "Mit":
                            var mappedTo = Mlfbs.GetMappedBaseUnitMlfbByInfeed(mlfb);
                            return mappedTo == null ? accessoryMlfbsList : new List<string> { mappedTo };
                        case "Ohne":
                            return accessoryMlfbsList;
                    }
                }
            }

            return accessoryMlfbsList;
        }

        /// <summary>
        /// Prefers infeed base units. If there are none, the non-infeed ones are mapped through the
        /// infeed mapping. Lists without any base unit are returned unchanged.
        /// </summary>
        private IEnumerable<string> MapAccessoryMlfbsAfterInterfaceModule(IEnumerable<string> accessoryMlfbs)
        {
            var enumerable = accessoryMlfbs.ToList();
            var accessoryMlfbsBu = enumerable.Where(IsMemberOfArticleGroup(BaseUnitAccessoryGroup)).ToList();
            if (!accessoryMlfbsBu.Any())
            {
                return enumerable;
            }

            // When any infeed base unit exists, only those are returned, and every other accessory
            // in the input is dropped. For example, [cover, BU Mit, BU Ohne] becomes [BU Mit].
            var accessoryMlfbWithInfeed = accessoryMlfbsBu.Where(HasPropertyWithValue("Einspeisung", "Mit")).ToList();
            if (accessoryMlfbWithInfeed.Any())
            {
                return accessoryMlfbWithInfeed;
            }

            // A base unit that has no mapping is left out of this list. If none is mapped, the
            // original list is returned.
            var mappedInfeedMlfbs = accessoryMlfbsBu.Where(HasPropertyWithValue("Einspeisung", "Ohne")).Select(Mlfbs.GetMappedBaseUnitMlfbByInfeed)
                .Where(m => m != null).ToList();
            return !mappedInfeedMlfbs.Any()
                ? enumerable
                : mappedInfeedMlfbs;
        }

        /// <summary>
        /// Maps infeed base units through the infeed mapping. If none maps, it uses the failsafe
        /// motor-starter dictionary, and otherwise the input comes back unchanged.
        /// </summary>
        private IEnumerable<string> MapAccessoryMlfbsAfterMotorStarterModuleWithInfeed(IEnumerable<string> accessoryMlfbs)
        {
            var enumerable = accessoryMlfbs.ToList();
            var accessoryMlfbsBu = enumerable.Where(IsMemberOfArticleGroup(BaseUnitAccessoryGroup)).ToList();
            if (!accessoryMlfbsBu.Any())
            {
                return enumerable;
            }

            // Unmapped infeed base units are dropped here. If none maps at all, the dictionary
            // fallback below is tried.
            var accessoryMlfbWithInfeed = accessoryMlfbsBu.Where(HasPropertyWithValue("Einspeisung", "Mit")).ToList()
                .Select(Mlfbs.GetMappedBaseUnitMlfbByInfeed).Where(m => m != null).ToList();
            if (accessoryMlfbWithInfeed.Any())
            {
                return accessoryMlfbWithInfeed;
            }

            // The dictionary is checked against the whole list, not only base units. Every
            // accessory that is a key is replaced by its value, and the others are dropped.
            var mappedMlfbs = enumerable.Where(Mlfbs.MlfbMappingFailsafeMotorstarterBaseUnits.ContainsKey)
                .Select(m => Mlfbs.MlfbMappingFailsafeMotorstarterBaseUnits[m]).ToList();
            return !mappedMlfbs.Any()
                ? enumerable
                : mappedMlfbs;
        }

        /// <summary>
        /// Null device or graph gives false.
        /// </summary>
        private bool PositionAfterSpecialModulesNextToCpuIm(Device device, ISolutionGraph solutionGraph)
        {
            if (null == device)
            {
                return false;
            }

            if (solutionGraph == null)
            {
                return false;
            }

            // True when no article of the device is a base unit with an "Einspeisung" value other
            // than "Ohne". A device with no base units at all, or one whose base units are all
            // "Ohne", gives true; a single "Mit" base unit anywhere gives false.
            return !solutionGraph.GetArticles(device).Where(article => _productService.IsMemberOfArticleGroup(article.Mlfb, BaseUnitAccessoryGroup) && _productService.GetArticlePropertyValue(article.Mlfb, "Einspeisung").AsString() != "Ohne").Any();
        }
        /// <summary>
        /// True when any article in the previous slot is an ASi module.
        /// </summary>
        private bool PositionAfterAsiModule(Slot slot, ISolutionGraph solutionGraph)
        {
            var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).ToList();
            return articlesOfPredecessorSlot.Any() && articlesOfPredecessorSlot.Any(article => IsAsiModule(article.Mlfb));
        }

        private bool PositionAfterBaseUnitMitEinspeisung(Slot slot, ISolutionGraph solutionGraph)
        {
            var accessoriesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Accessory>().ToList();
            if (!accessoriesOfPredecessorSlot.Any())
            {
                return false;
            }

            var hasPredecessorInfeed = accessoriesOfPredecessorSlot.FirstOrDefault(article => _productService.IsMemberOfArticleGroup(article.Mlfb, BaseUnitAccessoryGroup) && _productService.GetArticlePropertyValue(article.Mlfb, "Einspeisung").AsString() == "Mit");
            return null != hasPredecessorInfeed;
        }

        private bool PositionAfterBaseUnitOhneEinspeisung(Slot slot, ISolutionGraph solutionGraph)
        {
            var accessoriesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Accessory>().ToList();
            if (!accessoriesOfPredecessorSlot.Any())
            {
                return false;
            }

            var hasPredecessorInfeed = accessoriesOfPredecessorSlot.FirstOrDefault(article => _productService.IsMemberOfArticleGroup(article.Mlfb, BaseUnitAccessoryGroup) && _productService.GetArticlePropertyValue(article.Mlfb, "Einspeisung").AsString() == "Ohne");
            return null != hasPredecessorInfeed;
        }

        /// <summary>
        /// True when any article in the previous slot belongs to the "Interfacemodule" group.
        /// Derived filters use this protected helper.
        /// </summary>
        protected bool PositionAfterInterfaceModule(Slot slot, ISolutionGraph solutionGraph)
        {
            var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).ToList();
            if (!articlesOfPredecessorSlot.Any())
            {
                return false;
            }

            var hasPredecessorPreSlotInterface = articlesOfPredecessorSlot.FirstOrDefault(article => _productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"));
            return null != hasPredecessorPreSlotInterface;
        }

        /// <summary>
        /// True when any predecessor article's "BuType" value equals the static BaseCarrier value.
        /// </summary>
        private bool PositionAfterBaseCarrier(Slot slot, ISolutionGraph solutionGraph)
        {
            var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).ToList();
            if (!articlesOfPredecessorSlot.Any())
            {
                return false;
            }

            var baseCarrier = articlesOfPredecessorSlot.FirstOrDefault(article => _productService.GetArticlePropertyValue(article.Mlfb, "BuType") == BaseCarrier);
            return null != baseCarrier;
        }

        /// <summary>
        /// Compares the predecessor module, with base-unit covers skipped, against the catalog
        /// module over five groups. Predecessor DigitalInput and new DigitalOutput differ in both
        /// groups, so the result is true; two DigitalInput modules give false when no other listed
        /// group differs.
        /// </summary>
        private bool PositionAfterModuleTypeChanged(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
        {
            var predecessor = GetPredecessorModule(solutionGraph, slot);
            if (predecessor is null) return false;
            return new[]{"EnergyMeter", "DigitalInput", "DigitalOutput", "AnalogInput", "AnalogOutput"}.Any(g => IsMemberOf(predecessor, g) != IsMemberOf(catalogMlfb, g));
        }

        /// <summary>
        /// Walks back over slots whose module is a base-unit cover and returns the first other
        /// module's article number. It returns null when a slot has no module or the chain runs
        /// out.
        /// </summary>
        private string? GetPredecessorModule(ISolutionGraph solutionGraph, Slot? slot)
        {
            var mlfb = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Module>().FirstOrDefault()?.Mlfb;
            if (mlfb is null) return null;
            // A cover does not count as a module type, so the search recurses into the slot before
            // it.
            if (_productService.IsMemberOfArticleGroup(mlfb, "BaseUnitCover"))
            {
                var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
                if (predecessorSlot is not null)
                {
                    return GetPredecessorModule(solutionGraph, predecessorSlot);
                }
                return null;
            }

            return mlfb;
        }

        /// <summary>
        /// True when any article in the previous slot is a motor starter.
        /// </summary>
        private bool PositionAfterMotorstarterModule(Slot slot, ISolutionGraph solutionGraph)
        {
            var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).ToList();
            return articlesOfPredecessorSlot.Any() && articlesOfPredecessorSlot.Any(article => IsMotorstarterModule(article.Mlfb));
        }

        /// <summary>
        /// Truthiness of the "SiplusExtremeRail" property decides, so a missing property counts as
        /// non-rail, assuming IsTruthy treats it as false.
        /// </summary>
        protected bool IsTxRailModule(string catalogMlfb)
        {
            return _productService.GetArticlePropertyValue(catalogMlfb, "SiplusExtremeRail").IsTruthy();
        }

        /// <summary>
        /// Shows or hides every rail base-unit value across the three base-unit article options.
        /// Hidden values are also set to quantity 0.
        /// </summary>
        protected void SetTxRailsVisible(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups, bool visible)
        {
            foreach (var articleOption in BaseUnitOptions(accessoryTypeGraph, accessoryGroups))
            {
                if (articleOption == null) continue;

                foreach (var articleOptionValue in accessoryTypeGraph.GetOptionValues(articleOption).OfType<ArticleOptionValue>().ToList().Where(article => IsTxRailModule(accessoryTypeGraph.GetArticle(article)?.Mlfb)))
                {
                    SetOptionValueVisibility(visible, articleOptionValue);
                    if (!visible) AccessoryTypeHelper.SelectArticleOptionValue(accessoryTypeGraph, articleOption, articleOptionValue, 0);
                }
            }
        }

        /// <summary>
        /// Same as SetTxRailsVisible, but it acts on the values whose article is outside the
        /// "Siplus" group.
        /// </summary>
        protected void SetSimaticBaseUnitsVisible(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups, bool visible)
        {
            foreach (var articleOption in BaseUnitOptions(accessoryTypeGraph, accessoryGroups))
            {
                if (articleOption == null) continue;

                foreach (var articleOptionValue in accessoryTypeGraph.GetOptionValues(articleOption).OfType<ArticleOptionValue>().ToList().Where(article => !_productService.IsMemberOfArticleGroup(accessoryTypeGraph.GetArticle(article)?.Mlfb, "Siplus")))
                {
                    SetOptionValueVisibility(visible, articleOptionValue);
                    if (!visible) AccessoryTypeHelper.SelectArticleOptionValue(accessoryTypeGraph, articleOption, articleOptionValue, 0);
                }
            }
        }

        /// <summary>
        /// Making a value visible does not reselect it; only hiding clears UserSelected.
        /// </summary>
        private static void SetOptionValueVisibility(bool visible, ArticleOptionValue articleOptionValue)
        {
            articleOptionValue.DefaultActive = visible;
            articleOptionValue.DefaultVisible = visible;
            if (!visible) 
            {
                articleOptionValue.UserSelected = false;
            }
        }

        /// <summary>
        /// Acts on values whose article is in the "Siplus" group, with hiding also setting quantity
        /// 0.
        /// </summary>
        protected void SetSiplusBaseUnitsVisible(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups, Device device, bool visible)
        {
            foreach (var articleOption in BaseUnitOptions(accessoryTypeGraph, accessoryGroups))
            {
                if (articleOption == null) continue;

                foreach (var articleOptionValue in accessoryTypeGraph.GetOptionValues(articleOption).OfType<ArticleOptionValue>().ToList().Where(article => _productService.IsMemberOfArticleGroup(accessoryTypeGraph.GetArticle(article)?.Mlfb, "Siplus")))
                {
                    SetOptionValueVisibility(visible, articleOptionValue);
                    if (!visible) AccessoryTypeHelper.SelectArticleOptionValue(accessoryTypeGraph, articleOption, articleOptionValue, 0);
                }

                // Runs once per option whether the values were shown or hidden.
                AccessoryTypeHelper.FilterSiplusAccessoryByTemperature(accessoryTypeGraph, _productService, device, articleOption);
            }
        }

        /// <summary>
        /// Preselects, with quantity 1, the non-infeed base-unit article that matches the
        /// predecessor's base unit, either directly or through its infeed mapping.
        /// </summary>
        private void SelectBaseUnitFromPredecessorSlot(Slot slot, ISolutionGraph solutionGraph, IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            // A slot that already holds articles keeps its current choice.
            if (slot.GetArticlesAll(solutionGraph).Any()) return;

            var accessoriesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Accessory>().ToList();
            if (!accessoriesOfPredecessorSlot.Any()) return;

            var predecessorBuArticle = accessoriesOfPredecessorSlot.FirstOrDefault(article => _productService.IsMemberOfArticleGroup(article.Mlfb, BaseUnitAccessoryGroup));
            if (null == predecessorBuArticle) return;

            var baseUnitGroup = accessoryGroups.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return;

            if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == Et200SpBaseUnitNonInfeedArticles) is not ArticleOption baseunitOption) return;

            foreach (var optionValue in accessoryTypeGraph.GetOptionValues(baseunitOption).ToList())
            {
                if (optionValue is not ArticleOptionValue articleOptionValue)
                {
                    continue;
                }
                var article = accessoryTypeGraph.GetArticle(articleOptionValue);
                if (article == null)
                {
                    continue;
                }

                // For example, when the predecessor uses infeed unit X and a non-infeed article
                // maps to X, that article is chosen. Only the first match is set.
                if (predecessorBuArticle.Mlfb != article.Mlfb && predecessorBuArticle.Mlfb != Mlfbs.GetMappedBaseUnitMlfbByInfeed(article.Mlfb))
                {
                    continue;
                }

                ProcessorValueHelper.SetOptionValue(accessoryTypeGraph, baseunitOption, null, optionValue, 1);
                return;
            }
        }

        /// <summary>
        /// In the assembly-method list, clears the base-unit value and selects the base-carrier
        /// value. The variable named baseUnitModeNonInfeed holds the base-carrier value.
        /// </summary>
        private static void SelectBaseCarrierWithInfeed(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var baseUnitGroup = accessoryGroups.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return;

            if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == AssemblyMethod) is not OptionList assemblyMethodSelectOption) return;

            var baseUnitMode = accessoryTypeGraph.GetOptionListValuesFromOption(assemblyMethodSelectOption).FirstOrDefault(item => item.Name == BaseUnitOption);
            if (null == baseUnitMode) return;

            var baseUnitModeNonInfeed = accessoryTypeGraph.GetOptionListValuesFromOption(assemblyMethodSelectOption).FirstOrDefault(item => item.Name == BaseCarrierOption);
            if (baseUnitModeNonInfeed == null) return;

            // Active, Selected and DefaultActive are all cleared, so the base-unit value stays off
            // after the switch.
            baseUnitMode.DefaultActive = false;
            baseUnitMode.Active = false;
            baseUnitMode.Selected = false;

            baseUnitModeNonInfeed.DefaultActive = true;
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, assemblyMethodSelectOption, baseUnitModeNonInfeed);
        }

        /// <summary>
        /// Keeps both modes visible but selects infeed. SelectBaseUnitWithoutInfeed is identical
        /// except for the mode it selects.
        /// </summary>
        private static void SelectBaseUnitWithInfeed(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var baseUnitGroup = accessoryGroups.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return;

            if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == BaseUnitMode) is not OptionList baseUnitModeOption) return;

            var baseUnitNonInfeedMode = accessoryTypeGraph.GetOptionListValuesFromOption(baseUnitModeOption).FirstOrDefault(item => item.Name == BaseUnitNonInfeed);
            if (null == baseUnitNonInfeedMode) return;

            var baseUnitInfeedMode = accessoryTypeGraph.GetOptionListValuesFromOption(baseUnitModeOption).FirstOrDefault(item => item.Name == BaseUnitInfeed);
            if (null == baseUnitInfeedMode) return;

            baseUnitNonInfeedMode.DefaultVisible = true;
            baseUnitInfeedMode.DefaultVisible = true;
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, baseUnitModeOption, baseUnitInfeedMode);
        }

        /// <summary>
        /// Both modes remain visible; only the non-infeed mode is selected.
        /// </summary>
        private static void SelectBaseUnitWithoutInfeed(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var baseUnitGroup = accessoryGroups.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return;

            if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == BaseUnitMode) is not OptionList baseUnitModeOption) return;

            var baseUnitNonInfeedMode = accessoryTypeGraph.GetOptionListValuesFromOption(baseUnitModeOption).FirstOrDefault(item => item.Name == BaseUnitNonInfeed);
            if (null == baseUnitNonInfeedMode) return;

            var baseUnitInfeedMode = accessoryTypeGraph.GetOptionListValuesFromOption(baseUnitModeOption).FirstOrDefault(item => item.Name == BaseUnitInfeed);
            if (null == baseUnitInfeedMode) return;

            baseUnitNonInfeedMode.DefaultVisible = true;
            baseUnitInfeedMode.DefaultVisible = true;
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, baseUnitModeOption, baseUnitNonInfeedMode);
        }

        /// <summary>
        /// Works only in the BaseUnitArticles option: it deselects the article ending in BB0 with
        /// quantity 0 and selects the article ending in BB1 with quantity 1.
        /// </summary>
        private static void SetOnlyBaseUnitB1(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var baseUnitGroup = accessoryGroups.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return;

            if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == BaseUnitArticles) is not ArticleOption baseunitOption) return;
            var baseunitOptionValues = accessoryTypeGraph.GetOptionValues(baseunitOption).OfType<ArticleOptionValue>().ToList();
            
            // The removal happens even when the BB1 article is absent, which can leave neither
            // article selected.
            var articleOptionValueToRemove = baseunitOptionValues.FirstOrDefault(articleOptionValue => "6ES7193-6BP20-0BB0" == accessoryTypeGraph.GetArticle(articleOptionValue)?.Mlfb);
            if (null != articleOptionValueToRemove)
            {
                articleOptionValueToRemove.DefaultActive = false;
                articleOptionValueToRemove.DefaultVisible = false;
                articleOptionValueToRemove.UserSelected = false;
                AccessoryTypeHelper.SelectArticleOptionValue(accessoryTypeGraph, baseunitOption, articleOptionValueToRemove, 0);
            }
            var articleOptionValueB1 = baseunitOptionValues.FirstOrDefault(articleOptionValue => "6ES7193-6BP20-0BB1" == accessoryTypeGraph.GetArticle(articleOptionValue)?.Mlfb);
            if (null == articleOptionValueB1) return;

            articleOptionValueB1.DefaultActive = true;
            articleOptionValueB1.DefaultVisible = true;
            articleOptionValueB1.UserSelected = true;
            AccessoryTypeHelper.SelectArticleOptionValue(accessoryTypeGraph, baseunitOption, articleOptionValueB1, 1);
        }

        /// <summary>
        /// Unlike SelectBaseUnitWithInfeed, this hides the non-infeed mode, so the user cannot
        /// switch back.
        /// </summary>
        protected void SetOnlyBaseUnitWithInfeed(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var baseUnitGroup = accessoryGroups.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return;

            if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(item => item.Name == BaseUnitMode) is not OptionList baseUnitModeOption) return;

            var baseUnitNonInfeedMode = accessoryTypeGraph.GetOptionListValuesFromOption(baseUnitModeOption).FirstOrDefault(item => item.Name == BaseUnitNonInfeed);
            if (null == baseUnitNonInfeedMode) return;

            var baseUnitInfeedMode = accessoryTypeGraph.GetOptionListValuesFromOption(baseUnitModeOption).FirstOrDefault(item => item.Name == BaseUnitInfeed);
            if (null == baseUnitInfeedMode) return;

            // Set before the visibility change, but only after all lookups have succeeded. An
            // early return leaves the flag untouched.
            DidSpecificallySetBaseUnitToInfeed = true;
            baseUnitNonInfeedMode.DefaultVisible = false;
            baseUnitInfeedMode.DefaultVisible = true;
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, baseUnitModeOption, baseUnitInfeedMode);
        }

        private bool IsMemberOf(string mlfb, string group)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, group);
        }

        /// <summary>
        /// Yields the article options named BaseUnitArticles, BaseUnitInfeedArticles or
        /// BaseUnitNonInfeedArticles from the base-unit group, or nothing when that group is
        /// missing.
        /// </summary>
        protected static IEnumerable<ArticleOption> BaseUnitOptions(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroupsList)
        {
            var baseUnitGroup = accessoryGroupsList.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return Array.Empty<ArticleOption>();

            return accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup)
                .Where(item => item.Name == BaseUnitArticles || item.Name == Et200SpBaseUnitInfeedArticles || item.Name == Et200SpBaseUnitNonInfeedArticles)
                .OfType<ArticleOption>();
        }

        /// <summary>
        /// Returns null when the group is missing or the option is not an ArticleOption.
        /// </summary>
        protected static ArticleOption GetBaseUnitOption(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var baseUnitGroup = accessoryGroups.FirstOrDefault(item => item.Name == BaseUnitAccessoryGroup);
            if (null == baseUnitGroup) return null;

            // SingleOrDefault throws when the group holds more than one option with this name.
            return accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).SingleOrDefault(item => item.Name == Et200SpBaseUnitInfeedArticles) as ArticleOption;
        }
    }
}
