using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.LineModule;

namespace Shared.Converter.DomainServices.Interfaces.Internal
{
    /// <summary>
    /// Motor module data access for line module combi dimensioning
    /// </summary>
    public interface IMotorModuleDataForLineModuleCombi : ICloneable<IMotorModuleDataForLineModuleCombi>
    {
        /// <summary>
        /// Motor module data input
        /// </summary>
        ExpansionMotorModuleDataInput ExpansionMotorModuleDataInput { get; }
        /// <summary>
        /// One entry per combi slot that carries motor module information.
        /// </summary>
        IReadOnlyList<ICombiSlotData> CombiSlotData { get; }
        IMotorModuleData MotorModuleData { get; }
    }
}
