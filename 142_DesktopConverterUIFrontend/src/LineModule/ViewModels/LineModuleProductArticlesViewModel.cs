/*
 * Supplies a product-articles view model for the line module that adds no members and takes all
 * its behaviour from the shared base class.
 */
using Desktop.Common.UI;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels;

using System.Windows;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;


public class LineModuleProductArticlesViewModel : BaseProductArticlesViewModel
{
  /// <summary>
  /// Passes the controller and datasheet link unchanged to the base constructor and keeps no state
  /// of its own.
  /// </summary>
  public LineModuleProductArticlesViewModel(BaseProductArticlesController controller,
                                            IDownloadableDatasheet downloadableDatasheetLink)
    : base(controller, downloadableDatasheetLink)
  {
  }
}
