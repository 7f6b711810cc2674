/*
 * Shared base for the ET200_ISP device rules: it holds back When until the base check passes and
 * IsDone reports AllAutoRulesCompletedRule, and it offers a calculation service for the ET200_ISP
 * device type.
 */
using Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
	public abstract class BaseDeviceRuleEt200Isp : BaseDeviceRule
	{
		/// <summary>
		/// Built anew on every read, so each access resolves IProductService again and throws
		/// RuleException if none is registered.
		/// </summary>
		protected ICalculationService CalculationService
		{
			get
			{
				var productService = FactLocator.ResolveGlobal<IProductService>();
				if (null == productService)
					throw new RuleException(this, "No IProductService");
				return CalculationServiceLocator.GetCalculationService(new DeviceType("ET200_ISP", productService.GetDeviceFamily("ET200_ISP")), productService);
			}
		}

		public override bool When()
		{
			if (false == base.When()) return false;

			if (false == IsDone<AllAutoRulesCompletedRule>()) return false;

			return true;
		}
	}
}
