/*
 * Exposes the updated base type as a parameterless call. The provider keeps the service and one
 * fixed input from construction. Each call sends that same input through RequestSync and returns
 * only the information from the result. That information can be null when the job could not
 * resolve the motor.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.DomainServices.Interfaces;
using Shared.Motor.DomainModel;

namespace Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType
{
    public class UpdatedMotorBaseTypeProvider : IUpdatedMotorBaseTypeProvider
    {
        private readonly IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> _getUpdatedSelectedMotorBaseType;
        private readonly GetUpdatedSelectedMotorBaseTypeInput _getUpdatedSelectedMotorBaseTypeInput;

        public UpdatedMotorBaseTypeProvider(IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
            GetUpdatedSelectedMotorBaseTypeInput getUpdatedSelectedMotorBaseTypeInput)
        {
            _getUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            _getUpdatedSelectedMotorBaseTypeInput = getUpdatedSelectedMotorBaseTypeInput;
        }

        public MotorBasetypeInformation GetUpdatedSelectedMotorBaseType()
        {
            // Runs synchronously and reuses the input captured at construction, so changing what
            // is resolved needs a new provider.
            return _getUpdatedSelectedMotorBaseType.RequestSync(_getUpdatedSelectedMotorBaseTypeInput).MotorBaseTypeInformation;
        }
    }
}
