/*
 * Immutable record of one third-party entry: its title, its text and an optional acknowledge date.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ValueObjects
{
  public class ThirdPartyInfo
  {
    #region ThirdPartyInfo
    public ThirdPartyInfo(string title, string text, DateTime? acknowledge)
    {
      Title = title;
      Text = text;
      Acknowledge = acknowledge;
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Null when the entry carries no acknowledge date.
    /// </summary>
    public DateTime? Acknowledge { get; }

    public string Text { get; }

    public string Title { get; }

    #endregion
  }
}
