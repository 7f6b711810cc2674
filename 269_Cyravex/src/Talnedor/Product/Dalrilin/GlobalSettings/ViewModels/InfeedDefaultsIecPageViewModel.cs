/*
 * Defines the IEC page of default infeed values: system configuration, nominal voltage, frequency
 * and maximum short-circuit rating. It uses the same base constructor arguments as the feeder
 * pages, so it shares their "GlobalSettings" name and icon folder.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
   internal class InfeedDefaultsIecPageViewModel : PageViewModel
   {      
      #region  *** CONSTRUCTORS ***

      public InfeedDefaultsIecPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
         : base(core, compositionModel, "GlobalSettings", "/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/")
      {
      }

      #endregion

      #region  *** PROPERTIES ***      
      
      [UserSelectionTextOption("SystemConfiguration", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel SystemConfigurationOption { get; set; }

      [UserSelectionTextOption("NominalVoltage", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel NominalVoltageOption { get; set; }

      [UserSelectionTextOption("Frequency", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel FrequencyOption { get; set; }
      
      /// <summary>
      /// This is the only double option on these pages. It uses DecimalRange, so it can hold
      /// fractional values, unlike the IntegerRange options on the feeder pages.
      /// </summary>
      [UserSelectionDoubleOption("MaximumShortCircuitRating", DoubleOptionDisplayTypes.DecimalRange)]      
      public DoubleOptionViewModel MaximumShortCircuitRatingOption { get; set; }
      #endregion
   }
}
