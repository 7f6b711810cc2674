/*
 * Rebuilds the IM article-number choices for every unit/IM pair inside the plant when periphery,
 * communication, module or IM settings change. If no inside periphery device type is chosen, each
 * pair's option is emptied and loses its DeviceType entry. Otherwise GetAvailableValues starts
 * from the IMs for the device and network type, then filters per unit by Et200Al connection,
 * failsafe, communication processors and AS-Interface modules. With equal IMs only the first
 * pair's option is set, to the intersection over all units; otherwise each pair gets its own list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class CpuImImMlfbs : TriggeredAction
    {
        public CpuImImMlfbs(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Periphery";
                yield return "Communication";
                yield return "UnitReserve";
                yield return "UnitModules";
                yield return "SignalCount";
                yield return "ModuleMlfb";
                yield return "EqualIms";
                yield return "Ims";
                yield return "PeripheryOutside";
                yield return "UnitToConnectTo";
            }
        }

        /// <summary>
        /// Mirrors the set path for every pair: an empty list, and the DeviceType key removed.
        /// </summary>
        private void ClearAvailableValues(IGraph model, IEnumerable<UnitImPair> unitImPairs)
        {
            var options = unitImPairs.Select(unitImPair => model.GetImMlfbOption(unitImPair.Im));
            foreach (var option in options)
            {
                SetAvailableValuesAndSelectValue(option, ConstantLists.Empty);
                option.TryRemove("DeviceType");
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var unitImPairsInside = model.GetUnitImPairsInside();

            if (model.HasPeripheryInsideDeviceType())
            {
                this.SetAvailableValues(model, unitImPairsInside);
            }
            else
            {
                this.ClearAvailableValues(model, unitImPairsInside);
            }
        }

        /// <summary>
        /// If any of the unit's other module rows holds a nonzero count of AsInterface modules,
        /// Cpu-group articles are excluded.
        /// </summary>
        private IEnumerable<string> FilterByAsInterface(IGraph model, UnitImPair unitImPair, IEnumerable<string> mlfbs)
        {
            var units = ModuleRowDataHelper.GetUnitOtherModuleRowData(this.ServiceWrapper, model, unitImPair.Unit);
            var anyUnitIsAsInterface = units.Any(this.IsAsInterface);

            return anyUnitIsAsInterface
                   ? mlfbs.Where(mlfb => !this.ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Cpu"))
                   : mlfbs;
        }

        /// <summary>
        /// Applies only to ET200_SP. When the unit's rows contain a communication processor, only
        /// Cpu-group articles remain. Other device types pass unchanged.
        /// </summary>
        private IEnumerable<string> FilterByCommunicationProcessor(
            IGraph model,
            UnitImPair unitImPair,
            string deviceType,
            IEnumerable<string> mlfbs)
        {
            if (deviceType != "ET200_SP")
            {
                return mlfbs;
            }

            var connectedToCommunicationProcessor = ModuleRowDataHelper.GetUnitOtherModuleRowData(this.ServiceWrapper, model, unitImPair.Unit)
                .Where(row => row.IsCommunication)
                .Where(row => ServiceWrapper.IsCommunicationProcessor(row.Mlfb))
                .Any();

            return connectedToCommunicationProcessor
                ? mlfbs.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Cpu"))
                : mlfbs;
        }

        /// <summary>
        /// A unit connected to an Et200Al keeps only the articles accepted by SupportsBaSend.
        /// </summary>
        private IEnumerable<string> FilterByConnectionToEt200Al(IGraph model, UnitImPair unitImPair, IEnumerable<string> mlfbs)
        {
            var connectedToEt200Al = UnitConnectionHelper.IsConnectedToEt200Al(model, unitImPair.Unit); 

            return connectedToEt200Al
                       ? mlfbs.Where(this.SupportsBaSend)
                       : mlfbs;
        }
        
        /// <summary>
        /// With failsafe selected, &amp;&amp; binds before ||. An article stays if it is in neither
        /// the Cpu nor the ImBasic group, or if it is failsafe itself. So a non-failsafe Cpu
        /// article is dropped and a failsafe one is kept.
        /// </summary>
        private IEnumerable<string> FilterByFailsafe(IGraph model, IEnumerable<string> mlfbs)
        {
            var failsafeSelected = model.IsFailsafeSelected();

            return failsafeSelected
                       ? mlfbs.Where(mlfb => !this.ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Cpu")
                                             && !this.ServiceWrapper.IsMemberOfArticleGroup(mlfb, "ImBasic")
                                             || this.ServiceWrapper.IsFailsafe(mlfb))
                       : mlfbs;
        }

        /// <summary>
        /// Filter order is device and network type, then Et200Al connection, failsafe,
        /// communication processor and AS-Interface. Each step narrows the previous result for this
        /// one unit.
        /// </summary>
        private IEnumerable<string> GetAvailableValues(IGraph model, UnitImPair unitImPair)
        {
            var deviceType = model.GetSelectedPeripheryInsideDeviceType();
            var networkType = model.GetSelectedNetworkType();

            var mlfbsWithMatchingDeviceType = MlfbHelper.GetAvailableIms(
                model,
                this.ServiceWrapper,
                deviceType,
                networkType);
            var mlfbsWithMatchingFailsafe = this.FilterByConnectionToEt200Al(model, unitImPair, mlfbsWithMatchingDeviceType);
            var mlfbsWithFailsafe = this.FilterByFailsafe(model, mlfbsWithMatchingFailsafe);
            var mlfbsWithCommunicationProcessor = this.FilterByCommunicationProcessor(model, unitImPair, deviceType, mlfbsWithFailsafe);
            return this.FilterByAsInterface(model, unitImPair, mlfbsWithCommunicationProcessor);
        }

        /// <summary>
        /// A row with zero modules does not count, even if its article is in the AsInterface group.
        /// </summary>
        private bool IsAsInterface(ModuleRowData moduleRowData) =>
            moduleRowData.ModuleCount > 0 && this.ServiceWrapper.IsMemberOfArticleGroup(moduleRowData.Mlfb, "AsInterface");

        private void SetAvailableValues(
            IGraph model,
            IEnumerable<UnitImPair> unitImPairs)
        {
            var imsAreEqual = model.AreAllImsEqual();
            if (imsAreEqual)
            {
                // Needs at least one pair, because First throws on an empty sequence.
                var unitImPairList = unitImPairs.ToList();
                // Each unit's list is built separately, then folded from the first list onward, so
                // {A,B,C} and {B,C,D} intersect to {B,C}.
                var allValues =
                    unitImPairList
                        .Select(unitImPair => this.GetAvailableValues(model, unitImPair))
                        .ToList();

                // Only show concrete Ims, which are available inside ALL units, 
                // because we have equal Ims for all units.
                var intersectedAvailableValues = allValues
                    .Skip(1)
                    .Aggregate(allValues.First(), (aggregator, next) => aggregator.Intersect(next));

                // Only the first pair's IM option receives the shared list.
                SetAvailableValues(model, unitImPairList.First(), intersectedAvailableValues);
            }
            else
            {
                // Every Unit has a different Im attached. This means we have to update the available value list of
                // all Units individually, because each Unit can have different Ims attached.
                foreach (var unitImPair in unitImPairs)
                {
                    var availableValues = this.GetAvailableValues(model, unitImPair);
                    this.SetAvailableValues(model, unitImPair, availableValues);
                }
            }
        }

        /// <summary>
        /// Writes one pair's list and stamps the option with the current inside device type under
        /// DeviceType.
        /// </summary>
        private void SetAvailableValues(
            IGraph model,
            UnitImPair unitImPair,
            IEnumerable<string> availableValues)
        {
            var deviceType = model.GetSelectedPeripheryInsideDeviceType();
            var mlfbOption = model.GetImMlfbOption(unitImPair.Im);

            SetAvailableValuesAndSelectValue(mlfbOption, availableValues);
            mlfbOption["DeviceType"] = deviceType;
        }

        /// <summary>
        /// True only for articles outside both the ImBasic and Cpu groups.
        /// </summary>
        private bool SupportsBaSend(string mlfb)
        {
            return !this.ServiceWrapper.IsMemberOfArticleGroup(mlfb, "ImBasic")
                   && !this.ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Cpu");
        }
    }
}
