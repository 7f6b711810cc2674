namespace Shared.Plugin.SizerCore
{
    /// <summary>
    /// Enumeration for the built-in configuration engines.
    /// </summary>
    public enum ConfigurationEngines
    {
        /// <summary>
        /// Identifies the BravaZa configuration engine.
        /// </summary>
        Bravaza,
        /// <summary>
        /// Identifies the MLFW configuration engine.
        /// </summary>
        MLFW,
        /// <summary>
        /// Identifies the Sizer configuration engine.
        /// </summary>
        Sizer
    }
}
