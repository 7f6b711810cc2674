/*
 * Image is 0 and so the default value; Unknown is fixed at 99.
 */
namespace Cyravex.Base.ValueObjects.StartPages
{
    public enum StartPageTypes
    {
        Image,

        Video,

        Unknown = 99
    }
}
