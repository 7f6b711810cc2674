/*
 * Answers whether a given connection type is selected on the communication page of the
 * configurator's user-selection graph, and holds string tables that pair properties-page
 * communication types with group names and list non-module connection options. Both checks read
 * the same connection-type option and compare its stored value with a fixed option key.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper
{
	internal static class CommunicationTypeHelper
	{
		/// <summary>
		/// Returns false when no connection type has been chosen, so an empty option never counts
		/// as a match.
		/// </summary>
		public static bool IsCommunicationModuleTypeSelected(IGraph model)
		{
			var communicationType = CommonStructureHelper.GetConnectionTypeOption(model);
			return
				communicationType.HasValue &&
				communicationType.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule");
		}

		/// <summary>
		/// Works like the module check but matches the IO-Link master option, so at most one of the
		/// two checks is true at a time.
		/// </summary>
		public static bool IsIoLinkCommunicationTypeSelected(IGraph model)
		{
			var communicationType = CommonStructureHelper.GetConnectionTypeOption(model);
			return
				communicationType.HasValue &&
				communicationType.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.SiemensIoLinkMaster");
		}

		/// <summary>
		/// Each key is a communication-type option; its value is the group name paired with it,
		/// formed by prefixing "ConnectableTo_" to the final segment of the key.
		/// </summary>
		private static readonly IDictionary<string, string> CommunicationTypeToSpecialGroupMapping =
			new Dictionary<string, string>
			{
				["RfidConfigurator.PropertiesPage.CommunicationType.S71200"] = "ConnectableTo_S71200",
				["RfidConfigurator.PropertiesPage.CommunicationType.S7400"] = "ConnectableTo_S7400",
				["RfidConfigurator.PropertiesPage.CommunicationType.S7300"] = "ConnectableTo_S7300",
				["RfidConfigurator.PropertiesPage.CommunicationType.S71500"] = "ConnectableTo_S71500",
				["RfidConfigurator.PropertiesPage.CommunicationType.Et200Pro"] = "ConnectableTo_Et200Pro",
				["RfidConfigurator.PropertiesPage.CommunicationType.Profibus"] = "ConnectableTo_Profibus",
				["RfidConfigurator.PropertiesPage.CommunicationType.Profinet"] = "ConnectableTo_Profinet",
				["RfidConfigurator.PropertiesPage.CommunicationType.EthernetTcpIp"] = "ConnectableTo_EthernetTcpIp",
				["RfidConfigurator.PropertiesPage.CommunicationType.Other"] = "ConnectableTo_Other"
			};

		/// <summary>
		/// Holds the option keys for connections over a non-module path, namely a foreign IO-Link
		/// master or one of the RS-232 and RS-422 variants.
		/// </summary>
		private static readonly IEnumerable<string> NonModuleConnectionTypesForOther = new List<string>
		{
			"RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster",
			"RfidConfigurator.CommunicationPage.NonModuleConnection.Rs232",
			"RfidConfigurator.CommunicationPage.NonModuleConnection.Rs232Ascii",
			"RfidConfigurator.CommunicationPage.NonModuleConnection.Rs232Rs422"
		};
	}
}
