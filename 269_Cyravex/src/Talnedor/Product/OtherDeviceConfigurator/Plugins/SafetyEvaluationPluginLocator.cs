using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Base.Prism.SelectionTool.Plugin.OtherDeviceConfigurator;
using Cyravex.Business.SelectionTool.Model;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator.Plugins
{
  /// <summary>
  /// Locator for plugin.
  /// </summary>
  [Cyravex.Plugin.Export(typeof(ISafetyEvaluationPluginLocator), Cyravex.Plugin.ExportMode.Session)]
  public class SafetyEvaluationPluginLocator : ISafetyEvaluationPluginLocator
  {
    /// <summary>
    /// The concrete safety plugin.
    /// </summary>
    private ISafetyEvaluationPlugin _plugin;

    /// <summary>
    /// Gets this instance.
    /// </summary>
    /// <returns>Instance of concrete safety plugin.</returns>
    public ISafetyEvaluationPlugin Get()
    {
      // Callers always receive a plugin; without one added, a do-nothing instance with empty or
      // null results is returned.
      return _plugin ?? new NullPlugin();
    }

    /// <summary>
    /// Adds the specified plugin.
    /// </summary>
    /// <param name="plugin">The plugin.</param>
    public void Add(ISafetyEvaluationPlugin plugin)
    {
      // A later Add replaces the earlier plugin; only one plugin is held.
      _plugin = plugin;
    }

    /// <summary>
    /// If no plugin is available, this dummy is bound.
    /// </summary>
    private sealed class NullPlugin : ISafetyEvaluationPlugin
    {
      /// <summary>
      /// Returns all the articles which are configured in the safety plugin.
      /// </summary>
      /// <param name="device">The device.</param>
      /// <returns> All configured articles, empty if no plugin is available.</returns>
      public IEnumerable<Article> ConfiguredArticles(Device device)
      {
        yield break;
      }

      /// <summary>
      /// Hides the specified content.
      /// </summary>
      /// <param name="content">The content.</param>
      public void Hide([NotNull] INotifyPropertyChanged content)
      {
      }

      /// <summary>
      /// Shows the summary.
      /// </summary>
      /// <param name="device">The device.</param>
      /// <returns> View of expander, null if no plugin is available.</returns>
      public INotifyPropertyChanged ShowSummary(Device device)
      {
        return null;
      }

      /// <summary>
      /// Shows the details.
      /// </summary>
      /// <param name="device">The device.</param>
      /// <returns> View of details, null if no plugin is available.</returns>
      public INotifyPropertyChanged ShowDetails(Device device)
      {
        return null;
      }

      /// <summary>
      /// Determines whether the expander shall be expanded.
      /// </summary>
      /// <param name="device">The device.</param>
      /// <returns> if the expander shall be expanded.</returns>
      public bool IsExpanded(Device device)
      {
        return false;
      }
    }
  }
}
