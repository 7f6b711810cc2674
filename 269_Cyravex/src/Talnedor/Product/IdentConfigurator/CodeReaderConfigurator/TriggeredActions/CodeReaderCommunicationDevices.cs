/*
 * Specializes the shared communication device action for code readers by telling it how to find
 * the reader. The reader can be either the mobile or the stationary selection.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
	internal class CodeReaderCommunicationDevices : IdentCommunicationDevices
	{
		public CodeReaderCommunicationDevices(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer,
			ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph,
			currentDevice)
		{
		}

		/// <summary>
		/// Re-runs when either reader selection changes.
		/// </summary>
		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return CodeReaderStructureNames.CameraAndLensPage.CodeReaderMlfb;
				yield return CodeReaderStructureNames.SystemPage.MobileCodeReaderMlfb;
			}
		}

		/// <summary>
		/// Returns the selected mobile or stationary reader article number for the base class to
		/// use.
		/// </summary>
		protected override string GetReaderMlfb(IGraph model)
		{
			return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
		}
	}
}
