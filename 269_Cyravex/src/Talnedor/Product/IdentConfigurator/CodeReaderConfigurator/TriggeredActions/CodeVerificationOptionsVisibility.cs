/*
 * Turns the code verification options on or off together, following the identify-code option,
 * which counts only when it is visible and true. When they become visible, it refills the
 * verification software list from the article group service. When hidden, the list keeps its
 * entries.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
	internal class CodeVerificationOptionsVisibility : IdentTriggeredActionBase
	{
		public CodeVerificationOptionsVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(
			serviceWrapper, modelInitializer)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get { yield return CodeReaderStructureNames.SystemPage.IdentifyCode; }
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var identifyCodeOption = CodeReaderStructureHelper.GetIdentifyCodeOption(model);

			// A hidden identify-code option counts as off.
			var visible = identifyCodeOption.Visible && identifyCodeOption.ValueIsEqualTo(true);

			var codePointSizeVerificationOption =
				CodeReaderStructureHelper.GetCodePointSizeVerificationOption(model);
			codePointSizeVerificationOption.Visible = visible;

			var codeQualityVerificationOption = CodeReaderStructureHelper.GetCodeQualityVerificationOption(model);
			codeQualityVerificationOption.Visible = visible;

			var softwareVerificationList = CodeReaderStructureHelper.GetSoftwareVerificationList(model);
			softwareVerificationList.Visible = visible;

			// The software list is refreshed only when verification is on, so no service call is
			// made when it is off.
			if (visible)
			{
				// Loads the verification software articles from their article group and merges
				// them into the visible list.
				var verificationSWList = ServiceWrapper.GetMembersOfArticleGroup("CodeReadingSystems", "VeriGenius");
				UpdateOrderedArticleList(model, softwareVerificationList, verificationSWList);
			}
		}
	}
}
