/*
 * Converts a requirements model into the header and footer current rows for a motor module,
 * returning RequirementsModelUI.Empty for a null model or one that is not a
 * ConverterRequirementsModel.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.Models;
using Shared.Converter.DomainModel;

namespace Desktop.Converter.UI.Frontend.MotorModule.Models
{
    public class MotorModuleRequirementFactory : BaseRequirementFactory
    {
        public override RequirementsModelUI GetRequirementsData(BaseRequirementsModel requirementsModel)
        {
            // A null model counts as not pending.
            bool pending = requirementsModel?.Pending == true;
            // Values are shown only when the model exists, has no error and reports available
            // requirements; GetCurrentValue receives this flag for every current.
            bool dataAvailable = requirementsModel != null &&
                                    requirementsModel.ErrorOccurred == false &&
                                    requirementsModel.RequirementsAvailable;

            RequirementsModelUI headerDetailsData = RequirementsModelUI.Empty;

            if (requirementsModel is ConverterRequirementsModel converterRequirementsModel)
            {
                var effectiveCurrent = GetCurrentValue(converterRequirementsModel.ConverterApplicationRequirements.EffectiveCurrent, dataAvailable);
                var maximumCurrent = GetCurrentValue(converterRequirementsModel.ConverterApplicationRequirements.MaxCurrent, dataAvailable);
                var maximumRegenerativeCurrent = GetCurrentValue(converterRequirementsModel.ConverterApplicationRequirements.MaxRegenerativeCurrent, dataAvailable);
                var motorRatedCurrent = GetCurrentValue(converterRequirementsModel.ConverterApplicationRequirements.MotorRatedCurrent, dataAvailable);
                // The stall current is converted to double? before it goes through the same
                // formatting as the other currents.
                var motorStallCurrent = GetCurrentValue((double?) converterRequirementsModel.ConverterApplicationRequirements.MotorStallCurrent, dataAvailable);

                List<DetailModel> headerList = new List<DetailModel>();
                List<DetailModel> footerList = new List<DetailModel>();

                headerList.Add(new DetailModel("ID_EffectiveCurrent",  effectiveCurrent, pending));
                headerList.Add(new DetailModel("ID_MaximumCurrent",  maximumCurrent, pending));
                headerList.Add(new DetailModel("ID_MaximumRegenerativeCurrent",  maximumRegenerativeCurrent, pending));

                footerList.Add(new DetailModel("ID_MotorRatedCurrent",  motorRatedCurrent, pending));
                
                // The stall current row appears in the footer only for servo applications.
                if (converterRequirementsModel.ConverterApplicationRequirements.IsServo)
                {
                    footerList.Add(new DetailModel("ID_MotorStallCurrent",  motorStallCurrent, pending));
                }

                // The third list is always passed empty.
                headerDetailsData = new RequirementsModelUI(headerList, footerList, new List<DetailModel>());
            }

            return headerDetailsData;
        }
    }
}
