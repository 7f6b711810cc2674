// Written for this build: the graphics that an edition may replace (BaseEditionsService.GetReplacedGraphicPath).
using System;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform
{
    /// <summary>
    /// Constants of the editions.
    /// </summary>
    internal static class EditionConstants
    {
        /// <summary>
        /// The replaceable graphics: (graphic text id of an edition's <c>ReplaceGraphic</c>, relative path of the
        /// graphic it replaces). The tree holds no such list: none is replaceable until an entry is added here.
        /// </summary>
        public static IReadOnlyList<Tuple<string, string>> ReplaceableGraphics { get; } = new List<Tuple<string, string>>();
    }
}
