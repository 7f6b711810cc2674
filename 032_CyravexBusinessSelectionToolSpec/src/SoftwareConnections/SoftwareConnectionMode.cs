using System;

namespace Cyravex.Business.SelectionTool.Specific.SoftwareConnections;

/// <summary>
///     Determines the mode of how the <see cref="Plc"/> can be configured.
/// </summary>
[Obsolete("Use Engineering-System module instead")]
public enum SoftwareConnectionMode
{
    /// <summary>
    /// Single is the zero value and therefore the default of an uninitialised field.
    /// </summary>
    Single,
    OneForType,
    Multiple
}
