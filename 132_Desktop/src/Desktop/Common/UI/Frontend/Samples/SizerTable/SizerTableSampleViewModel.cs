/*
 * Supplies fixed sample data for a table view: a one-row list holding the view model itself, two
 * unit-bearing output values, two input strings and five SingleItem rows. All are plain
 * auto-properties, so later changes raise no notifications.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Frontend.Samples.SizerTable;

/// <summary>
/// One sample row; TabIndex is fixed at construction while the text fields stay settable.
/// </summary>
public class SingleItem
{
    public string Id { get; set; }
    public string FixText { get; set; }
    public string InputText { get; set; }
    public int TabIndex { get; }

    public SingleItem(string id, string fixText, string inputText, int tabIndex)
    {
        Id = id;
        FixText = fixText;
        InputText = inputText;
        TabIndex = tabIndex;
    }
}

public class SizerTableSampleViewModel : BindableBase
{
    // sample for BindingList<BindableBase>
    public BindingList<SizerTableSampleViewModel> CollectionForOneInputColumn { get; }

    /// <summary>
    /// 111.111 in the distance group, expressed in inches.
    /// </summary>
    public NumericOutputValue CalculatedValue1 { get; } = new (new SZDouble(111.111), UnitGroupId.Distance, string.Empty, UnitId.Inch);

    public NumericOutputValue CalculatedValue2 { get; } = new (new SZDouble(222.222), UnitGroupId.Pressure, string.Empty, UnitId.Mbar);

    public string InputValue1 { get; set; } = "default input value 1";
    public string InputValue2 { get; set; } = "default input value 2";


    /// <summary>
    /// Five rows whose tab indices run from 10001 to 10005 in list order.
    /// </summary>
    public List<SingleItem> ItemsList { get; set; } = new List<SingleItem>
    {
        new ("id1", "group1 axis 1", "topo_axis1", 10001),
        new ("id2", "group2 axis 2", "topo_axis2", 10002),
        new ("id3", "group3 axis 3", "topo_axis3", 10003),
        new ("id4", "group4 axis 4", "topo_axis4", 10004),
        new ("id5", "group5 axis 5", "topo_axis5", 10005)
    };

    public SizerTableSampleViewModel()
    {
        // Holding only this instance gives a bound table exactly one row whose cells bind to this
        // view model's own properties.
        CollectionForOneInputColumn = new BindingList<SizerTableSampleViewModel>
        {
            this
        };
    }
}
