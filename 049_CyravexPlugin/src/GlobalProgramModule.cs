namespace Cyravex.Plugin;

/// <summary>
///     ProgramModules with that type can be included in any other all version compliant ProgramModule.
///     For example a ProgramModule with type PlantModule can be introduced in to every other ProgramModule as long as
///     their HardwareModules match. For example a PLC PlantModule can be imported into a PLC DataBlock as long as they
///     are for the same PLC. (An S7-1500 PlantModule can not be imported into an ET200SP DataBlock because they have
///     different types).
/// </summary>
[PublicAPI]
public class GlobalProgramModule : ProgramModule
{
    /// <summary>
    /// Both constructors are internal, so only this assembly can create global modules. This one
    /// passes no category to ProgramModule.
    /// </summary>
    internal GlobalProgramModule(string moduleId)
        : base(moduleId)
    { }

    /// <summary>
    ///     Here you can add your own Global programmodule.
    /// </summary>
    /// <param name="moduleId">Id of your ProgramModule</param>
    /// <param name="category">
    ///     Should be in the format: "EngineeringToolName/DeviceType/Category"
    ///     where EngineeringToolName is "PCS7" or "TIA"
    ///     DeviceType can be found in <see cref="DeviceType"/>
    ///     Category can be anything you like to categorize your ProgramModule.
    /// </param>
    internal GlobalProgramModule(string moduleId, string category)
        : base(moduleId, category)
    { }
}
