using System.Threading.Tasks;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks;

/// <summary>
/// Represents a pending operation that someone else started, but we need to wait before starting
/// anything on our part.
/// </summary>
internal class PendingOperationEntry
{
  /// <summary>
  /// Gets or sets the ID of the operation.
  /// </summary>
  public string Id
  {
    // No validation or defaults; any of these properties stays null until a caller sets it.
    get;
    set;
  }

  /// <summary>
  /// Gets or sets the ID of the module who started the operation.
  /// </summary>
  public string ModuleId
  {
    get;
    set;
  }

  /// <summary>
  /// Gets or sets the task representing the operation. We are waiting on this.
  /// </summary>
  public Task Task
  {
    // Waiters await this task before starting their own work, so it must be assigned before the
    // entry is shared.
    get;
    set;
  }
}
