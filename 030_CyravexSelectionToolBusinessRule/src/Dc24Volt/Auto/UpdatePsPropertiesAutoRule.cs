/*
 * Revalidates the selections made on power supply devices created by the DC 24 V configurator. For
 * each such device it computes the required load current from its connected Dc24Volt networks. It
 * then clears the stored "InputVoltageType" or "DeviceType" when that value no longer appears
 * among the options derived from the power supply catalogue for that current. When waits for
 * SetDefaultValuesAutoRule to have passed, then records network facts and device graphs as when
 * results. Then walks selected device graphs and recorded networks to reach power supplies,
 * updating each at most once per run. The three instance fields are scratch state written by
 * UpdatePowerSupply and read by the two Update methods it calls, so those calls depend on that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using InputVoltageType = Cyravex.Business.SelectionTool.Specific.Dc24Volt.InputVoltageType;

namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto
{
    public class UpdatePsPropertiesAutoRule : BaseDeviceAutoRule
    {
        #region Fields

        /// <summary>
        /// Lazily filled catalogue cache kept for the lifetime of the rule instance; see
        /// AllConcretePowerSupplyDatas.
        /// </summary>
        private List<PowerSupplyData> _allPowerSupplyDatas;
        /// <summary>
        /// Load current of the power supply currently being updated, written by UpdatePowerSupply
        /// before the voltage and device type checks read it.
        /// </summary>
        private double _requiredLoadCurrent;
        /// <summary>
        /// Device type and input voltage type read from the current power supply. They are set to
        /// null when the matching device property is cleared.
        /// </summary>
        private string _selectedDeviceType;
        private string _selectedInputVoltageType;

        #endregion

        #region Properties

        /// <summary>
        /// Loaded on first access only. An empty PowerSupplyData is inserted at index 0, so every
        /// helper filter over this list also sees that default entry.
        /// </summary>
        private List<PowerSupplyData> AllConcretePowerSupplyDatas
        {
            get
            {
                if (_allPowerSupplyDatas == null)
                {
                    _allPowerSupplyDatas = Dc24VoltUpdatePsPropertiesHelper.GetAllConcretePowerSupplyData(ProductService).ToList();
                    _allPowerSupplyDatas.Insert(0, new PowerSupplyData());
                }

                return _allPowerSupplyDatas;
            }
        }

        private IDc24VoltCalculationService CalculationService
        {
            // Resolved from the locator on every access rather than cached.
            get { return CalculationServiceLocator.GetDc24VoltCalculationService(ProductService); }
        }

        #endregion

        #region Methods

        #region Private

        /// <summary>
        /// Returns 0 when the device has no connected network or the adjusted consumption is
        /// flagged invalid, so such a supply is checked as if it needed no load current.
        /// </summary>
        private double GetRequiredLoadCurrent(Device powerSupplyDevice, ISolutionGraph solutionGraph)
        {
            Network[] networks = Dc24VoltNetworkHelper.GetNetworkConnectedToDevice(powerSupplyDevice, solutionGraph).ToArray();
            if (!networks.Any())
            {
                return 0;
            }

            CurrentConsumptionInfo currentConsumptionInfo = Dc24VoltNetworkHelper.GetAdjustedCurrentConsumption(CalculationService, solutionGraph, powerSupplyDevice, networks);
            if (!currentConsumptionInfo.CurrentConsumptionValid)
            {
                return 0;
            }

            return currentConsumptionInfo.CurrentConsumption;
        }

        #endregion

        #region Protected

        /// <summary>
        /// Only records the device graph as a when result; all updating is deferred to Then.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));        
        }

        #endregion

        #region Public

        public override void Then()
        {
            base.Then();

            // Requires a global solution graph and throws a NullReferenceException naming
            // "solutionGraph" when none is registered.
            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
            {
                throw new NullReferenceException("solutionGraph");
            }

            // Tracks supplies already handled, so a supply reached through several graphs or
            // networks is updated once per Then.
            List<Device> checkedDevices = new List<Device>();
            foreach (ISolutionGraph whenResultSolutionGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                Device device = GetDevice(whenResultSolutionGraph);
                if (device == null)
                {
                    continue;
                }

                if (device.IsPowerSupply())
                {
                    if (!checkedDevices.Contains(device))
                    {
                        checkedDevices.Add(device);
                        // Only a power supply that was itself the selected device, and had a
                        // property cleared, gets its subgraph replaced. Supplies reached through
                        // networks are changed in place without replacement.
                        if (UpdatePowerSupply(device, solutionGraph))
                        {
                            RuleHelper.ReplaceDeviceSubGraph(whenResultSolutionGraph, device, this, solutionGraph, FactLocator);
                        }
                    }
                }
                else
                {
                    // For a non-power-supply device, the supplies to update are found through the
                    // device's Dc24Volt networks.
                    foreach (Network network in device.GetNetworks(solutionGraph, new[] { "Dc24Volt" }))
                    {
                        foreach (Device networkDevice in NetworkHelper.GetConnectedDevices(solutionGraph, network))
                        {
                            if (networkDevice == null)
                            {
                                continue;
                            }

                            if (networkDevice.IsPowerSupply())
                            {
                                if (!checkedDevices.Contains(networkDevice))
                                {
                                    checkedDevices.Add(networkDevice);
                                    UpdatePowerSupply(networkDevice, solutionGraph);
                                }
                            }
                        }
                    }
                }
            }

            // Covers networks that When registered as facts, including networks with no selected
            // device.
            foreach (Network network in GetWhenResultObjects<Network>())
            {
                foreach (Device networkDevice in NetworkHelper.GetConnectedDevices(solutionGraph, network))
                {
                    if (networkDevice == null)
                    {
                        continue;
                    }

                    if (networkDevice.IsPowerSupply())
                    {
                        if (!checkedDevices.Contains(networkDevice))
                        {
                            checkedDevices.Add(networkDevice);
                            UpdatePowerSupply(networkDevice, solutionGraph);
                        }
                    }
                }
            }

            // Marks the rule done once all when results have been processed.
            MarkAsDone<UpdatePsPropertiesAutoRule>();
        }

        /// <summary>
        /// `update` is true when the selected device type is still among the device types of
        /// sufficient supplies for the current load and input voltage type, and nothing is then
        /// changed. An empty selection is also left alone. Otherwise the field and the device's
        /// "DeviceType" are set to null and true is returned.
        /// </summary>
        private bool UpdateDeviceTypes(Device powerSupplyDevice)
        {
            bool update = Dc24VoltUpdatePsPropertiesHelper
                .GetSufficientPowerSuppliesWithInputVoltageType(AllConcretePowerSupplyDatas, _requiredLoadCurrent, _selectedInputVoltageType)
                .Select(powerSupplyData => powerSupplyData.DeviceType)
                .Distinct()
                .Contains(_selectedDeviceType);

            if (update)
            {
                return false;
            }

            if (string.IsNullOrEmpty(_selectedDeviceType))
            {
                return false;
            }

            _selectedDeviceType = null;
            powerSupplyDevice["DeviceType"] = null;

            return true;
        }

        private bool UpdatePowerSupply(Device powerSupplyDevice, ISolutionGraph solutionGraph)
        {
            // Only devices whose "CreatedByDc24VoltConfigurator" key is true are updated. A
            // missing or false key returns false.
            bool? createdByDc24VoltConfigurator = powerSupplyDevice.GetKeyValueAsBoolean("CreatedByDc24VoltConfigurator");
            if (!createdByDc24VoltConfigurator.HasValue || !createdByDc24VoltConfigurator.Value)
            {
                return false;
            }

            Article powerSupplyArticle = powerSupplyDevice
                .GetArticlesAllWithOrderOnly<Article>(solutionGraph, false)
                .FirstOrDefault(article => article.IsPowerSupply());

            _requiredLoadCurrent = GetRequiredLoadCurrent(powerSupplyDevice, solutionGraph);

            if (null == powerSupplyArticle)
            {
                //this power supply's article was removed => no need to update
                return false;
            }

            // Snapshots the device's current selections into the shared fields that both Update
            // methods read.
            _selectedDeviceType = powerSupplyDevice["DeviceType"] as string;
            _selectedInputVoltageType = powerSupplyDevice["InputVoltageType"] as string;

            // Both checks run because each result is stored before they are combined. The voltage
            // check runs first, so when it clears the selection, UpdateDeviceTypes filters with a
            // null input voltage type.
            bool inputVoltageTypeUpdated = UpdateVoltageTypes(powerSupplyDevice);
            bool deviceTypeUpdated = UpdateDeviceTypes(powerSupplyDevice);

            return inputVoltageTypeUpdated || deviceTypeUpdated;
        }

        private bool UpdateVoltageTypes(Device powerSupplyDevice)
        {
            // The list starts with the empty string, so an empty selected voltage type always
            // matches. Each call gives the helper one voltage type key and a predicate on
            // InputVoltageType, and the helper decides whether that key joins the list.
            List<string> inputVoltageTypeList = new List<string> { string.Empty };

            Dc24VoltUpdatePsPropertiesHelper.AddVoltageType(inputVoltageTypeList,
                                                            AllConcretePowerSupplyDatas,
                                                            _requiredLoadCurrent,
                                                            "InputTension.OnePhaseAC",
                                                            powerSupplyData => powerSupplyData.InputVoltageType == InputVoltageType.OnePhaseAc);

            Dc24VoltUpdatePsPropertiesHelper.AddVoltageType(inputVoltageTypeList,
                                                            AllConcretePowerSupplyDatas,
                                                            _requiredLoadCurrent,
                                                            "InputTension.ThreePhaseAC",
                                                            powerSupplyData => powerSupplyData.InputVoltageType == InputVoltageType.ThreePhaseAc);

            Dc24VoltUpdatePsPropertiesHelper.AddVoltageType(inputVoltageTypeList,
                                                            AllConcretePowerSupplyDatas,
                                                            _requiredLoadCurrent,
                                                            "InputTension.OneAndTwoPhaseAC",
                                                            powerSupplyData => powerSupplyData.InputVoltageType == InputVoltageType.OneTwoPhaseAc);
        
            Dc24VoltUpdatePsPropertiesHelper.AddVoltageType(inputVoltageTypeList,
                                                            AllConcretePowerSupplyDatas,
                                                            _requiredLoadCurrent,
                                                            "InputTension.OnePhaseACOrDC",
                                                            powerSupplyData => powerSupplyData.InputVoltageType == InputVoltageType.OnePhaseAcDc);

            Dc24VoltUpdatePsPropertiesHelper.AddVoltageType(inputVoltageTypeList,
                                                            AllConcretePowerSupplyDatas,
                                                            _requiredLoadCurrent,
                                                            "InputTension.DC",
                                                            powerSupplyData => powerSupplyData.InputVoltageType == InputVoltageType.Dc);

            // Example: if only "InputTension.OnePhaseAC" joins the list and the device holds
            // "InputTension.DC", the selection is cleared and true is returned. A null selection
            // is not in the list but hits the IsNullOrEmpty check and returns false.
            if (inputVoltageTypeList.Contains(_selectedInputVoltageType))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_selectedInputVoltageType))
            {
                _selectedInputVoltageType = null;
                powerSupplyDevice["InputVoltageType"] = null;

                return true;
            }

            return false;
        }

        public override bool When()
        {
            // Returns false until an IRulePassedFact for SetDefaultValuesAutoRule can be resolved.
            if (FactLocator.Resolve<IRulePassedFact<SetDefaultValuesAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            // The result of base.When is ignored, so after the gate above this method always
            // returns true.
            base.When();

            var networks = FactLocator.Resolve<Network>(this).ToList();
            foreach (Network network in networks)
            {
                WhenResults.Add(new RuleConstraint(network, this));
            }

            // Devices are iterated only when there is at least one network fact or a non-empty
            // sequence of solution graphs among the when results.
            var solutionGraphs = GetWhenResultObjects<IEnumerable<ISolutionGraph>>().FirstOrDefault();

            if (networks.Any() || solutionGraphs != null && solutionGraphs.Any())
            {
                IterateDevices(d => true);
            }

            return true;
        }

        #endregion

        #endregion
    }
}
