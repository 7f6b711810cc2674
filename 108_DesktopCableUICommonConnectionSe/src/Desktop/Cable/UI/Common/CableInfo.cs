/*
 * Read-only record of one cable for display: whether it is selected, its cable and info texts, its
 * length, and whether it is a trailing-chain cable.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Common
{
   public class CableInfo
   {
      public CableInfo(bool isCableSelected, string cableText, string infoText, NumericOutputValue length, bool isTrailChainCable)
      {
         IsCableSelected = isCableSelected;
         CableText = cableText;
         InfoText = infoText;
         Length = length;
         IsTrailChainCable = isTrailChainCable;
      }

       public bool IsCableSelected { get; }

       public string CableText { get; }

       public string InfoText { get; }

       public NumericOutputValue Length { get; }

       public bool IsTrailChainCable { get; }
   }
}
