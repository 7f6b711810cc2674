/*
 * Abstract base for factories that turn a backend requirements model into a three-column UI
 * requirements model. Subclasses implement GetRequirementsData and can use the two protected
 * helpers to build numeric output values. Each helper returns an empty value when requirements are
 * not available, so the UI can show blanks instead of stale numbers.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.Common.Models;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Converter.UI.Frontend.Common.Models
{
   public abstract class BaseRequirementFactory: IConverterAppRequirementFactory
   {
      protected BaseRequirementFactory()
      {
      }
      public abstract RequirementsModelUI GetRequirementsData(BaseRequirementsModel requirementsModel);
      /// <summary>
      /// Created once per factory instance by the field initializer and shared by every
      /// GetPowerValue call on that instance.
      /// </summary>
      private readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();

      /// <summary>
      /// The input is treated as kilowatts and converted to watts before it is wrapped in the power
      /// unit group, so 1.5 becomes 1500.
      /// </summary>
      protected NumericOutputValue GetPowerValue(double value, bool requirementsAreAvailable) => !requirementsAreAvailable ?
                                                                                                   new NumericOutputValue() :
                                                                                                   new NumericOutputValue(_unitConverter.Convert(value, UnitId.KILOWATT, UnitId.WATT),
                                                                                                                          UnitGroupId.POWER);
      /// <summary>
      /// A null current is passed through unchanged, with no unit conversion.
      /// </summary>
      protected NumericOutputValue GetCurrentValue(double? value, bool requirementsAreAvailable) => !requirementsAreAvailable ?
                                                                                                    new NumericOutputValue() :
                                                                                                    new NumericOutputValue(value, UnitGroupId.CURRENT);
   }
}
