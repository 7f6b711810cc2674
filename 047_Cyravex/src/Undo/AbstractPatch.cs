namespace Cyravex.Undo
{
  using System;
  using System.Diagnostics;

  [DebuggerDisplay("Parent={Parent}, Value={Value}")]
  public abstract class AbstractPatch<TPatchValue>: IDisposable
  {
    /// <summary>
    /// Holds this patch's own result; until it is set, Value falls through to the parent chain.
    /// </summary>
    private TPatchValue _value;

    private bool _valueInitialized;

    /// <remarks>
    /// Sometimes the value is used outside an action.
    /// This prevents it from being re-executed
    /// </remarks>
    protected bool ValueProcessedExternal;

    protected AbstractPatch(TPatchValue value)
    {
      Value = value;
    }

    /// <summary>
    /// Links both ways, so the parent's Successor is overwritten if a second child is created from
    /// the same parent.
    /// </summary>
    protected AbstractPatch(AbstractPatch<TPatchValue> parent)
    {
      if (parent == null)
        throw new ArgumentNullException("parent");

      Parent = parent;
      parent.Successor = this;
    }

    protected AbstractPatch(AbstractPatch<TPatchValue> parent, TPatchValue externalChangedValue)
    {
      if (parent == null)
        throw new ArgumentNullException("parent");

      Parent = parent;
      parent.Successor = this;

      // The value was already changed outside the patch, so Action must not run the action again
      // and apply the change twice.
      ValueProcessedExternal = true;
      Value = externalChangedValue;
    }

    public abstract TPatchValue Action();

    public AbstractPatch<TPatchValue> Parent { get; protected set; }

    public AbstractPatch<TPatchValue> Successor { get; set; }

    public TPatchValue Value
    {
      get
      {
        if (_valueInitialized)
          return _value;

        // An uninitialised value reads through the Parent chain; a root patch built without a
        // value, or a disposed patch, has no Parent and throws here.
        return Parent.Value;
      }

      set
      {
        // Setting the value, even to null or default, stops further lookup through the parent.
        _valueInitialized = true;
        _value = value;
      }
    }

    public abstract bool HasAction { get; }

    public abstract bool HasInverseAction { get; }

    public abstract TPatchValue InverseAction();

    /// <remarks> 
    /// Do not dispose a patch!
    /// If you do the patch will not work anymore! 
    /// The is no need to dispose a patch, because the
    /// patch contains only locations and values and no unmanaged resources.
    /// This method is just provided to clear references.
    /// </remarks>
    public void Dispose()
    {
      // After this, Value and the links are gone, so a disposed patch cannot be applied or
      // reverted.
      Parent     = null;
      Successor  = null;
      _value     = default(TPatchValue);
    }
  }
}
