/*
 * Describes one named secondary consumer with rated and peak power values and child consumers of
 * the same type, so consumers nest into a tree of any depth.
 */
using System.Collections.ObjectModel;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;

public class SecondaryConsumerModel
{
    public SecondaryConsumerModel()
    {
        Name = "DefaultName";
        // Both consumption values start at zero in the power unit group until a caller replaces
        // them.
        SecondaryConsumptionRated = new NumericOutputValue(0, UnitGroupId.Power);
        SecondaryConsumptionPeak = new NumericOutputValue(0, UnitGroupId.Power);
        ChildConsumers = new ObservableCollection<SecondaryConsumerModel>();
    }

    public string Name { get; set; }

    public NumericOutputValue SecondaryConsumptionRated { get; set; }

    public NumericOutputValue SecondaryConsumptionPeak { get; set; }
    
    public ObservableCollection<SecondaryConsumerModel> ChildConsumers { get; set; }
}
