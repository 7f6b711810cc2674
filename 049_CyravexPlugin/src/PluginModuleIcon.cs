namespace Cyravex.Plugin
{
    /// <summary>
    ///   Base class for all module driven kind of icons appearing on several GUI-parts.
    /// </summary>
    public abstract class PluginModuleIcon
    {
        /// <summary>
        ///   The icon Source for the icon, empty use not valid
        /// </summary>
        public abstract object IconSource { get; }

        /// <summary>
        ///   Gets or sets the count value displayed.
        /// </summary>
        public abstract int Count { get; }

        /// <summary>
        ///   Gets or sets the tooltip to be shown when the mouse is hovering over the icon.
        /// </summary>
        public abstract string TooltipText { get; }

        /// <summary>
        ///   Called when icon was clicked.
        /// </summary>
        /// <param name="module"><see cref="IReadOnlyArticle" /> of the module the icon was clicked for.</param>
        public abstract void IconClicked(IReadOnlyArticle module);

        /// <summary>
        /// Returns <c>true</c> when the icon should be visible on the module.
        /// </summary>
        /// <param name="module">The <see cref="IReadOnlyArticle"/> of the module for which visibility should be determined.</param>
        public abstract bool IsVisible(IReadOnlyArticle module);
    }
}
