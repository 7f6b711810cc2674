/*
 * Carries the image size for a help entry and, depending on which constructor is used, either a
 * link or a tooltip text; the member that is not supplied stays null.
 */
using System;

namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class HelpText
  {
    public HelpText(int helptextImageWidth, int helptextImageHeight)
    {
      ImageWidth = helptextImageWidth;
      ImageHeight = helptextImageHeight;
    }

    public HelpText(int helptextImageWidth, int helptextImageHeight, Uri helptextUri) :
      this(helptextImageWidth, helptextImageHeight)
    {
      HelpUri = helptextUri;
    }

    public HelpText(int helptextImageWidth, int helptextImageHeight, string helptextTooltip) :
      this(helptextImageWidth, helptextImageHeight)
    {
      HelpTooltip = helptextTooltip;
    }

    public int ImageWidth { get; }
    public int ImageHeight { get; }
    public Uri HelpUri { get; }
    public string HelpTooltip { get; }
  }
}
