namespace Cyravex.IO.Zip
{
    /// <summary>
    /// Defines the actions to add a file when another one with the same name exists in the target directory.
    /// </summary>
    public enum ZipActions
    {
        /// <summary>
        /// What to do when a file with the same name already exists in the target.
        /// </summary>
        AddAndReplace,
        AddAndNoReplace,
        OnlyReplace,

        // the names the zip service uses
        All = AddAndReplace,
        Add = AddAndNoReplace,
        Update = OnlyReplace,
    }
}
