/*
 * Adds a primary-product article to the "MotorModule" container of sizer motor module devices
 * created in a change set. When scans the created devices of
 * MotorModuleDeviceType.SizerDeviceTypeId that are not also in the removed list. It returns true
 * as soon as one has a non-empty OrdNmb_Basetype, an empty or missing "MotorModule" container, and
 * no DoubleMotorModuleConnection. Then walks the same devices and re-tests the same three
 * conditions for each one. For every match it stores one article, built from the hyphenated
 * OrdNmb_Basetype, in that device's container. Then recomputes everything and shares no state with
 * When.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System;
using System.Linq;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
	/// <summary>
	/// When new MM device is created, adds primary
	/// </summary>
	public class MotorModuleCopyPrimaryRule : IGraphManipulationRule
	{
		public string Name => nameof(MotorModuleCopyPrimaryRule);

		#region IGraphManipulationRule

		public bool When(GraphChangeSet changeSet)
		{
			// A null change set has nothing to inspect, so the rule does not fire.
			if (changeSet == null)
			{
				return false;
			}

			// IsDeviceCreated is a quick check before the created and removed lists are filtered.
			if (changeSet.IsDeviceCreated(MotorModuleDeviceType.SizerDeviceTypeId))
			{
				// create and removed devices
				var created = changeSet.CreatedDevices
					.Where(d => d.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString());
				var removed = changeSet.RemovedDevices
					.Where(d => d.Device.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString())
					.Select(d => d.Device);
				// Except drops any device that appears in both lists, using default equality, so a
				// sizer created and removed in the same change set is skipped.
				foreach (var device in created.Except(removed))
				{
					// A missing OrdNmb_Basetype property and an empty or null value both count as
					// "no data".
					var hasDataFromMfLib = device.GetAllProperties().Any(p => p.Key == "OrdNmb_Basetype" && !string.IsNullOrEmpty(p.Value));
					// no mlfb in MM
					var momoContainer = device.GetContainers().FirstOrDefault(c => c.ContainerType == "MotorModule");
					// A missing "MotorModule" container counts the same as one with no articles.
					var momoArtContainerEmpty = momoContainer is null || !momoContainer.GetArticles().Any();
					// no duplicate connection
					var hasDuplicateConnection = new LogicalConnectionWrapper(device, LogicalConnectionGuids.DoubleMotorModuleConnection).HasConnections();
					// All three conditions must hold, and the first matching device ends the scan
					// with true.
					if (hasDataFromMfLib && momoArtContainerEmpty && !hasDuplicateConnection)
					{
						return true;
					}
				}
			}

			return false;
		}

		public void Then(global::Cyravex.Plugin.IGraph graph, GraphChangeSet changeSet)
		{
			// The change set is checked before the graph, so a null change set returns quietly
			// even when the graph is also null, while a null graph alone throws.
			if (changeSet == null)
			{
				return;
			}

			if (graph == null) throw new ArgumentNullException(nameof(graph));
			var createdDevices = changeSet.CreatedDevices
					.Where(d => d.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString());
			var removedDevices = changeSet.RemovedDevices
					.Where(d => d.Device.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString())
					.Select(d => d.Device);

			// This loop walks the created devices that were not also removed, and repeats the
			// conditions checked in When.
			foreach (var device in createdDevices.Except(removedDevices))
			{
				var momoContainer = device.GetContainers().FirstOrDefault(c => c.ContainerType == "MotorModule");
				var momoArtContainerEmpty = momoContainer is null || !momoContainer.GetArticles().Any();
				var hasDataFromMfLib = device.GetAllProperties().Any(p => p.Key == "OrdNmb_Basetype" && !string.IsNullOrEmpty(p.Value));
				var hasDuplicateConnection = new LogicalConnectionWrapper(device, LogicalConnectionGuids.DoubleMotorModuleConnection).HasConnections();
				if (hasDataFromMfLib && momoArtContainerEmpty && !hasDuplicateConnection)
				{
					// The container is fetched from the device returned by graph.GetDevice, not
					// from the change-set device, so the article is written into the graph itself.
					var momoArtCont = graph.GetDevice(device.Id).GetContainers().FirstOrDefault(c => c.ContainerType == "MotorModule");
					// add hyphens to OrdNmb_Basetype
					var ordNoBaseTypeWithHypheens = device.GetProperty("OrdNmb_Basetype");
					// The stored value is passed through AddHyphens before the article is built,
					// and the article is a PrimaryProduct with quantity 1.
					var ordNoBaseType = ArticleWithQuantity.AddHyphens(ordNoBaseTypeWithHypheens);
					var mlfb = new ArticleWithQuantity(ordNoBaseType, ArticleType.PrimaryProduct, 1);

					ArticleSerializationHelper.StoreOneArticleInArticleContainer(momoArtCont, mlfb, false);
				}
			}
		}

		#endregion IGraphManipulationRule
	}
}
