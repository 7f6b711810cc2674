/*
 * Turns the plant configurator's software selections into graph path values. Each entry pairs a
 * graph path string, built as a direct node path to one element, with a one-property dictionary
 * that either marks the element as Selected or sets its numeric Value. The element id comes from
 * looking up an option value name in SoftwareConstants.IdMapping, so fixed names and names read
 * from string options go through the same lookup. CreateGraphPathValuesStep7 joins the STEP 7 and
 * STEP 7 Safety sets, and CreateGraphPathValuesWinCc builds the WinCC set. Each builder fills its
 * own dictionary in a fixed order and pulls in entries yielded lazily by the device type,
 * failsafe, upgrade and license count helpers.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Graph.GraphPathValues;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.XGraph;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
	internal static class GraphPathValueHelper
	{
		/// <summary>
		/// Adds an entry only when the named string option is both visible and has a value, so a
		/// hidden or unset option adds nothing. The option's value is the name looked up in
		/// IdMapping, so every value such an option can hold needs an entry there.
		/// </summary>
		private static void AddGraphPathValueForStringOption( IGraph model, Dictionary<string, IScalarTypeDictionary<string, object>> graphPathValues, string groupName, string optionName )
		{
			var option = SoftwareStructureHelper.GetStringOption( model, groupName, optionName );

			if ( option.Visible && option.HasValue )
			{
				graphPathValues.Add( CreateGraphPathValueForListOptionValue( option.Value ) );
			}
		}

		/// <summary>
		/// Builds the path from a bare GraphElement that carries only the id, so the key depends on
		/// the id alone. The value dictionary always holds exactly one property.
		/// </summary>
		private static KeyValuePair<string, IScalarTypeDictionary<string, object>> CreateGraphPathValue( string id, string propertyName, object propertyValue )
		{
			var element = new GraphElement() { Id = id };
			var gp = new GraphPathFactory<IXGraph, IXNode, IXEdge>().CreateDirectNodeGraphPath( new GraphElementInstanceId( element ) );

			var valueDict = new ScalarTypeDictionary<string, object>();
			valueDict.Add( propertyName, propertyValue );

			return new KeyValuePair<string, IScalarTypeDictionary<string, object>>( gp, valueDict );
		}

		/// <summary>
		/// Looks the value name up in SoftwareConstants.IdMapping and sets Selected to true on that
		/// element, which marks this list option value as chosen.
		/// </summary>
		private static KeyValuePair<string, IScalarTypeDictionary<string, object>> CreateGraphPathValueForListOptionValue( string valueName )
		{
			return CreateGraphPathValue( SoftwareConstants.IdMapping[valueName], "Selected", true );
		}

		/// <summary>
		/// Uses the same lookup as the list variant but stores the count under Value, so the
		/// element carries a number instead of a selection flag.
		/// </summary>
		private static KeyValuePair<string, IScalarTypeDictionary<string, object>> CreateGraphPathValueForNumberOption( string valueName, int count )
		{
			return CreateGraphPathValue( SoftwareConstants.IdMapping[valueName], "Value",  count  );
		}


		/// <summary>
		/// Both sets are built right away as dictionaries when the arguments are evaluated; Concat
		/// only chains them, with the Step 7 entries before the Safety entries.
		/// </summary>
		public static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> CreateGraphPathValuesStep7( IGraph model )
		{
			return GetGraphPathValuesForStep7( model ).Concat( GetGraphPathValuesForStep7Safety( model ) );
		}

		public static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> CreateGraphPathValuesWinCc( IGraph model, IProductService productService )
		{
			var graphPathValues = new Dictionary<string, IScalarTypeDictionary<string, object>>();

			// The comfort and basic panel checks are independent, so one model can add both panel
			// entries, either one, or neither.
			if ( PanelStructureHelper.HasComfortPanels( model, productService ) )
			{
				graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.ComfortPanels" ) );
			}

			if ( PanelStructureHelper.HasBasicPanels( model, productService ) )
			{
				graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.BasicPanels2ndGen" ) );
			}

			// The ES entry is added regardless of which panels were found.
			graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCESRTOptionen.ES") );

			// The upgrade and license entries come from an iterator, so they are read from the
			// model only when AddRange enumerates them here.
			graphPathValues.AddRange( GetGraphPathValuesForUpgradeAndLicenseCountWinCc( model ) );

			AddGraphPathValueForStringOption( model, graphPathValues, "WinCc", "WinCcCurrentSoftware" );
			AddGraphPathValueForStringOption( model, graphPathValues, "WinCc", "WinCcCurrentEdition" );
			AddGraphPathValueForStringOption( model, graphPathValues, "WinCc", "WinCcCurrentVersion" );
			AddGraphPathValueForStringOption( model, graphPathValues, "WinCc", "WinCcDeliveryType" );

			// This closing entry is added on every WinCC call, after all conditional entries.
			graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.WinCCV20.ESSUS.Auswahl.keinSUS" ) );

			return graphPathValues;
		}

		/// <summary>
		/// Because this is an iterator, nothing is read from the model until the caller enumerates
		/// it. An unrecognized device type yields no CPU entry, but one failsafe entry is always
		/// yielded, so the sequence has one or two items. For example, S7_1200 with failsafe
		/// selected gives the Controller-1200 entry followed by the F-CPUJA entry.
		/// </summary>
		private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesForDeviceTypeAndFailsafeStep7( IGraph model )
		{
			string selectedDeviceType = StructureHelper.GetSelectedControlDeviceType( model );

			switch ( selectedDeviceType )
			{
				case "S7_1200":
					yield return CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-1200" );
					break;
				case "S7_1500":
					yield return CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-1500" );
					break;
				case "S7_1500_Software_Controller":
					yield return CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V13.STEP7CPUTypauswahl.Controller-1500SW" );
					break;
			}

			if ( StructureHelper.IsFailsafeSelected( model ) )
			{
				yield return CreateGraphPathValueForListOptionValue( "PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUJA" );
			}
			else
			{
				yield return CreateGraphPathValueForListOptionValue( "PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUNEIN" );
			}
		}

		/// <summary>
		/// Entries are inserted in this order: device type and failsafe, upgrade and license count,
		/// the four string options, the conditional version entry, delivery type, then the closing
		/// entry.
		/// </summary>
		private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesForStep7( IGraph model )
		{
			var graphPathValues = new Dictionary<string, IScalarTypeDictionary<string, object>>();

			graphPathValues.AddRange( GetGraphPathValuesForDeviceTypeAndFailsafeStep7( model ) );

			graphPathValues.AddRange( GetGraphPathValuesForUpgradeAndLicenseCountStep7( model ) );

			AddGraphPathValueForStringOption( model, graphPathValues, "Step7", "Step7CurrentSoftware" );
			AddGraphPathValueForStringOption( model, graphPathValues, "Step7", "Step7CurrentEdition" );
			AddGraphPathValueForStringOption( model, graphPathValues, "Step7", "Step7CurrentVersion" );
			AddGraphPathValueForStringOption( model, graphPathValues, "Step7", "Step7SusExisting" );

			var versionOption = SoftwareStructureHelper.GetVersionOptionStep7( model );
			// Only this one source version adds the extra entry; any other value skips it.
			if ( versionOption.ValueIsEqualTo( "ConfigurationWizard.Software.STEP7V15.UpgradeES.UrsprungsSWVersionV5.V5455" ) )
			{
				graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionV5SUSvorhanden.NeinNUS" ) );
			}

			AddGraphPathValueForStringOption( model, graphPathValues, "Step7", "Step7DeliveryType" );

			graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V20.SUSES.Auswahl.keinSUS" ) );

			return graphPathValues;
		}

		private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesForStep7Safety( IGraph model )
		{
			var graphPathValues = new Dictionary<string, IScalarTypeDictionary<string, object>>();
			// ValueIsEqualTo(true) treats an unset option the same as false, and a hidden option
			// counts as unset, so the "not present" branch is the default.
			var alreadyInUseSafetyOption = SoftwareStructureHelper.GetAlreadyInUseOptionStep7Safety( model );
			bool alreadyInUseSafety = alreadyInUseSafetyOption.Visible && alreadyInUseSafetyOption.ValueIsEqualTo( true );
			if ( alreadyInUseSafety )
			{
				graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V20.Safety.Safetyvorhanden.Ja" ) );
			}
			else
			{
				graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V20.Safety.Safetyvorhanden.Nein" ) );
			}

			AddGraphPathValueForStringOption( model, graphPathValues, "Step7Safety", "Step7SafetyCurrentVersion" );
			AddGraphPathValueForStringOption( model, graphPathValues, "Step7Safety", "Step7SafetyDeliveryType" );

			// The safety license count is added as a numeric Value only when its option is visible
			// and set.
			var licenseCountOption = SoftwareStructureHelper.GetLicenseCountOptionStep7Safety( model );
			if ( licenseCountOption.Visible && licenseCountOption.HasValue )
			{
				graphPathValues.Add( CreateGraphPathValueForNumberOption( "ConfigurationWizard.Software.STEP7V20.Safety.AnzahlLizenzenSafety", licenseCountOption.Value ) );
			}

			// Reuses the flag computed above, so this entry only ever accompanies the Ja entry.
			if ( alreadyInUseSafety )
			{
				graphPathValues.Add( CreateGraphPathValueForListOptionValue( "PlantConfiguration.Software.STEP7V13.SafetyAdvanced.UrsprungsSWSafety.Old1500" ) );
			}

			// Both NotDistributed entries are added whatever the model holds.
			graphPathValues.Add( CreateGraphPathValueForListOptionValue( "PlantConfiguration.Software.STEP7V13.SafetyAdvanced.SafetyType.NotDistributed1200" ) );
			graphPathValues.Add( CreateGraphPathValueForListOptionValue( "PlantConfiguration.Software.STEP7V13.SafetyAdvanced.SafetyType.NotDistributed1500" ) );

			graphPathValues.Add( CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V20.Safety.SUSLieferform.keinSUS" ) );

			return graphPathValues;
		}

		/// <summary>
		/// The in-use flag comes from ValueIsEqualTo(true) alone, while the license count needs
		/// both Visible and HasValue. The result is two entries when in use or one when not, plus
		/// one count entry when the count is available, sent to the upgrade or the new element
		/// depending on the branch. For example, in use with a count of 3 yields three items, the
		/// last with Value 3.
		/// </summary>
		private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesForUpgradeAndLicenseCountStep7( IGraph model )
		{
			bool alreadyInUse = SoftwareStructureHelper.GetAlreadyInUseOptionStep7( model ).ValueIsEqualTo( true );
			var licenseCount = SoftwareStructureHelper.GetLicenseCountOptionStep7( model );
			bool hasLicenseCount = licenseCount.Visible && licenseCount.HasValue;

			if ( alreadyInUse )
			{
				yield return CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V20.STEP7V20.STEP7vorhanden.vorhanden" );
				yield return CreateGraphPathValueForListOptionValue( "PlantConfiguration.Software.STEP7V14.STEP7V14.AuswahlKonfiguration.STEP7" );
				if ( hasLicenseCount )
				{
					yield return CreateGraphPathValueForNumberOption( "ConfigurationWizard.Software.STEP7V20.UpgradeES.AnzahlLizenzen", licenseCount.Value );
				}
			}
			else
			{
				yield return CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.STEP7V20.STEP7V20.STEP7vorhanden.nichtvorhanden" );
				if ( hasLicenseCount )
				{
					yield return CreateGraphPathValueForNumberOption( "ConfigurationWizard.Software.STEP7V20.NeuES.AnzahlLizenzen", licenseCount.Value );
				}
			}
		}

		/// <summary>
		/// Follows the same shape as the Step 7 variant but without its extra configuration entry,
		/// so it yields one or two items. For example, not in use with no visible count yields only
		/// the nichtvorhanden entry.
		/// </summary>
		private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesForUpgradeAndLicenseCountWinCc( IGraph model )
		{
			bool alreadyInUse = SoftwareStructureHelper.GetAlreadyInUseOptionWinCc( model ).ValueIsEqualTo( true );
			var licenseCount = SoftwareStructureHelper.GetLicenseCountOptionWinCc( model );
			bool hasLicenseCount = licenseCount.Visible && licenseCount.HasValue;

			if ( alreadyInUse )
			{
				yield return CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCvorhanden.vorhanden" );
				if ( hasLicenseCount )
				{
					yield return CreateGraphPathValueForNumberOption( "ConfigurationWizard.Software.WinCCV20.ESUpgrade.AnzahlLizenzen", licenseCount.Value );
				}
			}
			else
			{
				yield return CreateGraphPathValueForListOptionValue( "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCvorhanden.nichtvorhanden" );
				if ( hasLicenseCount )
				{
					yield return CreateGraphPathValueForNumberOption( "ConfigurationWizard.Software.WinCCV20.ESNeu.AnzahlLizenzen", licenseCount.Value );
				}
			}
		}
	}
}
