/*
 * Holds the address for a browser popup as a bindable property that raises a change notification
 * when it is set.
 */
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class BrowserPopupViewModel : BindableBase
  {
    private string _url;

    public string Url
    {
      get => _url;
      set => SetProperty(ref _url, value);
    }

    public BrowserPopupViewModel()
    {
    }
  }
}
