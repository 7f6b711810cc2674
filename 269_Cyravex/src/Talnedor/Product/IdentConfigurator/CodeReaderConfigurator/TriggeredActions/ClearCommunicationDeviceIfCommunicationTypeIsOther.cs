/*
 * Clears the chosen communication device when the reader communication type is set to Other. It
 * acts only for code-reader systems and only when the type has a value. Other system types and
 * other communication types leave the device choice unchanged.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
	/// <summary>
	///     if ReaderCommunicationType is set to other, clear connection to the communication device
	/// </summary>
	internal class ClearCommunicationDeviceIfCommunicationTypeIsOther : CommonSystemTriggeredAction
	{
		public ClearCommunicationDeviceIfCommunicationTypeIsOther(ServiceWrapper serviceWrapper,
			IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper,
			modelInitializer, solutionGraph, currentDevice)
		{
		}

		/// <summary>
		/// Runs only on changes to the reader communication type.
		/// </summary>
		public override IEnumerable<string> Triggers
		{
			get { yield return Common.CommonStructureNames.CommunicationPage.ReaderCommunicationType; }
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			// Other ident system types use a separate communication setup, so this rule is skipped
			// for them.
			if (IdentSystemType != IdentSystemType.CodeReaderSystems)
			{
				return;
			}

			var readerCommunicationOption = CommonStructureHelper.GetReaderCommunicationTypeOption(model);
			// An unset type returns before the device option is touched.
			if (!readerCommunicationOption.HasValue)
			{
				return;
			}

			var communicationDeviceOption = CommonStructureHelper.GetIdentCommunicationDeviceOption(model);
			var valueIsOther =
				readerCommunicationOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other");
			// Only the exact Other value clears the device, and switching back later does not
			// restore it.
			if (valueIsOther)
			{
				communicationDeviceOption.ClearValue();
			}
		}
	}
}
