/*
 * Stands in for a group that has no business object behind it. Its label is the dummyType key
 * looked up as a Label text through the wizard service, and it always reports itself active and
 * visible.
 */
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;using Cyravex.Base.Services;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
  public class DummyGroupViewModel : GroupViewModel
  {
    private ConfigurationWizardModel _configurationWizardModel;
    private string _dummyType;

    public DummyGroupViewModel(ConfigurationWizardModel configurationWizardModel, string dummyType)
    {
      _configurationWizardModel = configurationWizardModel;
      _dummyType = dummyType;
    }

    public struct DummyTypes
    {
      /// <summary>
      /// Passed as dummyType; the same string serves as the text key for GroupText.
      /// </summary>
      public const string SeparateAssistent = "ConfigurationWizard.Group.SeparateAssistent";
    }

    public string GroupText => _configurationWizardModel.ConfigurationWizardService.GetLocaleText(_dummyType, TextTypes.Label);

    public bool IsGroupActiv => true;

    public bool IsGroupVisible => true;

    public override void Dispose()
    {
      base.Dispose();

      _configurationWizardModel = null;
      _dummyType = null;
    }
  }
}
