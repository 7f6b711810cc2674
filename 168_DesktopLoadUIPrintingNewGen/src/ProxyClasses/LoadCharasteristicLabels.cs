/*
 * General labels with one extra text for the characteristic type.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Load.UI.PrintingNewGen.ProxyClasses
{
    public class LoadCharasteristicLabels : GeneralLabelsData
    {
        public string CharacteristicTypeLabel { get; set; }
    }
}
