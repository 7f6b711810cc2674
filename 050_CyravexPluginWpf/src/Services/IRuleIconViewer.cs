/*
 * Returns an icon object of a given IconSize, looked up either by accessor or by string id.
 */
using Cyravex.Plugin.Wpf.Controls;

namespace Cyravex.Plugin.Wpf.Services;

internal interface IRuleIconViewer
{
    object GetIcon( IReadOnlyAccessor accessor, IconSize size );
    object GetIcon( string id, IconSize size );
}
