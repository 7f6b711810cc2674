/*
 * Label set for a constant load printout that adds three texts to the general labels.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Load.UI.PrintingNewGen.ProxyClasses
{
    public sealed class ConstantLoadLabels : GeneralLabelsData
    {
        public ConstantLoadLabels()
        {

        }

        /// <summary>
        /// Copies the eight common label values from an existing label set so that only the three
        /// extra texts remain to be filled. A null argument returns early and leaves every property
        /// at its default, the same as the parameterless constructor.
        /// </summary>
        public ConstantLoadLabels(GeneralLabelsData baseGeneralLabelsData)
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

        public string ConstantLoad { get; set; }

        public string ConstantLoadDataHeader { get; set; }

        public string InputParameters { get; set; }
    }
}
