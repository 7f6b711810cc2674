/*
 * Defines a settings page of general feeder defaults, built the same way as the IEC and UL pages
 * but with its own set of option keys. The base call takes the core, composition model,
 * "GlobalSettings" name and icon folder. Each property gets its option key and display type only
 * from its attribute. Several keys here do not match their property names, so the attribute
 * string, not the property name, tells you which option a property stands for.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
   internal class FeederDefaultsPageViewModel : PageViewModel
   {      
      #region  *** CONSTRUCTORS ***

      public FeederDefaultsPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
         : base(core, compositionModel, "GlobalSettings", "/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/")
      {
      }

      #endregion

      #region  *** PROPERTIES ***    
      
      /// <summary>
      /// This is the only integer option on the page; its key differs from the "TemperatureInside"
      /// key on the IEC and UL pages.
      /// </summary>
      [UserSelectionIntegerOption("AmbientAirTemperatureInside", NumberOptionDisplayTypes.IntegerRange)]
      public NumberOptionViewModel AmbientAirTemperatureInsideOption { get; set; }

      /// <summary>
      /// The key is "LoadFeederInstallationMethod" although the property is named for a cable
      /// installation method; anything that matches by key needs the exact attribute string.
      /// </summary>
      [UserSelectionTextOption("LoadFeederInstallationMethod", OptionStringDisplayTypes.WrappedLabel)]
      public TextOptionViewModel CableInstallationMethodOption { get; set; }

      /// <summary>
      /// CableTypeOption is keyed "LoadFeederIsolation", not "CableType" as on the IEC page.
      /// </summary>
      [UserSelectionTextOption("LoadFeederIsolation", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel CableTypeOption { get; set; }

      [UserSelectionTextOption("Class", OptionStringDisplayTypes.WrappedLabel)]
      public TextOptionViewModel ClassOption { get; set; }
      
      [UserSelectionTextOption("ConnectionType", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel ConnectionTypeOption { get; set; }

      /// <summary>
      /// Property name and key differ here; any lookup by key must use the attribute string exactly
      /// as written.
      /// </summary>
      [UserSelectionTextOption("ControlCiruitVoltage", OptionStringDisplayTypes.WrappedLabel)] 
      public TextOptionViewModel ControlSupplyVoltageOption { get; set; }

      [UserSelectionTextOption("ControlCircuitVoltageType", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel ControlSupplyVoltageTypeOption { get; set; }

      [UserSelectionTextOption("CoordinationType", OptionStringDisplayTypes.WrappedLabel)]
      public TextOptionViewModel CoordinationTypeOption { get; set; }
      
      /// <summary>
      /// FusedProtection is the only option on these pages shown as a CheckableRadioList instead of
      /// a wrapped label.
      /// </summary>
      [UserSelectionTextOption("FusedProtection", OptionStringDisplayTypes.CheckableRadioList)]
      public TextOptionViewModel FusedProtectionOption { get; set; }

      /// <summary>
      /// The key carries a "LoadFeeder" prefix, unlike the plain "NoOfLoadsInDuct" key on the IEC
      /// and UL pages.
      /// </summary>
      [UserSelectionTextOption("LoadFeederNoOfLoadsInDuct", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel NoOfLoadsInDuctOption { get; set; }
      
      [UserSelectionTextOption("OverloadProtection", OptionStringDisplayTypes.WrappedLabel)]
      public TextOptionViewModel OverloadProtectionOption { get; set; }

      [UserSelectionTextOption("StartType", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel StartTypeOption { get; set; }

      [UserSelectionTextOption("InstallationAltitude", OptionStringDisplayTypes.WrappedLabel)]      
      public TextOptionViewModel InstallationAltitudeOption { get; set; }
      #endregion
   }
}
