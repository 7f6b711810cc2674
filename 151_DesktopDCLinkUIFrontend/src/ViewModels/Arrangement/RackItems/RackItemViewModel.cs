/*
 * Holds the display state of one item in a rack arrangement view: the wrapped ArrangementItem,
 * visibility flags, image paths and 24V info. HeaderDetails formats header lines from the item,
 * and SetIndependentAxisProperty turns the item's type and combi slot into a "True" or "False"
 * string.
 */
using System.Windows;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.DCLink.UI.Backend.Models;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

public record RackItemViewModel
{
    protected readonly ISizerGlobalization _globalization;

    public RackItemViewModel(ISizerGlobalization globalization)
    {
        _globalization = globalization;
    }

    public ArrangementItem Item
    {
        get => _item;
        set => _item = value;
    }

    /// <summary>
    /// Reads through to the current Item, so it follows any replacement of Item.
    /// </summary>
    public bool IsSelectable => Item.IsSelectable;

    public string IsIndependentAxis
    {
        get => _isIndependentAxis;
        set => _isIndependentAxis = value;
    }

    public Visibility HeaderVisibility
    {
        get => _headerVisibility;
        set => _headerVisibility = value;
    }

    public Visibility CurrentInfoVisibility
    {
        get => _currentInfoVisibility;
        set => _currentInfoVisibility = value;
    }

    public Visibility LeftCableVisibility
    {
        get => _leftCableVisibility;
        set => _leftCableVisibility = value;
    }

    public Visibility RightCableVisibility
    {
        get => _rightCableVisibility;
        set => _rightCableVisibility = value;
    }

    public string ImagePath
    {
        get => _imagePath;
        set => _imagePath = value;
    }

    public string LeftCableImagePath
    {
        get => _leftCableImagePath;
        set => _leftCableImagePath = value;
    }

    public string RightCableImagePath
    {
        get => _rightCableImagePath;
        set => _rightCableImagePath = value;
    }

    public DcLink24VInfoViewModel DcLink24VInfo
    {
        get => _dcLink24VInfo;
        set => _dcLink24VInfo = value;
    }

    /// <summary>
    /// Empty here; derived records may override it.
    /// </summary>
    public virtual IEnumerable<RackItemDetail> SidebarDetails => [];

    public virtual IEnumerable<RackItemDetail> HeaderDetails
    {
        get
        {
            // The iterator is lazy, so each enumeration rereads Item and formats the values again.
            yield return new RackItemDetail(Item.Name);
            yield return new RackItemDetail($"{DataHelper.FormatDoubleValue(Item.ElectricalData.Power, UnitId.kW, UnitId.kW)} kW");
            // Width is stored in meters and shown in millimeters, so 0.1 m shows as about 100 mm.
            yield return new RackItemDetail($"{DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.meter, UnitId.millimeter)} mm");
        }
    }

    /// <summary>
    /// Starts as a new item so IsSelectable and HeaderDetails have an item to read before Item is
    /// set.
    /// </summary>
    private ArrangementItem _item = new();
    private string _isIndependentAxis = string.Empty;
    /// <summary>
    /// Visibility fields start at the enum's zero value, Visible, until assigned.
    /// </summary>
    private Visibility _headerVisibility;
    private Visibility _currentInfoVisibility;
    private Visibility _leftCableVisibility;
    private Visibility _rightCableVisibility;
    private string _imagePath = string.Empty;
    private string _leftCableImagePath = string.Empty;
    private string _rightCableImagePath = string.Empty;
    private DcLink24VInfoViewModel _dcLink24VInfo;

    internal RackItemViewModel SetIndependentAxisProperty(bool needCombiDistinction)
    {
        // True only when distinction is asked for, the item is a motor module and its slot is
        // Expansion1 or Expansion2; bool.ToString gives "True" or "False".
        IsIndependentAxis = (needCombiDistinction
                             && Item.TypeInfo.MainType == ArrangementItemType.MotorModule
                             && Item.CombiSlotType is CombiSlotType.Expansion1 or CombiSlotType.Expansion2)
                            .ToString();
        // Returns this so the call can be chained.
        return this;
    }
}
