/*
 * Left or right placement of an item in a bar.
 */
namespace Cyravex.Windows.Controls.ItemsControl
{

    public enum BarItemPosition
    {

        Left,
        Right
    }

}
