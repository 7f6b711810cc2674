/*
 * Collects the accessory article numbers that fit a selected reader, and works out which
 * communication device the reader is linked to. Accessories come from three sources, merged in
 * this order: articles tied directly to the reader, accessories for the chosen communication
 * module, and accessories for the chosen non-module connection. For code-reader systems, the
 * module and connection choices come from the communication page options in the model. For other
 * system types, they come from the linked IdentCommunication device and its user selections. The
 * result is built lazily and without duplicates, so each article appears once, at its first
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
	/// <summary>
	/// Shared base for triggered actions that need a reader's accessory list; derived classes
	/// supply Execute and decide what to do with the returned article numbers.
	/// </summary>
	internal abstract class AccessoriesBase : CommonSystemTriggeredAction
	{
		protected AccessoriesBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : 
			base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
		{
		}

		/// <summary>
		/// Re-runs whenever the communication page, its non-module connection or its communication
		/// module choice changes, since each one can change the accessory set.
		/// </summary>
		public override IEnumerable<string> Triggers
		{
			get {
				yield return "CommunicationPage";
				yield return Common.CommonStructureNames.CommunicationPage.NonModuleConnection;
				yield return Common.CommonStructureNames.CommunicationPage.CommunicationModuleMlfb;
			}
		}

		/// <summary>
		/// Lazily yields the merged accessory list; nothing is queried until the caller enumerates
		/// it, and enumerating twice queries the services twice.
		/// </summary>
		protected IEnumerable<string> GetAllAccessories(IGraph model, string readerMlfb)
		{
			// Without a reader there is nothing to look up, so the sequence is empty.
			if (readerMlfb == null)
				yield break;

			// A shared set across all three sources keeps only the first copy of each article; a
			// module accessory that is also a direct reader accessory keeps the direct one's
			// position.
			var doneMlfbs = new HashSet<string>();

			foreach (var accessory in this.ServiceWrapper.GetArticlesForSingleArticle(readerMlfb))
			{
				if (doneMlfbs.Add(accessory))
					yield return accessory;
			}

			foreach (var accessory in this.GetCommunicationModuleAccessories(model, readerMlfb))
			{
				if (doneMlfbs.Add(accessory))
					yield return accessory;
			}

			foreach (var accessory in this.GetNonModuleConnectionAccessories(model, readerMlfb))
			{
				if (doneMlfbs.Add(accessory))
					yield return accessory;
			}
		}

		/// <summary>
		/// The result depends on the system type, and is empty when no visible module is chosen.
		/// </summary>
		private IEnumerable<string> GetCommunicationModuleAccessories(IGraph model, string readerMlfb)
		{
			switch (this.IdentSystemType)
			{
				case IdentSystemType.CodeReaderSystems:
					{
						var communicationModuleOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
						// A hidden option is treated like no choice, even if it still holds an old
						// value.
						if (communicationModuleOption.Visible == false)
							break;

						if (communicationModuleOption.HasValue == false)
							break;

						foreach (var accessory in this.ServiceWrapper.GetReaderAccessoriesForCommunicationModule(readerMlfb, communicationModuleOption.Value))
							yield return accessory;

						break;
					}

				default:
					{
						// Item1 is the module article number, and Item2 says whether it counts as
						// visible; an empty module means no module accessories are added.
						var communication = this.GetCommunicationModuleAndVisiblity(model);
						var communicationModule = communication.Item1;
						if (string.IsNullOrEmpty(communicationModule) == false)
						{
							var isVisible = communication.Item2;
							if (isVisible == false)
								break;

							foreach (var accessory in this.ServiceWrapper.GetReaderAccessoriesForCommunicationModule(readerMlfb, communicationModule))
								yield return accessory;
						}

						break;
					}
			}
		}

		/// <summary>
		/// Returns a pair of the communication article number and a found flag; (empty string,
		/// false) means nothing could be resolved.
		/// </summary>
		protected Tuple<string, bool> TryGetCommunicationOption(UserSelectionConfiguratorOptionalString communication)
		{
			// Without a selected value, the answer comes from the device's existing connection
			// instead.
			if (communication.HasValue == false)
				return this.GetCommunicationOptionFromConnection();

			var article = this.SolutionGraph.GetIdentifiable<Article>(communication.Value);

			var device = this.SolutionGraph.GetParent<Device>(article);
			// When the selected article belongs to an IdentCommunication device, that device's own
			// user selections decide the result.
			if (device != null && device.DeviceTypeId == "IdentCommunication")
			{
				return GetCommunicationOptionFromUserSelections(device.GetUserSelections(d => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections").ToList());
			}

			// Otherwise falls back to the current IdentCommunication connection and reads its
			// target's article number.
			var communicationDevice = this.TryGetConnection("IdentCommunication");
			if (null == communicationDevice)
				return new Tuple<string, bool>(string.Empty, false);

			var communicationArticle = this.SolutionGraph.GetIdentifiable<Article>(((IIdentifiable<string>)communicationDevice.Target).Id);
			if (null != communicationArticle)
				return new Tuple<string, bool>(communicationArticle.Mlfb, true);
			
			return new Tuple<string, bool>(string.Empty, false);
		}

		/// <summary>
		/// Yields reader accessories for the non-module connection, for example a third-party
		/// connection instead of a communication module.
		/// </summary>
		private IEnumerable<string> GetNonModuleConnectionAccessories(IGraph model, string readerMlfb)
		{
			switch (this.IdentSystemType)
			{
				case IdentSystemType.CodeReaderSystems:
					{
						var nonModuleConnectionOption = CommonStructureHelper.GetNonModuleConnectionOption(model);
						if (nonModuleConnectionOption.Visible == false)
							break;

						if (nonModuleConnectionOption.HasValue == false)
							break;

						foreach (var accessory in this.ServiceWrapper.GetReaderAccessoriesForNonModuleConnection(readerMlfb, nonModuleConnectionOption.Value))
							yield return accessory;

						break;
					}

				default:
					{
						var userSelections = this.GetUserSelectionFromTarget("IdentCommunication");
						// With no user selections on a linked IdentCommunication device, the
						// communication page option in the model is used, just like for
						// code-reader systems.
						if (userSelections.Any() == false)
						{
							var nonModuleConnectionOption = CommonStructureHelper.GetNonModuleConnectionOption(model);
							if (nonModuleConnectionOption.Visible == false)
								break;

							if (nonModuleConnectionOption.HasValue == false)
								break;

							foreach (var accessory in this.ServiceWrapper.GetReaderAccessoriesForNonModuleConnection(readerMlfb, nonModuleConnectionOption.Value))
								yield return accessory;
						}
						else
						{
							// Expects a selection whose key ends in ConnectionType; First throws
							// if there is none, and a null value ends the sequence.
							var connectionType = userSelections.First(item => item.Key.EndsWith("ConnectionType"));
							if (connectionType.Value == null)
								yield break;

							// Only a foreign IO-Link master or Other connection type leads to
							// non-module connection accessories; any other type yields nothing
							// here.
							if (connectionType.Value == "RfidConfigurator.CommunicationPage.ConnectionType.ForeignIoLinkMaster" || connectionType.Value == "RfidConfigurator.CommunicationPage.ConnectionType.Other")
							{
								var nonModuleConnection = userSelections.First(item => item.Key.EndsWith(Common.CommonStructureNames.CommunicationPage.NonModuleConnection));
								if (nonModuleConnection.Value == null)
									yield break;

								foreach (var accessory in this.ServiceWrapper.GetReaderAccessoriesForNonModuleConnection(readerMlfb, nonModuleConnection.Value))
									yield return accessory;
							}
						}

						break;
					}
			}
		}
	}
}
