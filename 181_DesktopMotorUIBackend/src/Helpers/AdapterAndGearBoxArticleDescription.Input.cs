// The service input of the adapter-gearbox article description (the member missing from the first commit), built like the geared and linear ones beside it.
using System;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList;

namespace Desktop.Motor.UI.Backend.Helpers
{
    public partial class AdapterAndGearBoxArticleDescription
    {
        /// <summary>
        /// The selected base type and gear lubricant of the axis motor, with the adapter-gearbox
        /// configuration of the axis in the current culture.
        /// </summary>
        private GetAdapterGearedMotorDataForOrderListInput BuildServiceInput(IReadOnlyAxis axis)
        {
            var motor = axis.GetMotor() ?? throw new ArgumentNullException(nameof(axis), "The axis has no motor.");
            var configInputBuilder = _configInputBuilderFactory.CreateForAdapterGearbox(axis.Id, null, _sizerGlobalization.GetCurrentCulture());
            return new GetAdapterGearedMotorDataForOrderListInput(motor.GetSelectedBaseTypeDataId(), motor.GetRequiredGearLubricant(),
                configInputBuilder);
        }
    }
}
