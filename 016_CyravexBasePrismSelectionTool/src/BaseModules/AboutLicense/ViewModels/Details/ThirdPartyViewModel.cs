/*
 * Wraps a ThirdPartyInfo for binding and exposes its title, text and acknowledge date as read-only
 * properties.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ValueObjects;
using Cyravex.Plugin;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels.Details
{
  internal class ThirdPartyViewModel : ViewModelBase
  {
    #region Private members
    private readonly ThirdPartyInfo _info;
    #endregion

    #region Constuctors
    /// <summary>
    /// The info is not checked for null, so with a null info each property getter throws.
    /// </summary>
    public ThirdPartyViewModel(ThirdPartyInfo info)
    {
      _info = info;
    }
    #endregion

    #region Public properties
    public DateTime? AcknowledgeDate => _info.Acknowledge;

    public string Text => _info.Text;

    public string Title => _info.Title;
    #endregion
  }
}
