/*
 * Label set for a load cycle import printout that adds one text to the general labels.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Load.UI.PrintingNewGen.ProxyClasses
{
    public sealed class LoadCycleImportLabels : GeneralLabelsData
    {
        public LoadCycleImportLabels()
        {

        }

        /// <summary>
        /// Copies the eight shared label values from the given general labels. With null it returns
        /// at once and leaves all properties at their defaults, just as the empty constructor does.
        /// </summary>
        public LoadCycleImportLabels(GeneralLabelsData baseGeneralLabelsData)
        {
            if (baseGeneralLabelsData == null)
            {
                return;
            }

            DeviceName = baseGeneralLabelsData.DeviceName;
            DeviceNameText = baseGeneralLabelsData.DeviceNameText;
            GroupName = baseGeneralLabelsData.GroupName;
            SpecialProductPropertiesText = baseGeneralLabelsData.SpecialProductPropertiesText;
            DetailedInformationText = baseGeneralLabelsData.DetailedInformationText;
            MessagesText = baseGeneralLabelsData.MessagesText;
            MechanicalBrakeText = baseGeneralLabelsData.MechanicalBrakeText;
            MotorCharacteristicsText = baseGeneralLabelsData.MotorCharacteristicsText;
        }

        public string LoadCylceImportData { get; set; }
    }
}
