namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Describes the possible placements of legend within the C1Charts. Most of these have already
    /// been stated and implemented in their own namespace, but since we define styles in SelectionTool, therefore
    /// we must implemented all possibilities.
    /// </summary>
    public enum LegendPlacement
    {
        /// <summary>
        /// The legend is placed on the left side of the chart.
        /// </summary>
        Left,

        /// <summary>
        /// The legend is placed on the top above the chart.
        /// </summary>
        Top,

        /// <summary>
        /// The legend is placed on the right side of the chart.
        /// </summary>
        Right,

        /// <summary>
        /// The legend is placed below the chart.
        /// </summary>
        Bottom,

        /// <summary>
        /// The legend is placed in the upper left corner of the chart.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The legend is placed in the upper center of the chart.
        /// </summary>
        TopCenter,

        /// <summary>
        /// The legend is placed in the upper right corner of the chart.
        /// </summary>
        TopRight,

        /// <summary>
        /// The legend is placed in the lower left corner of the chart.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The legend is placed in the lower center of the chart.
        /// </summary>
        BottomCenter,

        /// <summary>
        /// The legend is placed in the lower right corner of the chart.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The legend is not visible on the chart.
        /// </summary>
        None
    }
}
