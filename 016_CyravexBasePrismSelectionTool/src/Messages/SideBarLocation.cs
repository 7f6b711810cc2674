/*
 * Side bar placement, Left or Right; Left is the default value 0.
 */
namespace Cyravex.Base.Prism.SelectionTool.Messages
{
    public enum SideBarLocation
    {
        Left,
        Right
    }
}
