namespace Cyravex.Base.Prism.SelectionTool.Plugin.OtherDeviceConfigurator
{
    /// <summary>
    /// Provides access to an <see cref="ISafetyEvaluationPlugin"/>.
    /// </summary>
    public interface ISafetyEvaluationPluginLocator
    {
        /// <summary>
        /// Get the available instance of <see cref="ISafetyEvaluationPlugin"/>.
        /// </summary>
        /// <returns></returns>
        ISafetyEvaluationPlugin Get();

        /// <summary>
        /// Add a new instance of <see cref="ISafetyEvaluationPlugin"/>.
        /// </summary>
        /// <param name="plugin">The plugin to add.</param>
        void Add(ISafetyEvaluationPlugin plugin);
    }
}
