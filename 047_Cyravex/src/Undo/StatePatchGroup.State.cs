namespace Cyravex.Undo
{
  public partial class StatePatchGroup<TPatchValue, TState>
    : PatchGroup<TPatchValue>, IStatePatchGroup<TState>
  {
    /// <summary>
    /// Gets or sets the state
    /// </summary>
    /// <remarks>
    /// This state can be used to capture a change group that can be undone or redone. 
    /// </remarks>
    public TState State { get; set; }

    /// <summary>
    /// Hides the base Dispose rather than overriding it, so State is cleared only when called
    /// through this type.
    /// </summary>
    public new void Dispose()
    {
      State = default(TState);
      base.Dispose();
    }
  }
}
