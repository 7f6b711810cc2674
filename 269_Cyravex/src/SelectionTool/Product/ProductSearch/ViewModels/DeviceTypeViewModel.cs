// A device type offered for a selected search hit (SelectedSearchResult.DeviceTypes): its id and its text.
namespace Cyravex.SelectionTool.Product.ProductSearch.ViewModels
{
    public class DeviceTypeViewModel
    {
        public DeviceTypeViewModel(string id, string text)
        {
            Id = id;
            Text = text;
        }

        public string Id { get; }

        public string Text { get; }
    }
}
