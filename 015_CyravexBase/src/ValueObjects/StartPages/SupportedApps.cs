/*
 * Numbers the apps explicitly from 0, so Any is what an unset field holds.
 */
namespace Cyravex.Base.ValueObjects.StartPages
{
    public enum SupportedApps
    {
        Any = 0,

        Tst = 1,

        TstCloud = 2,

        Snst = 3
    }
}
