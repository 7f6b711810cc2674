using System.Windows.Controls;

namespace Cyravex.Windows.Controls.ContentControls
{
    /// <summary>
    /// A content area with a header.
    /// </summary>
    public class HeaderControl : HeaderedContentControl
    {
    }
}
