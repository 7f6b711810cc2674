/*
 * Event arguments for feature context changes, with one shared empty instance.
 */
namespace Cyravex.Shared.FeatureFlag;

public class FeatureContextEventArgs : EventArgs
{
    public static readonly FeatureContextEventArgs Empty = new FeatureContextEventArgs();
}
