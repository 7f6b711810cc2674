namespace Cyravex.Base.Prism.SelectionTool.LoadSave
{
    /// <summary>
    /// Outcome of a load or save; Canceled when the user stops it.
    /// </summary>
    public enum LoadSaveResult
    {
        Canceled,
        Success,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        Cancel
    }
}
