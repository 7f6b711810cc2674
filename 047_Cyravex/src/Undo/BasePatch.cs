/*
 * Gives each patch the location it acts on and the value its action uses, while the base
 * constructors handle the parent link and the starting value.
 */
namespace Cyravex.Undo
{
  using System.Diagnostics;

  [DebuggerDisplay("ActionValue={ActionValue}, Location={Location}, Value={Value}")]
  public abstract class BasePatch<TPatchValue, TLocation, TActionValue> : AbstractPatch<TPatchValue>
  {
    protected BasePatch(TPatchValue value)
      : base(value)
    {
    }

    protected BasePatch(AbstractPatch<TPatchValue> parent, TLocation location, TActionValue value)
      : base(parent)
    {
      Location    = location;
      ActionValue = value;
    }

    protected BasePatch(AbstractPatch<TPatchValue> parent, TPatchValue externalChangedValue, TLocation location, TActionValue value)
      : base(parent, externalChangedValue)
    {
      Location    = location;
      ActionValue = value;
    }

    public TActionValue ActionValue { get; protected set; }

    public TLocation Location { get; protected set; }

    /// <summary>
    /// This hides rather than overrides the base Dispose, so it runs only when called through a
    /// BasePatch-typed reference; a call through AbstractPatch or IDisposable clears only the base
    /// fields.
    /// </summary>
    public new void Dispose()
    {
      ActionValue = default(TActionValue);
      Location    = default(TLocation);

      base.Dispose();
    }
  }
}
