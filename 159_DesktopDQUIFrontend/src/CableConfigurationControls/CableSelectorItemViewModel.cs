/*
 * A plain data holder for one cable entry in the selector: order number (also in a hyphenated
 * form), name, speed, length, trailable and bundled flags, provider endpoint id and connector
 * names. It raises no change notifications, so bound views see only the values already set when
 * they read them.
 */
using System.Collections.ObjectModel;
 
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DQ.UI.Frontend.CableConfigurationControls
{
    public class CableSelectorItemViewModel
    {
        public string OrderNumber { get; set; }
        public string Name { get; set; }
        public Speed Speed { get; set; }
        public string OrderNumberWithHyphens { get; set; }
        public NumericOutputValue Length { get; set; }
        public bool IsTrailable { get; set; }
        public bool IsBundled { get; set; }
        public string ProviderEndpointId { get; set; }
        public ObservableCollection<string> Connectors { get; set; }
    }
}
