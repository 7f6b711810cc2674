/*
 * Row object for a numeric up down item. It copies the limits, step size and decimal places from
 * the model item once, at construction. After that, Min and Max can be changed and raise change
 * notifications, while StepSize and DecimalPlace stay fixed.
 */
using Cyravex.PropertyGrid;

namespace Cyravex.Windows.Controls.PropertyGrid;

/// <summary>
/// Numeric up down row with its limits (as text), step size and decimal places.
/// </summary>
public class PropertyGridNumericUpDownItemNotificationObject : PropertyGridItemNotificationObject, IPropertyGridNumericUpDownItem
{
    private string _min;
    private string _max;

    public PropertyGridNumericUpDownItemNotificationObject(PropertyGridNumericUpDownItem propertyGridItem)
        : base(propertyGridItem)
    {
        _min = propertyGridItem.Min;
        _max = propertyGridItem.Max;
        StepSize = propertyGridItem.StepSize;
        DecimalPlace = propertyGridItem.DecimalPlace;
    }

    public string Min
    {
        get => _min;
        set
        {
            // The limit is kept as text, and no check here makes it numeric or below Max. The
            // notification is raised on every set, even for an equal value.
            _min = value;
            OnPropertyChanged(nameof(Min));
        }
    }

    public string Max
    {
        get => _max;
        set
        {
            _max = value;
            OnPropertyChanged(nameof(Max));
        }
    }

    public double? StepSize { get; }

    public int DecimalPlace { get; }
}
