/*
 * Moves the primary article of a removed sizer motor module onto the device at the other end of
 * its DoubleMotorModuleConnection. When returns true for the first removed sizer that meets three
 * conditions. It must have a non-empty OrdNmb_Basetype, an article removed from its removed
 * "MotorModule" container, and a removed DoubleMotorModuleConnection whose source is that device.
 * Then handles each removed sizer: it takes the first article removed from that container and
 * follows the removed connection to its target. If the target is still in the graph, it rebuilds
 * the target's "MotorModule" ArticleConfig as a Single configuration from that article's Mlfb.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System;
using System.Linq;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
	/// <summary>
	/// When MM device is removed removes primary
	/// </summary>
	public class MotorModuleDeletePrimaryRule : IGraphManipulationRule
	{
		public string Name => nameof(MotorModuleDeletePrimaryRule);

		#region IGraphManipulationRule

		public bool When(GraphChangeSet changeSet)
		{
			if (changeSet == null)
			{
				return false;
			}
			if (changeSet.IsDeviceRemoved(MotorModuleDeviceType.SizerDeviceTypeId))
			{
				var momo = changeSet.RemovedDevices
					.Where(d => d.Device.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString())
					.Select(d => d.Device);
				foreach (var device in momo)
				{
					var hasDataFromMfLib = device.GetAllProperties().Any(p => p.Key == "OrdNmb_Basetype" && !string.IsNullOrEmpty(p.Value));
					// The device's "MotorModule" container is found among the removed article
					// containers by owning device id and container type, giving null when there is
					// none.
					var momoContainerId = changeSet.RemovedArticleContainers
						.Where(c => c?.Device?.Id == device.Id && c?.ArticleContainer.ContainerType == "MotorModule")
						.Select(c => c.ArticleContainer)
						.FirstOrDefault()?.Id;

					var hasArticleInMoMo = changeSet.RemovedArticles.Any(a => a.ArticleContainer?.Id == momoContainerId);

					// Only a connection removed in this change set with this device as its source
					// counts.
					var hasDuplicateConnection = changeSet.RemovedLogicalConnections.Any(c => c.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection && c.Source.Id == device.Id);
					if (hasDataFromMfLib && hasArticleInMoMo && hasDuplicateConnection)
					{
						return true;
					}
				}
			}

			return false;
		}

		public void Then(global::Cyravex.Plugin.IGraph graph, GraphChangeSet changeSet)
		{
			if (changeSet == null)
			{
				return;
			}

			if (graph == null) throw new ArgumentNullException(nameof(graph));
			var momo = changeSet.RemovedDevices
					.Where(d => d.Device.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString())
					.Select(d => d.Device);

			foreach (var device in momo)
			{
				// momo container id
				var momoContainerId = changeSet.RemovedArticleContainers
					.Where(c => c.Device?.Id == device.Id && c.ArticleContainer.ContainerType == "MotorModule")
					.Select(c => c.ArticleContainer)
					.FirstOrDefault()?.Id;

				// preselect mlfb
				var selectedMlfb = changeSet.RemovedArticles.FirstOrDefault(a => a.ArticleContainer?.Id == momoContainerId)?.Article;

				// Without a removed article from the container there is nothing to carry over, so
				// this device is skipped.
				if (selectedMlfb != null)
				{
					// target device id
					var targetDeviceId = changeSet.RemovedLogicalConnections.FirstOrDefault(lc =>
						lc.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection
						&& lc.Source.Id == device.Id)
					?.Target.Id;

					// The target id comes from the first removed DoubleMotorModuleConnection with
					// this device as source, so the target can be reached only through the change
					// set.
					if (targetDeviceId is not null)
					{
						var targetDevice = graph.GetDevice(targetDeviceId);
						// The target may no longer exist in the graph, in which case nothing is
						// changed.
						if (targetDevice != null)
						{
							// additional contents
							var artConf = new ArticleConfig("MotorModule");
							// Restore loads the target's current configuration, so that the
							// "AdditionalConfiguration" entry already on the target can be carried
							// into the new configuration.
							artConf.Restore(targetDevice);
							var additionalContent = artConf.Config.FirstOrDefault(s => s.ContainerType == "AdditionalConfiguration");

							var additionalCont = MotorModuleArticleHelper.CreateSeparatedArticleConfig(selectedMlfb.Mlfb, MotorModuleType.Single, additionalContent);
							// CreateChanges has to run before StoreChanges, which writes the
							// result back to the target device.
							artConf.CreateChanges(additionalCont);
							artConf.StoreChanges(targetDevice);
						}
					}
				}
			}
		}

		#endregion IGraphManipulationRule
	}
}
