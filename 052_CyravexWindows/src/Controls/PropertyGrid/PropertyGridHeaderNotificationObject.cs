/*
 * Header row item for the property grid that copies two extra header texts and their visibility
 * flags from the source header once, in the constructor. These are plain auto-properties, so
 * assigning them raises no change notification here, and InitPropertyItems sets CurrentValue to
 * the default text.
 */
namespace Cyravex.Windows.Controls.PropertyGrid;

public class PropertyGridHeaderNotificationObject : PropertyGridItemNotificationObject, Cyravex.PropertyGrid.IPropertyGridHeader
{
    #region Public Constructors

    public PropertyGridHeaderNotificationObject(Cyravex.PropertyGrid.PropertyGridHeader propertyGridItem) : base(propertyGridItem)
    {
        AdditionalHeader1 = propertyGridItem.AdditionalHeader1;
        IsAdditionalHeader1Visible = propertyGridItem.IsAdditionalHeader1Visible;
        AdditionalHeader2 = propertyGridItem.AdditionalHeader2;
        IsAdditionalHeader2Visible = propertyGridItem.IsAdditionalHeader2Visible;
    }

    #endregion Public Constructors

    #region Public Properties

    public string AdditionalHeader1 { get; set; }

    public string AdditionalHeader2 { get; set; }

    public bool IsAdditionalHeader1Visible { get; set; }

    public bool IsAdditionalHeader2Visible { get; set; }

    #endregion Public Properties
}
