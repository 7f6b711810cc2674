/*
 * Repairs stored user selections on identification-system devices in a loaded solution graph. It
 * adds missing keys, removes obsolete ones and rewrites the system value for RF1000 readers filed
 * under RF200. The graph is scanned first, and each needed change is queued as a deferred action.
 * The combined action runs them in the order add, remove, replace. Nothing is changed until the
 * caller invokes the returned action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using static Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator.IdentPlantStructureNames.OldKeys;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper
{
	public static class IdentConfiguratorRepairer
	{
		/// <summary>
		/// A key counts as present if any stored key ends with its last segment, whatever prefix it
		/// carries.
		/// </summary>
		private static void AddNewKeys(IEnumerable<Device> devices, ICollection<Action> repairActions)
		{
			foreach (var device in devices)
			{
				if (device.GetProperty("UserSelections") is null)
				{
					continue;
				}

				var userSelectionsPairs = UserSelectionPersistenceHelper.GetUserSelections(device, null).ToList();
				var keys = new List<string>();

				if (!userSelectionsPairs.Any(item => item.Key.EndsWith("AntennaCount")))
				{
					keys.Add("RfidConfigurator.TransponderAndReaderPage.AntennaCount");
				}

				if (!userSelectionsPairs.Any(item => item.Key.EndsWith("ReaderCommunicationType")))
				{
					keys.Add("RfidConfigurator.CommunicationPage.ReaderCommunicationType");
				}

				// An action is queued only for devices with stored selections that miss a key.
				if (keys.Any())
				{
					// The selections are read again when the action runs instead of reusing the
					// pairs scanned here.
					repairActions.Add(() => AddUserSelections(device, UserSelectionPersistenceHelper.GetUserSelections(device, null).ToList(), keys));
				}
			}
		}

		/// <summary>
		/// A device with no stored pairs is left untouched. New keys are appended with null values,
		/// and the list is written back as the formatted property.
		/// </summary>
		private static void AddUserSelections(Device device, List<KeyValuePair<string, string?>> userSelectionsPairs, IEnumerable<string> keys)
		{
			IList<KeyValuePair<string, string?>> selectionsList = userSelectionsPairs ?? new List<KeyValuePair<string, string?>>();
			if (!selectionsList.Any())
			{
				return;
			}

			foreach (var key in keys)
			{
				selectionsList.Add(new(key, null));
			}

			string formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(selectionsList);
			device.SetProperty("UserSelections", formattedUserSelections);
		}

		/// <summary>
		/// Throws when the graph is null or the file version is null or empty; the version is only
		/// checked. Returns null when no device needs a change.
		/// </summary>
		public static Action? MustRepairSolutionGraph(ISolutionGraph graph, string fileVersion)
		{
			ArgumentNullException.ThrowIfNull(graph, nameof(graph));

			if (string.IsNullOrEmpty(fileVersion))
			{
				throw new ArgumentNullException(nameof(fileVersion));
			}

			// Only devices whose product type is among the identification systems are considered.
			var identDevices = graph.GetIdentifiables<Device>()
				.Where(device => IdentificationSystems.All.Contains(device.ProductType))
				.ToList();

			var repairActions = new List<Action>();

			// Each action re-reads the selections when it runs, so later actions build on the
			// property written by earlier ones.
			AddNewKeys(identDevices, repairActions);
			RemoveOldKeys(identDevices, repairActions);
			ReplaceKey(identDevices, repairActions);

			if (!repairActions.Any())
			{
				return null;
			}

			return () =>
			{
				repairActions.ForEach(action => action());
			};
		}


		/// <summary>
		/// Queues a system rewrite for a device whose stored reader article is in the
		/// "ReaderRf1000" group while its stored system is RF200.
		/// </summary>
		private static void ReplaceKey(IEnumerable<Device> identDevices, ICollection<Action> repairActions)
		{
			foreach (var device in identDevices)
			{
				var userSelections = UserSelectionPersistenceHelper.GetUserSelections(device, null).ToList();

				// A missing key yields the default pair, so its value is null.
				var oldSystemsValue = userSelections.FirstOrDefault(k => k.Key == "RfidConfigurator.TransponderAndReaderPage.ReaderMlfb").Value;
				var oldSystemCommunicationType = userSelections.FirstOrDefault(k => k.Key == "RfidConfigurator.PropertiesPage.System").Value;

				if (ServiceLocator.Current.GetInstance<IProductService>().IsMemberOfArticleGroup(oldSystemsValue, "ReaderRf1000") &&
					oldSystemCommunicationType == "RfidConfigurator.PropertiesPage.System.RF200")
				{
					repairActions.Add(() => ReplaceUserSelection(device, UserSelectionPersistenceHelper.GetUserSelections(device, null).ToList()));
				}
			}
		}


		/// <summary>
		/// An empty selection list is left as it is. Otherwise every entry is written back, with
		/// only the system value changed.
		/// </summary>
		private static void ReplaceUserSelection(Device device, IReadOnlyList<KeyValuePair<string, string?>> userSelections)
		{
			if (!userSelections.Any())
			{
				return;
			}

			var selections = ReplaceSystem(userSelections);
			var formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(selections);
			device.SetProperty("UserSelections", formattedUserSelections);
		}

		/// <summary>
		/// Yields entries lazily in their original order, replacing the value of each system entry
		/// with the RF1000 option and passing every other entry through unchanged.
		/// </summary>
		private static IEnumerable<KeyValuePair<string, string?>> ReplaceSystem(IEnumerable<KeyValuePair<string, string?>> selections)
		{
			foreach (var entry in selections)
			{
				if (entry.Key == "RfidConfigurator.PropertiesPage.System")
				{
					yield return new("RfidConfigurator.PropertiesPage.System", "RfidConfigurator.PropertiesPage.System.RF1000");
				}
				else
				{
					yield return entry;
				}
			}
		}

		/// <summary>
		/// Devices without a stored "UserSelections" property are skipped.
		/// </summary>
		private static void RemoveOldKeys(IEnumerable<Device> transponders, ICollection<Action> repairActions)
		{
			foreach (var device in transponders)
			{
				if (device.GetProperty("UserSelections") is not { } selections)
				{
					continue;
				}

				var userSelectionsPairs = UserSelectionPersistenceHelper.GetUserSelections(device, null).ToList();
				// A removal is queued only when a key ends with a whole old key segment, so the new
				// ReaderCommunicationType key does not count as the old CommunicationType key.
				if (userSelectionsPairs.Any(pair => All.Any(key => pair.Key.EndsWith("." + key))))
				{
					repairActions.Add(() => RemoveUserSelections(device, UserSelectionPersistenceHelper.GetUserSelections(device, null).ToList()));
				}
			}
		}

		private static void RemoveUserSelections(IBusinessObject device, IEnumerable<KeyValuePair<string, string?>> userSelectionsPairs)
		{
			// The list passed in by the queued action is edited in place. Any other sequence is
			// treated as empty, so nothing is written.
			IList<KeyValuePair<string, string?>> selectionsList = userSelectionsPairs as IList<KeyValuePair<string, string?>> ?? new List<KeyValuePair<string, string?>>();
			if (!selectionsList.Any())
			{
				return;
			}

			// Removes the first entry ending with each old key as a whole segment; a key with no
			// match removes nothing since the default pair is not in the list.
			foreach (var key in All)
			{
				var selectedItem = selectionsList.FirstOrDefault(item => item.Key.EndsWith("." + key));
				selectionsList.Remove(selectedItem);
			}

			var formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(selectionsList);
			device.SetProperty("UserSelections", formattedUserSelections);
		}
	}
}
