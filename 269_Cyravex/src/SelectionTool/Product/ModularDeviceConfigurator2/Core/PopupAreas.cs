/*
 * Popup placement areas; Center is 0, Right 1, the rest explicitly numbered.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum PopupAreas
    {
        Center,
        Right, 
        TopRight = 11,
        BottomRight = 12,
        Full = 99,
        Complete = 14
    }
}
