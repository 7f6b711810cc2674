/*
 * Three triggered actions keep the device section of the IWLAN configurator consistent. Each one
 * reads the device page, its device composition and the device option through
 * IwlanStructureHelper, then rewrites other options on that composition. The first fills the value
 * lists of the SFP port count and of both SFP port options, picking the new or old port list by
 * whether the selected device is in ScalancesWithNewSfpPorts. The second hides the montage kit
 * option, zeroes counts of montage-set accessories that do not fit the device's product line, and
 * then offers the fitting sets. The third shows the SFP count only for devices with a matching
 * optical port type, and shows the second port only when the count is not "1".
 */
namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.DeviceSelector
{
    using Cyravex.Graph;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
    using System.Collections.Generic;
    using System.Linq;

    internal sealed class InitializeDeviceSelectorValues : IwlanTriggeredActionBase
    {
        public InitializeDeviceSelectorValues(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer) { }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "IwlanConfigurator";
                yield return "Device";
            }
        }

        /// <summary>
        /// The changed options are ignored, so the lists are rebuilt from the model whichever
        /// trigger fired.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            SetAccessoryLists(model);
        }
        
        private void SetAccessoryLists(IGraph model)
        {
            UserSelectionConfiguratorComposition devicePage = IwlanStructureHelper.GetDevicePage(model);
            UserSelectionConfiguratorComposition selectionComposition = IwlanStructureHelper.GetDeviceComposition(model, devicePage);

            UserSelectionConfiguratorOptionalString sfpPortsCountOption = IwlanStructureHelper.GetSfpPortsCountOption(model, selectionComposition);
            
            // The count choices are fixed at "1" and "2" for every device; whether the count is
            // shown at all is decided in SfpDeviceOptionsChanged.
            SetAvailableValuesAndTrySelectValue(sfpPortsCountOption, new List<string>() { "1", "2" });
            
            UserSelectionConfiguratorOptionalString deviceOption = IwlanStructureHelper.GetDeviceOption(model, selectionComposition);

            // When no device is selected, HasValue is false and short-circuits before Value is
            // read, so the old port list is used. A device listed in ScalancesWithNewSfpPorts gets
            // NewSfpPortsList instead.
            IEnumerable<string> availableSfpPortValues = deviceOption.HasValue && IwlanConstantLists.ScalancesWithNewSfpPorts.Contains(deviceOption.Value) ? IwlanConstantLists.AccessPoint.NewSfpPortsList : IwlanConstantLists.AccessPoint.OldSfpPortsList;

            UserSelectionConfiguratorOptionalString sfpPortFirstOption = IwlanStructureHelper.GetSfpPortFirstOption(model, selectionComposition);
            // Both port options receive the same list, so the first and second port always offer
            // identical choices.
            SetAvailableValuesAndTrySelectValue(sfpPortFirstOption, availableSfpPortValues);

            UserSelectionConfiguratorOptionalString sfpPortSecondOption = IwlanStructureHelper.GetSfpPortSecondOption(model, selectionComposition);
            SetAvailableValuesAndTrySelectValue(sfpPortSecondOption, availableSfpPortValues);
        }
    }

    internal sealed class MontageKitOptionChanged : IwlanTriggeredActionBase
    {
        public MontageKitOptionChanged(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer) { }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Device";
                yield return "MontageKit";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The value from GetDevicePage is passed on as the parent for GetDeviceComposition, as
            // in the other actions.
            UserSelectionConfiguratorComposition classComposition = IwlanStructureHelper.GetDevicePage(model);
            UserSelectionConfiguratorComposition deviceDeviceComposition = IwlanStructureHelper.GetDeviceComposition(model, classComposition);

            UserSelectionConfiguratorOptionalString deviceOption = IwlanStructureHelper.GetDeviceOption(model, deviceDeviceComposition);

            SetMontageKitOption(model, deviceOption, deviceDeviceComposition);
        }

        private void SetMontageKitOption(IGraph model, UserSelectionConfiguratorOptionalString deviceOption, UserSelectionConfiguratorComposition selectionComposition)
        {
            UserSelectionConfiguratorOptionalString montageKitOption = IwlanStructureHelper.GetMontageKitOption(model, selectionComposition);
            // Hiding first means every early return (no device, cabinet product line) leaves the
            // option hidden; it becomes visible again only when suitable sets exist.
            montageKitOption.Visible = false;
            
            if (!deviceOption.HasValue)
            {
                return;
            }
            
            string scalanceProductLine = IwlanFilterHelper.GetDeviceProductLine(deviceOption.Value, this.ServiceWrapper.ProductService);

            // Cabinet product lines leave accessory counts and the option's available values
            // untouched, with the option hidden.
            if (scalanceProductLine == "W760_Cabinet" || 
                scalanceProductLine == "W720_Cabinet")
            {
                return;
            }

            UserSelectionConfiguratorList accessoryList = IwlanStructureHelper.GetSmallPartAccessoryListFromPage(model);
            IEnumerable<UserSelectionConfiguratorListElement> smallPartAccessories = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, accessoryList);

            // The full catalogue of montage sets, used to tell montage-set accessories apart from
            // other small parts.
            List<string> montageSets = IwlanConstants.MontageSets.GetMontageSets().ToList();

            foreach (UserSelectionConfiguratorListElement element in smallPartAccessories)
            {
                UserSelectionConfiguratorOptionalString optionMlfb = IwlanStructureHelper.GetArticleMlfbOption(model, element);

                // A small-part accessory is zeroed only if its article number is a montage set and
                // not one of the sets for this product line. Other accessories and fitting sets
                // keep their counts.
                if (montageSets.Contains(optionMlfb.Value) && !IwlanFilterHelper.GetMontageSetByProductLine(scalanceProductLine).Contains(optionMlfb.Value))
                {
                    UserSelectionConfiguratorOptionalInt optionCount = IwlanStructureHelper.GetArticleCountOption(model, element);
                    optionCount.Value = 0;
                }
            }

            // The same per-line list decides visibility and supplies the values; when it is empty
            // the option stays hidden but still receives the empty list.
            List<string> availableValues = IwlanFilterHelper.GetMontageSetByProductLine(scalanceProductLine).ToList();

            if (availableValues.Any())
            {
                montageKitOption.Visible = true;
            }

            SetAvailableValuesAndTrySelectValue(montageKitOption, availableValues);
        }
    }

    internal sealed class SfpDeviceOptionsChanged : IwlanTriggeredActionBase
    {
        public SfpDeviceOptionsChanged(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer) { }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Device";
                yield return "SfpPortsCount";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorComposition classComposition = IwlanStructureHelper.GetDevicePage(model);
            UserSelectionConfiguratorComposition deviceComposition = IwlanStructureHelper.GetDeviceComposition(model, classComposition);
            UserSelectionConfiguratorOptionalString deviceOption = IwlanStructureHelper.GetDeviceOption(model, deviceComposition);

            SetSfpPortOptions(model, deviceOption, deviceComposition);
        }

        private void SetSfpPortOptions(IGraph model, UserSelectionConfiguratorOptionalString accessPointOption, UserSelectionConfiguratorComposition accessPointSelectionComposition)
        {
            UserSelectionConfiguratorOptionalString sfpCountOption = IwlanStructureHelper.GetSfpPortsCountOption(model, accessPointSelectionComposition);
            UserSelectionConfiguratorOptionalString firstSfpOption = IwlanStructureHelper.GetSfpPortFirstOption(model, accessPointSelectionComposition);
            UserSelectionConfiguratorOptionalString secondSfpOption = IwlanStructureHelper.GetSfpPortSecondOption(model, accessPointSelectionComposition);

            // All three are hidden up front, so with no device every SFP option stays hidden;
            // their values are not cleared here.
            firstSfpOption.Visible = false;
            secondSfpOption.Visible = false;
            sfpCountOption.Visible = false;

            if (!accessPointOption.HasValue)
            {
                return;
            }
            
            var portType = this.ServiceWrapper.ProductService.GetArticlePropertyValue(accessPointOption.Value, "PortTypeOptical");

            // The count becomes visible only when the device's optical port type reads exactly
            // "SFP-Steckplatz"; any other or missing value hides it.
            sfpCountOption.Visible = portType.AsString(null, false) == "SFP-Steckplatz";

            if (!sfpCountOption.Visible)
            {
                // A hidden count loses its value, so the check below returns and both port options
                // stay hidden.
                sfpCountOption.ClearValue();
            }

            if (!sfpCountOption.HasValue)
            {
                return;
            }

            // A count of "1" shows only the first port. Any other value, such as "2", shows both
            // ports.
            if (sfpCountOption.Value == "1")
            {
                firstSfpOption.Visible = true;
                secondSfpOption.Visible = false;
            }
            else
            {
                firstSfpOption.Visible = true;
                secondSfpOption.Visible = true;
            }
        }
    }
}
