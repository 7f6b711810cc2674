using JetBrains.Annotations;
using System.ComponentModel;

namespace Cyravex.Plugin
{
    /// <summary>
    /// A single tab inside a GeneralPluginModule. It is only shown while its parent module is
    /// visible.
    /// </summary>
    [PublicAPI]
    public abstract class PluginSubModule : PluginModule
    {
        /// <summary>
        /// Defines when and if this <see cref="PluginSubModule"/> can be used/shown.
        ///
        /// NOTE: When the <see cref="GeneralPluginModule"/> is hidden the
        /// <see cref="PluginSubModule"/>s will be hidden as well, so there is no need to check this here again.
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public abstract bool IsVisible(IReadOnlyGraph graph);

        /// <summary>
        /// Creates the view model for this tab from the current graph. That instance is later
        /// passed to OnChange and OnHide.
        /// </summary>
        public abstract INotifyPropertyChanged OnShow(IReadOnlyGraph graph);
    }
}
