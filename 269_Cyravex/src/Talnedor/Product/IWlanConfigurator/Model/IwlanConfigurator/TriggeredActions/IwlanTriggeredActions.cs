/*
 * Two triggered actions on the IWLAN device model. The first raises the key plug warning when some
 * interface has selected antennas with two or more different values and no accessory with that
 * article number is present. The second, for each changed device option, resizes the device's
 * interface list and each interface's antenna list to computed counts, then clears antenna
 * selections that IsAntennaEnabled rejects.
 */
namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions
{
    using Cyravex.Graph;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
    using System.Collections.Generic;
    using System.Linq;
    
    internal sealed class KeyPlugWarning : IwlanTriggeredActionBase
    {
        public KeyPlugWarning(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer) { }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Mlfb";
                yield return "Count";
                yield return "Antenna";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorComposition classComposition = IwlanStructureHelper.GetDevicePage(model);
            UserSelectionConfiguratorComposition deviceComposition = IwlanStructureHelper.GetDeviceComposition(model, classComposition);
           
            // The query scans every node named "Antenna" in the whole graph and skips unset ones.
            // It pairs each value with its interface element, groups the pairs by interface, and
            // flags any interface with more than one distinct value. For example, an interface
            // holding "X","X" counts as one distinct value and is not flagged, while "X","Y"
            // counts as two and is.
            bool hasMultipleDifferentAntennasForOneInterface = (from antennaOption in model.Nodes.Where(node => node.Name == "Antenna").Cast<UserSelectionConfiguratorOptionalString>().ToList().Where(antennaOption => antennaOption.HasValue).ToList()
                                                                let antennaStruct = new KeyValuePair<string, UserSelectionConfiguratorListElement>(antennaOption.Value, IwlanStructureHelper.GetInterfaceElementForAntennaOption(model, antennaOption))
                                                                group antennaStruct by antennaStruct.Value into interfaceElementGroup
                                                                where interfaceElementGroup.GroupBy(antenna => antenna.Key).Count() > 1
                                                                select interfaceElementGroup).Any();

            // Checks whether any accessory's first tuple item equals this article number.
            bool hasKeyPlug = IwlanStructureHelper.GetAccessories(model, deviceComposition).Any(accessory => accessory.Item1 == "6GK5907-8PA00"); 

            bool showWarning = hasMultipleDifferentAntennasForOneInterface && !hasKeyPlug;

            UserSelectionConfiguratorOptionalBool keyPlugWarningOption = IwlanStructureHelper.GetKeyPlugWarningOption(model);
            // Value and visibility are set together, so the warning is shown exactly when it is
            // true and hidden otherwise.
            keyPlugWarningOption.Value = showWarning;
            keyPlugWarningOption.Visible = showWarning;
        }
    }

    internal sealed class SetInterfaceAndAntennaCount : IwlanTriggeredActionBase
    {
        public SetInterfaceAndAntennaCount(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer) { }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Device";
            }
        }
        
        private void CheckDevice(IGraph model, UserSelectionConfiguratorOptionalString deviceOption)
        {
            UserSelectionConfiguratorList interfaceList = IwlanStructureHelper.GetInterfaceList(model, deviceOption);

            // The interface count derived from the device sets the interface list size through
            // UpdateCount before its elements are read.
            int interfaceCount = IwlanCalculationHelper.GetInterfaceCount(deviceOption);

            UserSelectionConfiguratorListHelper.UpdateCount(model, interfaceList, interfaceCount, ModelInitializer);

            List<UserSelectionConfiguratorListElement> interfaceElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, interfaceList).ToList();
            
            // The antenna count is computed once per device from the device and the interface
            // count, and every interface gets the same count.
            int maxAntennaCountPerInterface = IwlanCalculationHelper.GetAntennaCount(this.ServiceWrapper.ProductService, deviceOption, interfaceCount);

            foreach (UserSelectionConfiguratorListElement interfaceElement in interfaceElements)
            {
                UserSelectionConfiguratorList currentAntennaList = IwlanStructureHelper.GetAntennaListOption(model, interfaceElement);

                UserSelectionConfiguratorListHelper.UpdateCount(model, currentAntennaList, maxAntennaCountPerInterface, ModelInitializer);
                
                foreach (UserSelectionConfiguratorListElement antennaElement in UserSelectionConfiguratorListHelper.GetOrderedChildren(model, currentAntennaList))
                {
                    UserSelectionConfiguratorOptionalString antennaOption = IwlanStructureHelper.GetAntennaOption(model, antennaElement);

                    // Only antennas that already have a value are checked; those the enabled check
                    // rejects are cleared, and empty ones are left alone.
                    if (antennaOption.HasValue && !IwlanCalculationHelper.IsAntennaEnabled(model, this.ServiceWrapper.ProductService, this.ServiceWrapper.RadioLicences, deviceOption, antennaElement, antennaOption.Value))
                    {
                        antennaOption.ClearValue();
                    }
                }
            }
        }
        
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Every changed option is handled as a device option, and the list is built before the
            // loop so that CheckDevice's model edits run over a fixed set.
            foreach (UserSelectionConfiguratorOptionalString deviceOption in GetDevicesForCheck(changedOptions.ToList()).ToList())
            {
                CheckDevice(model,  deviceOption);
            }
        }

        private static IEnumerable<UserSelectionConfiguratorOptionalString> GetDevicesForCheck(List<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Cast is lazy, so each option is converted only as the caller enumerates the result.
            return changedOptions.Cast<UserSelectionConfiguratorOptionalString>();
        }
    }
}
