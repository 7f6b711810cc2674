/*
 * Presents one device in the project view. It shows the device's localized type text and a catalog
 * image that is built on first use. It registers open, copy and remove commands in the inherited
 * AllCommands list. Opening selects the item and then navigates to the device. Opening settings
 * shows the context bar and publishes a ContextBarMessage carrying this item.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Program.Modules.Projects.Model;
using Cyravex.SelectionTool.Program.Modules.Projects.ValueObjects;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details
{
  internal class DeviceItemViewModel : ProjectItemViewModelBase
  {
    private readonly ITextProvider<string> _textProvider;
    private IGraphicPresenterArea _imagePresenter;

    public DeviceItemViewModel(Identifiable identifiable, IPopupService popupService, ITextProvider<string> textProvider)
      : base(identifiable, popupService)
    {
      _textProvider = textProvider;
      // CreateCommands must run before the next line, because that line reads OpenDeviceCommand
      // and would otherwise hand the factory a null command.
      CreateCommands();
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.OpenDevice, OpenDeviceCommand));
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.Copy, CopyIdentifiableCommand));
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.Remove, RemoveIdentifiableCommand));
    }

    /// <summary>
    /// Null when the wrapped identifiable is not a Device, which makes both DeviceTypeText and
    /// ImagePresenter return null.
    /// </summary>
    public Cyravex.Business.SelectionTool.Model.Device Device => Identifiable as Cyravex.Business.SelectionTool.Model.Device;

    public string DeviceTypeText
    {
      get
      {
        var targetDeviceTypeId = Device?.DeviceTypeId;
        if (string.IsNullOrEmpty(targetDeviceTypeId))
        {
          return null;
        }
        // The product service supplies the type name in the current culture; for a deprecated type
        // the text from "OnlyOrderableViaSparePartsService" is appended directly, with no
        // separator added here.
        var deviceTypeText = ProductService.GetText(targetDeviceTypeId, LocaleAppComponent.CurrentCulture);
        if (ProductService.IsDeviceTypeDeprecated(Device?.DeviceTypeId))
        {
          return deviceTypeText + _textProvider.GetText("OnlyOrderableViaSparePartsService");
        }
        return deviceTypeText;
      }
    }

    public IGraphicPresenterArea ImagePresenter
    {
      get
      {
        // The presenter is created once and reused on later reads.
        if (null != _imagePresenter)
        {
          return _imagePresenter;
        }
        var targetDeviceTypeId = Device?.DeviceTypeId;
        if (string.IsNullOrEmpty(targetDeviceTypeId))
        {
          // Nothing is cached on this path, so a later read after a device type is set will still
          // build the presenter.
          return null;
        }
        // Catalog images are requested from the product service for this device type.
        var metaInfos = new GraphicMetaInfos(ProductService, ImageTypes.Catalog);
        _imagePresenter = GraphicPresenterFactory.GetGraphicPresenter(targetDeviceTypeId, metaInfos);
        return _imagePresenter;
      }
    }

    public DelegateCommand OpenDeviceCommand { get; set; }

    public DelegateCommand OpenSettingsCommand { get; set; }

    private void CreateCommands()
    {
      OpenDeviceCommand = new DelegateCommand(OnOpenDeviceCommandExecute);
      OpenSettingsCommand = new DelegateCommand(OnOpenSettingsCommandExecute);
    }

    private void OnOpenDeviceCommandExecute()
    {
      SelectIdentifiable();
      GotoDevice();
    }

    private void OnOpenSettingsCommandExecute()
    {
      // Setting the flag before publishing means the flag is already true when ContextBarMessage
      // subscribers see this item.
      ShowContextMenuBar = true;
      Messenger.Publish(new ContextBarMessage(this));
    }
  }
}
