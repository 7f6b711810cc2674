/*
 * Defines the UL settings page of default feeder values. It shares the constructor pattern and
 * most option keys with the IEC page, but adds ConstructionType and MaximumTerminalTemperature and
 * leaves out protection type, trip class, installation method and cable type. The attributes alone
 * decide each option's key and display type, and the properties stay unset until assigned from
 * outside.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
   internal class FeederDefaultsUlPageViewModel : PageViewModel
   {      
      #region  *** CONSTRUCTORS ***

      public FeederDefaultsUlPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
         : base(core, compositionModel, "GlobalSettings", "/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/")
      {
      }

      #endregion

      #region  *** PROPERTIES ***      
      
      [UserSelectionTextOption("StartType", OptionStringDisplayTypes.WrappedLabel)]
      public TextOptionViewModel StartTypeOption { get; set; }

      /// <summary>
      /// ConstructionType appears on no other feeder page shown here.
      /// </summary>
      [UserSelectionTextOption("ConstructionType", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel ConstructionTypeOption { get; set; }

      [UserSelectionTextOption("OverloadProtection", OptionStringDisplayTypes.WrappedLabel)]
      public TextOptionViewModel OverloadProtectionOption { get; set; }

      [UserSelectionTextOption("CoordinationType", OptionStringDisplayTypes.WrappedLabel)]
      public TextOptionViewModel CoordinationTypeOption { get; set; }
      
      [UserSelectionTextOption("ControlCircuitVoltageType", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel ControlCircuitVoltageTypeOption { get; set; }

      [UserSelectionTextOption("ControlCircuitVoltage", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel ControlCircuitVoltageOption { get; set; }

      [UserSelectionTextOption("ConnectionType", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel ConnectionTypeOption { get; set; }

      [UserSelectionTextOption("InstallationAltitude", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel InstallationAltitudeOption { get; set; }

      [UserSelectionIntegerOption("TemperatureInside", NumberOptionDisplayTypes.IntegerRange)]
      public NumberOptionViewModel TemperatureInsideOption { get; set; }

      /// <summary>
      /// NoOfLoadsInDuct is an integer range on this page but a wrapped-label text option on the
      /// IEC page, so code that reads it must expect a NumberOptionViewModel here.
      /// </summary>
      [UserSelectionIntegerOption("NoOfLoadsInDuct", NumberOptionDisplayTypes.IntegerRange)]      
      public NumberOptionViewModel NoOfLoadsInDuctOption { get; set; }      

      /// <summary>
      /// MaximumTerminalTemperature is a text option even though TemperatureInside above is
      /// numeric.
      /// </summary>
      [UserSelectionTextOption("MaximumTerminalTemperature", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel MaximumTerminalTemperatureOption { get; set; }
      #endregion
   }
}
