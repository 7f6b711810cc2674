/*
 * Calculates how many secondary sections a linear motor track needs: the maximum traversing
 * distance plus the primary section's active length, less the extension length in the
 * with-extension configuration, is divided into whole sections rounded up. The with-extension
 * configuration then adds 1.5 to that count. Missing primary data, or a section length or
 * traversing distance that is not positive, yields 0.
 */
using Siemens.Sizer.Significance;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductDataLinear;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorCalculationLinear
{
   public class SecondarySectionTracksCalculator
   {
      #region class variables

      private readonly double _maxTraversingDistance;
      private readonly SecondarySectionConfiguration _secondarySectionConfiguration;
      private readonly LinearMotorPrimaryBasicData _primarySectionProductData;
      private readonly double _secondarySectionLength;
      private readonly double _secondarySectionExtLength;

      #endregion

      #region constructor

      public SecondarySectionTracksCalculator(double maxTraversingDistance, SecondarySectionConfiguration secondarySectionConfiguration,
         LinearMotorPrimaryBasicData primarySectionProductData, double secondarySectionLength, double secondarySectionExtLength)
      {
         _maxTraversingDistance = maxTraversingDistance;
         _secondarySectionConfiguration = secondarySectionConfiguration;
         _primarySectionProductData = primarySectionProductData;
         _secondarySectionLength = secondarySectionLength;
         _secondarySectionExtLength = secondarySectionExtLength;
      }      
      #endregion

      #region public functions

      /// <summary>
      /// Get the needed number of secondary sections.
      /// </summary>
      /// <returns>the needed number as double</returns>
      public double CalculateNumberOfSections()
      {
         if (null == _primarySectionProductData)
         {
            return 0.0;
         }
         // These checks return 0 before any division, so a zero section length never reaches
         // CalculateNumberOfNeededSections4Length.
         if (false == Compare.Double.IsGreater(_secondarySectionLength, 0.0))
         {
            return 0.0;
         }
         if (false == Compare.Double.IsGreater(_maxTraversingDistance, 0.0))
         {
            return 0.0;
         }
         double activeLengthPrimarySection = GetActiveLengthPrimarySection(_primarySectionProductData);
         double neededLength4StandardSections = CalculateNeededLength4StandardSections(activeLengthPrimarySection);

         int numberOfNeededSections4StandardSections = CalculateNumberOfNeededSections4Length(neededLength4StandardSections, _secondarySectionLength);
         if (SecondarySectionConfiguration.StandardWithExtension == _secondarySectionConfiguration) // additional Ext-Track
         {
            // E.g. distance 1000, active length 300, extension 200 and section length 250 give
            // 1100 / 250 = 4.4, rounded up to 5, so 6.5 is returned.
            return numberOfNeededSections4StandardSections + 1.5;
         }
         return numberOfNeededSections4StandardSections;
      }
      #endregion

      #region private functions
      /// <summary>
      /// The extension length is subtracted only in the with-extension configuration, with the
      /// result floored at zero; the standard configuration uses the full sum.
      /// </summary>
      private double CalculateNeededLength4StandardSections(double activeLengthPrimarySection)
      {
         var needed = _maxTraversingDistance + activeLengthPrimarySection;
         if (SecondarySectionConfiguration.StandardWithExtension == _secondarySectionConfiguration)
         {
            needed = needed - _secondarySectionExtLength;
            if (Compare.Double.IsLower(needed, 0.0))
            {
               needed = 0.0;
            }
         }
         return needed;
      }
      #endregion
      #region Internal functions

      /// <summary>
      /// Truncating division followed by a remainder check rounds up: length 500 with sections of
      /// 250 gives exactly 2, while 501 gives 3, and a length of zero gives 0.
      /// </summary>
      internal static int CalculateNumberOfNeededSections4Length(double length, double lengthOfOneSection)
      {
         var needed = (int)(length / lengthOfOneSection);
         if (Compare.Double.IsGreater(length - (needed * lengthOfOneSection), 0.0))
         {
            needed++;
         }
         return needed;
      }
      internal static double GetActiveLengthPrimarySection(LinearMotorPrimaryBasicData primarySectionProductData)
      {
         return primarySectionProductData.LengthActive;
      }
      #endregion
   }
}
