/*
 * Carries a DataGrid property definition into the WPF grid and takes the source item's DataTable
 * at construction; PropertyGrid.InitPropertyItems never sets CurrentValue for DataGrid items.
 */
using System.Data;

namespace Cyravex.Windows.Controls.PropertyGrid;

public class PropertyGridDataGridItemNotificationObject : PropertyGridItemNotificationObject
{
    #region Public Fields

    public const string ValueValueTable = "ValueTable";

    #endregion Public Fields

    #region Public Constructors

    public PropertyGridDataGridItemNotificationObject(Cyravex.PropertyGrid.PropertyGridDataGridItem propertyGridItem) :
        base(propertyGridItem)
    {
        ValueTable = propertyGridItem.ValueTable;
    }

    #endregion Public Constructors

    #region Public Properties

    public DataTable ValueTable { get; set; }

    #endregion Public Properties
}
