/*
 * Builds the label and value strings for the load-group protector section of a report from one
 * load-group model. The constructor keeps the model and its LoadGroupProtector. Each Text_
 * property returns a translated label, and its Value_ partner reads one protector setting, turns
 * enum values into resource keys and formats numbers with the current culture. The sum current is
 * the only value computed from the whole model, through LoadGroupHelper. Only the
 * type-of-protection and selected-device values fall back to "-" when empty.
 */
namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper
{
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Models;
    using Siemens.Dalrilin.CPD.DeviceSelection;

    internal class LoadgroupProtectorReportResources : ReportResourceHelper
    {
        private readonly LoadGroupIecModel m_LoadGroupModel;
        /// <summary>
        /// Captured once in the constructor, so if the model later gets a different protector,
        /// these getters still read the old one. The getters dereference it without null checks.
        /// </summary>
        private readonly ILoadGroupCb m_LoadgroupProtector; 

        public string Text_LoadgroupProtectorHeadline => TextProvider.GetText("LoadGroupCb");
        public string Text_InfeedSettingsTable => TextProvider.GetText("InfeedSettings");
        public string Text_LoadgroupSettingsTableName => TextProvider.GetText("LoadGroupSettings");
        public string Text_IsLoadGroupPartOfSumCurrent => TextProvider.GetText("LoadGroupInInfeedSumCurrent");
        /// <summary>
        /// Only the Yes value shows "Cpd_Yes"; every other enum value reads as "Cpd_No".
        /// </summary>
        public string Value_IsLoadGroupPartOfSumCurrent => m_LoadgroupProtector.IsInInfeedSumCurrent != LoadGroupInInfeedSumCurrent.Yes ?
            TextProvider.GetText("Cpd_No") : TextProvider.GetText("Cpd_Yes");

        public string Text_ProtectorConfigurationTableName =>
            TextProvider.GetText("LoadGroupProtectionDeviceConfig");
        public string Text_TypeOfProtection => TextProvider.GetText("LoadGroupCbTypeOfProtection");

        public string Value_TypeOfProtection => PlaceholderIfNullOrEmpty(TextProvider.GetText(
            m_LoadgroupProtector.SwitchTypeLoadGroup.ToString()));

        public string Text_SumCurrent => TextProvider.GetText("LoadGroupCbSumCurrent");

        /// <summary>
        /// Computed from the whole model rather than read from the protector, and printed as a
        /// culture-formatted number with no "-" fallback.
        /// </summary>
        public string Value_SumCurrent =>
            LoadGroupHelper.GetLoadGroupSumCurrent(m_LoadGroupModel, false).ToString(CurrentCulture);

        public string Text_MethodToDetermineRatedCurrent => TextProvider.GetText("LoadGroupCbRatedCurrentMethod");

        /// <summary>
        /// The flag selects the calculated or manual caption; the current itself is printed by
        /// Value_ResultCurrentIres.
        /// </summary>
        public string Value_MethodToDetermineRatedCurrent =>
            m_LoadgroupProtector.CalculateLoadGroupCbRatedCurrentAutomatically ?
                TextProvider.GetText("CalculatedByCpdRadioButton") :
                TextProvider.GetText("SetManuallyRadioButtonText");

        public string Text_ResultCurrentIres => TextProvider.GetText("LoadGroupCbRatedCurrent");
        public string Value_ResultCurrentIres => m_LoadgroupProtector.LoadGroupCbRatedCurrent.ToString(CurrentCulture);

        public string Text_ControlDeviceOptionsTableName =>
            TextProvider.GetText("LoadGroupCbControlDeviceOptions");
        public string Text_ConnectionType => TextProvider.GetText("ConnectionType");

        public string Value_ConnectionType => TextProvider.GetText(
            m_LoadgroupProtector.ConnectionType.ToString());

        public string Text_TemperatureInCabinet => TextProvider.GetText("TemperatureInCabinet");
        public string Value_TemperatureInCabinet => m_LoadgroupProtector.TemperatureInsideCabinet.ToString(CurrentCulture);

        public string Text_CableCharacteristicsTableName => TextProvider.GetText("CableCharacteristicsInside");
        public string Text_NumOfCableInDuct => TextProvider.GetText("NumOfCableInDuct");
        public string Value_NumOfCableInDuct => m_LoadgroupProtector.CableCharactersticsInsideCabinet.NoOfLoadsInDuct.ToString(CurrentCulture);
        public string Text_CableInstallationMethod => TextProvider.GetText("CableInstallationMethod");
        /// <summary>
        /// The resource key is the prefix plus the enum name: for a method named M the key is
        /// "InstallationMethod_M". Each enum member therefore needs a matching resource key.
        /// </summary>
        public string Value_CableInstallationMethod => TextProvider.GetText(
            $"InstallationMethod_{m_LoadgroupProtector.CableCharactersticsInsideCabinet.IecInstallationMethod}");

        public string Text_CableType => TextProvider.GetText("CableType");

        public string Value_CableType
        {
            get
            {
                // Combines conductor material and isolation into a CableTypeSelectionIec and uses
                // its ToString result as the resource key, so the label depends on that type's
                // string form.
                var cableTypeSelection = new Siemens.Dalrilin.CPD.Common.LoadFeederConfig.CableTypeSelectionIec
                              (m_LoadgroupProtector.CableCharactersticsInsideCabinet.ConductorMaterial,
                              m_LoadgroupProtector.CableCharactersticsInsideCabinet.Isolation);
                return TextProvider.GetText(cableTypeSelection.ToString());
            }
        }

        public string Text_SelectedProtectorDeviceTableName =>
            TextProvider.GetText("ReportLoadgroupProtectorSelectedDeviceString");
        /// <summary>
        /// A protector with no selected device, or one whose order number is empty, prints "-".
        /// </summary>
        public string Value_SelectedProtectorDevice =>
            PlaceholderIfNullOrEmpty(m_LoadgroupProtector.SelectedLoadGroupCbDeviceProperties?.OrderNumber);



        public LoadgroupProtectorReportResources(ICpdServiceContainer service, LoadGroupIecModel loadGroupModel)
            : base(service)
        {
            // loadGroupModel must not be null, because it is dereferenced here.
            m_LoadGroupModel = loadGroupModel;
            m_LoadgroupProtector = loadGroupModel.LoadGroupProtector;
        }
    }
}
