/*
 * Builds a tree group node for one device that lists its 24 V consumers as child nodes and shows
 * their summed own consumption, in amperes, as the group's consumption.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Shared.Converter.DomainModel.Common;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels;

public sealed class ConverterConsumptionGroupNodeViewModel : GroupNodeViewModel
{
    private NumericOutputValue _consumption;

    public NumericOutputValue Consumption
    {
        get => _consumption;
        set => SetProperty(ref _consumption, value);
    }

    /// <summary>
    /// Create uses this constructor through an object initializer and then sets the consumption
    /// itself.
    /// </summary>
    public ConverterConsumptionGroupNodeViewModel()
        : base(null, null)
    {}

    public static ConverterConsumptionGroupNodeViewModel Create(string name, IList<Converter24VConsumer> consumers, string deviceTypeName)
    {
        // The node name is the given name followed by the device type in square brackets.
        var viewModel = new ConverterConsumptionGroupNodeViewModel
        {
            Name = name + " [" + deviceTypeName + "]",
            IsExpanded = true
        };

        // A null consumer list gives a group with no children and a total of 0; for example,
        // consumers of 0.5 and 1.2 give a total of 1.7.
        var totalConsumption = 0.0;

        if (consumers != null)
        {
            foreach (var converter24VConsumer in consumers)
            {
                totalConsumption += converter24VConsumer.OwnConsumption;
                viewModel.Children.Add(new ConverterConsumptionNodeViewModel(converter24VConsumer.Name, converter24VConsumer.OwnConsumption));
            }
        }

        viewModel.Consumption = new NumericOutputValue(totalConsumption, UnitGroupId.Current, "ID_NotAvailable", UnitId.Ampere);

        return viewModel;
    }
}
