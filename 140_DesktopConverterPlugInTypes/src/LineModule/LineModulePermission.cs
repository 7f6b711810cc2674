using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Converter.PlugIn.Types.Common;

using Cyravex.Plugin;

namespace Desktop.Converter.PlugIn.Types.LineModule;

/// <summary>
/// Specifies which actions a line module is capable of.
/// </summary>
public sealed class LineModulePermission : BaseDevicePermission
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="LineModulePermission"/> class.
    /// </summary>
    /// <param name="lineModule">Line module the actions relate to.</param>
    public LineModulePermission(IReadOnlyDevice lineModule)
        : base(lineModule)
    {
    }

    #endregion Constructor

    #region Actions

    /// <summary>
    /// Determines if paste action is possible
    /// </summary>
    /// <param name="newParent">Target destination parent item</param>
    /// <returns>True if action is allowed, else False</returns>
    public override bool CanPaste(IProjectTreeGroup newParent)
    {
        // Pasting is allowed only into a group that is a multi-axis DC link and already has an
        // axis; a null target is rejected.
        return newParent != null && newParent.IsMultiAxisDcLink() && newParent.HasAxis();
    }

    #endregion Actions
}
