/*
 * Chooses whether an adorner is placed inside or outside.
 */
namespace Cyravex.Windows.Controls.Adorners
{

    public enum AdornerPlacement
    {

        Inside,
        Outside

    }

}
