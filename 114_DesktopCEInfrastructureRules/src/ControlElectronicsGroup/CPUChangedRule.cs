using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;

using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup
{
	/// <summary>
	/// Rule which gets triggered when a CPU gets added or removed.
	/// </summary>
	public class CPUChangedRule : IGraphManipulationRule
	{
		private readonly IProject _project;
		private readonly ICPUDataProvider _cpuData;
		private IList<string> _supportedCPUs;
		/// <summary>
		/// The supported order-number list is fetched once, on first use, and cached for the rule's
		/// lifetime, so a change to the provider's list after that is not seen.
		/// </summary>
		private IList<string> SupportedCPUs
		{
			get
			{
				if (_supportedCPUs == null)
				{
					_supportedCPUs = _cpuData.GetSupportedCPUsMLFB();
				}
				return _supportedCPUs;
			}
		}

		public string Name { get { return GetType().Name; } }
		private readonly string MotionEnabledProperty = "MotionEnabled";

		public CPUChangedRule(IProject project, ICPUDataProvider cpuData)
		{
			_project = project;
			_cpuData = cpuData;
		}

		/// <summary>
		/// Fires for created or removed articles whose order number matches a supported CPU
		/// pattern, or for any device change of the MotionEnabled property; never while a project
		/// is loading.
		/// </summary>
		public bool When(GraphChangeSet changeSet)
		{
			if (changeSet == null)
				return false;

			if (changeSet.IsProjectLoading())
				return false;

			return changeSet.CreatedArticles.Any(x => 
			                                     		SupportedCPUs.Any(y => 
			                                     		                  MatchOrderNumbersWithQuestionMark(y, ArticleWithQuantity.RemoveHyphens(x.Mlfb)))) ||
				changeSet.RemovedArticles.Any(x => 
				                              SupportedCPUs.Any(y => 
				                                                MatchOrderNumbersWithQuestionMark(y, ArticleWithQuantity.RemoveHyphens(x.Article.Mlfb)))) ||
				changeSet.DeviceChanges.Any(x => x.PropertyName == MotionEnabledProperty);
				                                    
		}

		public void Then(IGraph graph, GraphChangeSet changeSet)
		{
			if (changeSet == null)
				return;

            var createdArticles = changeSet.CreatedArticles.Where(x =>
                                                                  SupportedCPUs.Any(y =>
                                                                                    MatchOrderNumbersWithQuestionMark(y, ArticleWithQuantity.RemoveHyphens(x.Mlfb))));
            var removedArticles = changeSet.RemovedArticles.Where(x =>
                                                                  SupportedCPUs.Any(y =>
                                                                                    MatchOrderNumbersWithQuestionMark(y, ArticleWithQuantity.RemoveHyphens(x.Article.Mlfb))));

            // A MotionEnabled change takes priority: when it is present, created and removed CPUs
            // in the same change set are not handled.
            var motionEnabledChanged = changeSet.DeviceChanges.Any(x => x.PropertyName == MotionEnabledProperty);

			var removedConnections = changeSet.RemovedLogicalConnections
				.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.ControlElectronicsCPUConnection);

			var createdConnections = changeSet.CreatedLogicalConnections
				.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.ControlElectronicsCPUConnection);

			if (motionEnabledChanged)
			{
				HandleMotionEnabledPropertyChange(graph, changeSet);
			}
            else if (createdArticles.Any() || removedArticles.Any())
            {
                // Removals are handled only when no supported CPU was created in the same change
                // set; if both occur, only the assignment runs.
                if (!createdArticles.Any())
                {
                    UnassignCPU(graph, changeSet.RemovedGroups, changeSet.RemovedDevices, removedConnections);
                }
                else
                {
                    AssignCPU(graph, createdArticles, createdConnections);
                }
            }
		}
		
		/// <summary>
		/// Compare two order numbers were the question mark stands for any
		/// character.
		/// </summary>
		/// <param name="client">The client document's order number where the question mark may be used</param>
		/// <param name="db">The database's order number</param>
		/// <returns>wether or not the order numbers match</returns>
		private bool MatchOrderNumbersWithQuestionMark(string client, string db)
		{
			// The argument order is swapped on purpose: the supported pattern is the side whose
			// '?' matches anything, and the article number is the side whose '.' matches anything.
			return MatchOrderNumbersTolerant(db, client);
		}

		/// <summary>
		/// compare order number that has a . and one with question marks acordingly (for removal and adding)
		/// </summary>
		/// <param name="orderNumberDot">Order number with dots</param>
		/// <param name="orderNumberQuestion">Order number with question marks</param>
		/// <returns></returns>
		private bool MatchOrderNumbersTolerant(string orderNumberDot , string orderNumberQuestion)
		{
			const char questionMark = '?';
			const char dot = '.';

			if (string.IsNullOrEmpty(orderNumberDot) && string.IsNullOrEmpty(orderNumberQuestion))
				return true;
			if (string.IsNullOrEmpty(orderNumberDot) || string.IsNullOrEmpty(orderNumberQuestion))
				return false;
			if (orderNumberDot.Length != orderNumberQuestion.Length)
				return false;

			for (int i = 0; i < orderNumberDot.Length; i++)
			{
				// A character fails only if it differs and neither the '?' on the pattern side nor
				// the '.' on the other side excuses it.
				if (orderNumberDot[i] != orderNumberQuestion[i] && orderNumberQuestion[i] != questionMark && orderNumberDot[i] != dot)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the CE Control Electronics Id
		/// </summary>
		/// <param name="cpuDevice">The CPU device</param>
		/// <returns>The Id form the CE control electronics group</returns>
		private string GetControlElectronicsId(IReadOnlyDevice cpuDevice)
		{
			// Returns null when the CPU has no control-electronics connection; when there are
			// several, the source of the first one is used.
			if (cpuDevice == null || !cpuDevice.GetLogicalConnections(LogicalConnectionGuids.ControlElectronicsCPUConnection).Any())
			{
				return null;
			}

			return cpuDevice.GetLogicalConnections(LogicalConnectionGuids.ControlElectronicsCPUConnection).FirstOrDefault().Source.Id;
		}

		private void HandleMotionEnabledPropertyChange(IGraph graph, GraphChangeSet changeSet)
		{
			// get device change that has changed MotionEnabled property
			var cpu = changeSet.DeviceChanges.FirstOrDefault(x => x.PropertyName == MotionEnabledProperty)?.Device;
			string ceId = GetControlElectronicsId(cpu);
			
			if (string.IsNullOrEmpty(ceId))
				return;

			// The CPU is always unassigned here, whichever way the property changed.
			_project.ControlElectronics.UnassignCpuFromMotionControlInRule(graph, ceId);
		}

		/// <summary>
		/// Assigns a CPU to the Control Electronic device
		/// </summary>
		/// <param name="graph">The graph to perform the operations</param>
		/// <param name="createdArticles">The created articles to insert</param>
        /// <param name="createdConnections">The created connections</param>
		private void AssignCPU(IGraph graph, IEnumerable<IReadOnlyArticle> createdArticles, IEnumerable<ILogicalConnection> createdConnections)
		{
			// CPUs whose control-electronics connection was created in this same change set are
			// skipped below.
			var createdDevices = createdConnections.Select(x => x.Target as IReadOnlyDevice);
			foreach (var article in createdArticles)
			{
				// This comparison calls GetDevice on the article before the null-conditional check
				// on the next line.
				if (createdDevices.Any(x => x.Id == article.GetDevice().Id))
					continue;

				var createdCPU = article?.GetDevice();
				
				string ceId = GetControlElectronicsId(createdCPU);

				if (string.IsNullOrEmpty(ceId))
					continue;

				// cpuInfo is null when no motion controller has the CPU's id, and it is passed on
				// as is.
				var cpuInfo = _project.GetMotionControllers().FirstOrDefault(x => x.MotionControlID == createdCPU.Id);
				_project.ControlElectronics.AssignCpuToMotionControlInRule(graph, ceId, cpuInfo);
			}
		}

		/// <summary>
		/// Unassigns a CPU from the Control Electronic device
		/// </summary>
		/// <param name="graph">The graph to perform the operations</param>
		/// <param name="removedGroups">The removed groups</param>
		/// <param name="removedDevices">The removed devices</param>
		/// <param name="removedConnections">The removed connections</param>
		private void UnassignCPU(IGraph graph, IEnumerable<GroupRemoval> removedGroups, IEnumerable<DeviceRemoval> removedDevices, IEnumerable<ILogicalConnection> removedConnections)
		{
			foreach (var connection in removedConnections)
			{
				var source = connection.Source;
				var controlElectronicsGroup = source as IReadOnlyExtensibleGroup;

				// check if the control electronics group is not removed
				if (controlElectronicsGroup == null || removedGroups.Any(x => x.Group.Id == controlElectronicsGroup.Id) 
					|| removedDevices.All(x => x.Device.Id != connection.Target.Id) ||
				    string.IsNullOrEmpty(controlElectronicsGroup.GetProperty("CpuOrderNumber")))
				{
					continue;
				}

				_project.ControlElectronics.UnassignCpuFromMotionControlInRule(graph, controlElectronicsGroup.Id);
			}
		}
	}
}
