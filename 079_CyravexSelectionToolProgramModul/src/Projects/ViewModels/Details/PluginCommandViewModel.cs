/*
 * Wraps a plugin-supplied project tree command as a command bar entry. The constructor resolves
 * the plugin repository and the locale component through the service locator. It then resolves the
 * entry's text and icon once. Executing, can-execute and visibility are forwarded to the plugin
 * command, with the extensible group passed as the argument. Icons in a form the view can display
 * directly are kept as they are. Other bitmaps are re-encoded as PNG and wrapped in a 24x24 SVG
 * element.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Cyravex.Plugin;
using Cyravex.Plugin.Wpf.Controls;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Controls.Icons;
using Cyravex.Windows.Prism;
using ExtensibleGroup = Cyravex.Business.SelectionTool.Model.ExtensibleGroup;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using System.Windows.Media.Imaging;
using System.Windows;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details
{
  internal class PluginCommandViewModel : CommandViewModel
  {
    private readonly IProjectTreeCommand _command;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IPluginRepository _repository;
    private readonly IReadOnlyExtensibleGroup _extensibleGroup;

    public PluginCommandViewModel(IProjectTreeCommand command, IReadOnlyExtensibleGroup extensibleGroup)
    {
      _command = command;
      _extensibleGroup = extensibleGroup;
      _repository = ServiceLocator.Current.GetInstance<IPluginRepository>();
      _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
      // The DelegateCommand calls the virtual overrides below, so the plugin command always
      // receives _extensibleGroup instead of null.
      Command = new DelegateCommand(OnExecuteCommand, OnCanExecuteCommand);
      Text = GetCommandText();
      IconSource = GetCommandIcon();
    }

    private object GetCommandIcon()
    {
      // Prefers the large icon, falls back to the normal icon, and uses the "Plus_Black"
      // application resource when neither can be used.
      var icon = GetIcon(_command.GetLargeIcon());
      if (null == icon)
      {
        icon = GetIcon(_command.GetIcon());
      }
      return icon ?? Application.Current.FindResource("Plus_Black");
    }

    private string GetCommandText()
    {
      // Predefined commands carry their own text; all others are looked up in the plugin
      // repository by TextId in the current culture.
      if (_command is IPredefinedProjectTreeCommand predefinedCommand)
      {
        return predefinedCommand.Text;
      }
      return _repository.GetText(_command.TextId, _localeAppComponent.CurrentCulture);
    }
    
    /// <summary>
    /// Returns null for any icon type not handled here, which lets the caller try the next
    /// fallback.
    /// </summary>
    private static object GetIcon(object icon)
    {
      // If the icon is a SVG-icon or a IconControl, it can be returned.
      if (icon is SvgIcon || icon is IconControl)
      {
        return icon;
      }
      // Objects that raise property change notifications are also passed through unchanged.
      if (icon is INotifyPropertyChanged)
      {
        return icon;
      }
      if (icon is BitmapImage bitMap)
      {
        var uri = bitMap.UriSource?.ToString();
        // A bitmap whose source URI ends in ".svg" is kept as it is; the comparison is
        // case-sensitive, so ".SVG" goes to the PNG conversion.
        if (null != uri && uri.EndsWith(".svg"))
        {
          return icon;
        }
        return GetIconFromBitmapImage(bitMap);
      }
      return null;
    }

    /// <summary>
    /// Encodes the bitmap as PNG, converts the bytes to Base64, and embeds them as a data URI in an
    /// image element. The result is parsed into an XElement sized 24 by 24.
    /// </summary>
    private static XElement GetIconFromBitmapImage(BitmapImage bitmapImage)
    {
      string bitmapImageAsBase64;
      using (var stream = new MemoryStream())
      {
        var bitmapEncoder = new PngBitmapEncoder();
        bitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapImage));
        bitmapEncoder.Save(stream);
        bitmapImageAsBase64 = Convert.ToBase64String(stream.ToArray());
      }
      var sb = new StringBuilder();
      sb.AppendLine("<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" x=\"0px\" y=\"0px\" width=\"24px\" height=\"24px\" viewBox=\"0 0 24 24\" enable-background=\"new 0 0 24 24\" xml:space=\"preserve\" >");
      sb.AppendLine($"<image width=\"24\" height=\"24\" xlink:href=\"data:image/png;base64,{bitmapImageAsBase64}\"/>");
      sb.AppendLine("</svg>");
      return XElement.Parse(sb.ToString());
    }

    public override bool IsVisible()
    {
      // With no plugin command the entry counts as visible; otherwise the plugin decides based on
      // the group.
      return (null == _command) || _command.IsVisible(_extensibleGroup);
    }

    protected override bool OnCanExecuteCommand()
    {
      return _command.Command.CanExecute(_extensibleGroup);
    }

    protected override void OnExecuteCommand()
    {
      _command.Command.Execute(_extensibleGroup);
    }
  }
}
