using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve mechanical system specific data that is used during printing
    /// </summary>
    public interface IMechanicalSystemDataSource : IBaseDataSource
    {
        /// <summary>
        /// The mechanical system flags decide the layout; linear and rotary systems are printed
        /// with different headers and data.
        /// </summary>
        bool HasMechanicalSystem { get; }
        bool HasMechanicalSystemOrLoad { get; }
        bool IsRotaryMechanicalSystem { get; }
        bool IsLinearDrivenMechanicalSystem { get; }
        string GetDetailedHeaderForOverview();
        string GetMechanicalSystemNameForCommonOverview();
        MechanicsData GetMechanicsDataForOverview();
        MechanicsData GetMechanicsData();
    }
}
