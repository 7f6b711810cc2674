/*
 * Looks up fixed disclaimer texts by their text keys through the given text component. Each method
 * takes that component as a parameter, so the class holds no state.
 */
using Cyravex.Base.Text;
using System.Linq;
using System.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core
{
    public static class LicenseFilesHelper
    {
      #region Constants

      /// <summary>
      /// These constants are text keys passed to GetText, not the displayed texts themselves.
      /// </summary>
      private const string Disclaimer4 = "PDF.EXP.DIS4";
      private const string Disclaimer6 = "PDF.EXP.DISsecurity";
      private const string Disclaimer7 = "PDF.EXP.ForeignProduct";
	  private const string Disclaimer8 = "About.Tst.LegalNotice.Protections";
      public const string Path = @"\";
      #endregion

      #region Methods

      /// <summary>
      /// Builds the result through a StringBuilder from the single key, so any keys appended here
      /// later would join with no separator.
      /// </summary>
      public static string GetDisclaimer(ITextAppComponent textService)
      {
        var sb = new StringBuilder();
        sb.Append(textService.GetText(Disclaimer4));

        return sb.ToString();
      }

      public static string GetForeignProductDisclaimer(ITextAppComponent textService)
      {
        return textService.GetText(Disclaimer7);
      }

	  public static string GetLegalNoticeDisclaimer(ITextAppComponent textService)
      {
        return textService.GetText(Disclaimer8);
      }
	  
      public static string GetSecurityDisclaimer(ITextAppComponent textService)
      {
        return textService.GetText(Disclaimer6);
      }
    }
    #endregion
}
