using System;
using System.Linq;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
  /// <summary>
  /// the purpose of this class is to present a simple information or message to the user.
  /// eg. to verify the booking of an accessory or a serial option.
  /// </summary>
  public class SimpleInformationViewModel : BasePopupViewModel
  {

    #region constructors
    /// <summary>
    /// default constructor for this viewmodel which indicates a simple information such as additional serial options or colour-/ral-flyer.
    /// </summary>
    /// <param name="core"></param>
    public SimpleInformationViewModel(ConfiguratorCore core) : base(core, PopupTypes.SimpleInfo)
    {

    }

    /// <summary>
    /// constructor follow the same rules as the default constructor. additionally it provides the ability to insert a custom popup type.
    /// </summary>
    /// <param name="core"></param>
    /// <param name="popupType"></param>
    public SimpleInformationViewModel(ConfiguratorCore core, PopupTypes popupType) : base(core, popupType)
    {

    }

    #endregion
    #region properties
    /// <summary>
    /// this property contains the apply command for this viewmodel.
    /// it closes the popup and passes the additional infos.
    /// </summary>
    public DelegateCommand ApplyCommand { get; set; }

    internal object[] AdditionalInfos { get; set; }

    /// <summary>
    /// property to receive the localized info text for this popup.
    /// </summary>
    public string LocalizedInfoText
    {
      get
      {
        // null before the first valid Refresh and after Dispose.
        if (AdditionalInfos == null || AdditionalInfos.Any() == false)
        {
          return null;
        }
        // only index 0 is shown. the whole array is still handed to ClosePopupCommand on apply.
        return AdditionalInfos[0].ToString();
      }
    }
    #endregion

    public override void Dispose()
    {
      base.Dispose();
      AdditionalInfos = null;
    }

    #region relay commands

    /// <summary>
    /// simple can execute method to controll the ApplyCommand condition.
    /// </summary>
    /// <returns></returns>
    protected virtual bool OnApplyCommandCanExecute()
    {
      return true;
    }

    /// <summary>
    /// execute method which closes the popup with the additional infos.
    /// </summary>
    protected virtual async void OnApplyCommandExecute()
    {
      try
      {
        // async void gives callers nothing to await, so failures from closing the popup are caught
        // and logged here. the returned task is awaited only when it is not null.
        if (ClosePopupCommand?.Execute(AdditionalInfos) is { } task)
        {
          await task;
        }
      }
      catch (Exception e)
      {
        GLog.Error(e);
      }
    }

    /// <summary>
    /// refreshing this popup.
    /// </summary>
    /// <param name="additionalInfos">must be an object array which contains the displayname at least at the index 0 position.</param>
    public override void Refresh(object additionalInfos)
    {
      base.Refresh(additionalInfos);

      // anything but a non-empty object array opens the centered error popup and returns early, so
      // the earlier infos and text stay as they were.
      if (additionalInfos is not object[] infos || infos.Any() == false)
      {
        GLog.Error(this, new Exception("the information is not available as object array."));
        ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.Error, PopupAreas.Center, null);
        return;
      }
      AdditionalInfos = infos;
      // the binding re-reads the text only after the new infos are stored.
      RaisePropertyChanged(nameof(LocalizedInfoText));
    }

    #endregion


    #region command handling

    internal override void RegistCommands()
    {
      base.RegistCommands();
      ApplyCommand = new DelegateCommand(OnApplyCommandExecute, OnApplyCommandCanExecute);
    }

    internal override void UnregistCommands()
    {
      base.UnregistCommands();
      // the command is null until RegistCommands runs again.
      ApplyCommand = null;
    }

    #endregion
  }
}
