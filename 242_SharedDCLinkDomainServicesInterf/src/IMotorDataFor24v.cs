/*
 * Declares a cloneable source of per-motor 24 V current results, selected by auxiliary current
 * type.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IMotorDataFor24v : ICloneable<IMotorDataFor24v>
{
    public IReadOnlyList<MotorDataFor24vResult> GetCurrentDataFromMotors(AuxCurrentType auxCurrentType);
}
