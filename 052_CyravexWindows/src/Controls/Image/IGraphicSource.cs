namespace Cyravex.Windows.Controls.Image
{
    /// <summary>
    /// Serves graphic sources from any files.
    /// </summary>
    public interface IGraphicSource
    {
        /// <summary>
        /// Link to the source of image
        /// </summary>
        object GraphicSource { get; }
    }

}
