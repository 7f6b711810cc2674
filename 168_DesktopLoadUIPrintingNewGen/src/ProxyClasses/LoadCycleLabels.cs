/*
 * Label set for a load cycle printout that adds LoadCycleData to the general labels.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Load.UI.PrintingNewGen.ProxyClasses
{
    public sealed class LoadCycleLabels : GeneralLabelsData
    {
        public LoadCycleLabels()
        {
            
        }

        /// <summary>
        /// Seeds the eight common label values from existing GeneralLabelsData so that only
        /// LoadCycleData remains to be set. A null argument returns early and leaves every property
        /// at its default.
        /// </summary>
        public LoadCycleLabels(GeneralLabelsData generalLabelsData)
        {
            if (generalLabelsData == null)
            {
                return;
            }

            DeviceName = generalLabelsData.DeviceName;
            DeviceNameText = generalLabelsData.DeviceNameText;
            GroupName = generalLabelsData.GroupName;
            SpecialProductPropertiesText = generalLabelsData.SpecialProductPropertiesText;
            DetailedInformationText = generalLabelsData.DetailedInformationText;
            MessagesText = generalLabelsData.MessagesText;
            MechanicalBrakeText = generalLabelsData.MechanicalBrakeText;
            MotorCharacteristicsText = generalLabelsData.MotorCharacteristicsText;
        }

        public string LoadCycleData { get; set; }
    }
}
