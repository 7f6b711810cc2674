namespace Cyravex.Base.Prism.SelectionTool.Plugin.OtherDeviceConfigurator
{
    using Cyravex.Business.SelectionTool.Model;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Provides methods and properties to handle the display of safety evaluation.
    /// </summary>
    public interface ISafetyEvaluationPlugin
    {
        /// <summary>
        /// The articles the safety evaluation has selected.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        IEnumerable<Article> ConfiguredArticles(Device device);

        /// <summary>
        /// Hide safety evaluation.
        /// </summary>
        /// <param name="content">The content to hide.</param>
        void Hide(INotifyPropertyChanged content);

        /// <summary>
        /// Show safety evaluation in summary.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>The object which has been shown.</returns>
        INotifyPropertyChanged ShowSummary(Device device);

        /// <summary>
        /// Show safety evaluation details.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>The object which has been shown.</returns>
        INotifyPropertyChanged ShowDetails(Device device);

        /// <summary>
        /// Determine whether the safety evaluation should be expanded by default.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        bool IsExpanded(Device device);
    }
}
