namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image
{
    /// <summary>
    /// A list of keys used to retrieve items from visual containers.
    /// </summary>
    public class GraphicConstants
    {
        /// <summary>
        /// Keys for properties.
        /// </summary>
        public struct PropertyKeys
        {
            /// <summary>
            /// A key for  graphic template used by graphical area in the image.
            /// </summary>
            public const string GraphicAreaTemplate = "GraphicAreaTemplate";
        }
    }
}
