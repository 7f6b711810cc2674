/*
 * Holds one manufacturer entry for a selection list, with its selected state and count, and
 * computes the display name once at construction.
 */
using Cyravex.Base.Text;
using Cyravex.Base.ValueObjects;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    public class ManufacturerSelection
    {
        public string DisplayName { get; }

        public ManufacturerInfo ManufacturerInfo { get; }
        public bool? Selected { get; }
        public int Count { get; }

        public ManufacturerSelection(ManufacturerInfo info, bool? selected, int count)
        {
            ManufacturerInfo = info;
            Selected = selected;
            Count = count;
            // ManufacturerInfo must be assigned before this line because the non-Other branch
            // reads its Name; the Other entry gets localized text instead.
            DisplayName = info.Equals(ManufacturerInfo.Other) ?  ServiceLocator.Current.GetInstance<ITextAppComponent>().GetText("CA.Popup.OtherManufacturerName") : ManufacturerInfo.Name;
        }
    }
}
