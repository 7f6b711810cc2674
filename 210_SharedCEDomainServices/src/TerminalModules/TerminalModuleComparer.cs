using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.TerminalModules;

public sealed class TerminalModuleComparer : IComparer<TerminalModule>
{
    /// <summary>
    /// Modules not listed sort after all listed ones, among themselves by enum value.
    /// </summary>
    private static readonly TerminalModule[] CustomOrder =
    [
        TerminalModule.NoTerminalModule,
        TerminalModule.Advanced_Safety_Terminalmodule,
        TerminalModule.One_Encoder_Interface_at_X430,
        TerminalModule.Motor_Module_with_Safety,
        TerminalModule.Motor_Module,
        TerminalModule.Safety_Module,
        TerminalModule.Motor_Module_With_Safety_And_One_Encoder_Interface,
        TerminalModule.Safety_Module_with_SINAMICS_Sensor_hub,
        TerminalModule.Safety_Module_with_SINAMICS_Sensor_hubLinear_Motors_Only,
        TerminalModule.Safety_Module_with_SINAMICS_Safety_Sensor_Module_Central,
        TerminalModule.Safety_Module_with_One_Sensor_Interface_at_X520,
        TerminalModule.Safety_Module_with_One_Encoder_Interface_at_X520,
        TerminalModule.Linear_Motors_Supported_By_TM120,
    ];
    public int Compare(TerminalModule x, TerminalModule y)
    {
        var indexX = Array.IndexOf(CustomOrder, x);
        var indexY = Array.IndexOf(CustomOrder, y);

        // Example: listed NoTerminalModule (index 0) sorts before Motor_Module (index 4), and both
        // before any unlisted module.
        if (indexX == -1 && indexY == -1) return x.CompareTo(y);
        if (indexX == -1) return 1;
        if (indexY == -1) return -1;

        return indexX.CompareTo(indexY);
    }
}
