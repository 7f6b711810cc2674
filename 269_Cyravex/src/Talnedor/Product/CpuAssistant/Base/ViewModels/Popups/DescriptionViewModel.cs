/*
 * Popup view model holding a header and a text, both set once by the constructor.
 */
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups
{
  internal class DescriptionViewModel : BasePopupViewModel
  {
    public DescriptionViewModel(string header, string text)
    {
      Header = header;
      Text = text;
    }

    public string Text { get; }
    public string Header { get; }
  }
}
