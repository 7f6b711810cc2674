/*
 * Adds power-cable data to the cable entry: a text describing the cores and the maximum current.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
 
namespace Desktop.DQ.UI.Frontend.CableConfigurationControls
{
    public class PowerCableSelectorItemViewModel : CableSelectorItemViewModel
    {
        public string Cores { get; set; }
        public NumericOutputValue MaxCurrent { get; set; }
    }
}
