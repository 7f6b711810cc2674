namespace Desktop.Axis.PlugIn.Types;

using System.Diagnostics.CodeAnalysis;


/// <summary>
/// This record contains information about the connection of a motor module copy to its original motor module.
/// </summary>
/// <param name="axisId">The id of the original motor module's axis.</param>
[SuppressMessage("ReSharper", "InconsistentNaming")]
public sealed record OriginalMotorModuleCopyInfo(string axisId);
