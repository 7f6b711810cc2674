namespace Cyravex.Plugin
{
    /// <summary>
    ///   Describe icons which are webcontent driven as base for all module driven kind of icons appearing on several
    ///   GUI-parts.
    /// </summary>
    [PublicAPI]
    public class WebPluginModuleIcon
    {
        /// <summary>
        ///   to show an icon
        /// </summary>
        public WebPluginModuleIconPicture IconPicture { get; set; }

        /// <summary>
        ///   Gets or sets the count value displayed.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        ///   Gets or sets the tooltip to be shown when the mouse is hovering over the icon.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        ///   the name of the Webservice
        /// </summary>
        public string ServiceName { get; set; }
    }

    /// <summary>
    ///   describes the way to create a icon with type and the source
    /// </summary>
    public class WebPluginModuleIconPicture
    {
        /// <summary>
        ///   The absolute adress where to get the picture from
        /// </summary>
        public string IconSource { get; set; }

        /// <summary>
        ///   the enum type to specify the picturetype
        /// </summary>
        public WebPluginModuleIconType IconType { get; set; }
    }
}
