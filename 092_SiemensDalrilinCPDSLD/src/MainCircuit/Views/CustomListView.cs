using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.MainCircuit.Views;

/// <summary>
/// Inherited Listview to add custom ListviewItem
/// </summary>
public class CustomListView : ListView
{
    /// <summary>
    /// Creates or identifies the element that is used to display the given item.
    /// </summary>
    /// <returns>
    /// A System.Windows.DependencyObject that is used to display the given item.
    /// </returns>
    protected override System.Windows.DependencyObject GetContainerForItemOverride()
    {
        // Every row uses the custom item so its mouse and key handling applies to the whole list.
        return new CustomListViewItem();
    }
}
