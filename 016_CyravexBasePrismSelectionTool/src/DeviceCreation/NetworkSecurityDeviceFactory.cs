/*
 * Device factory with a rack base for the "NetworkSecurity" type. It builds no rack and accepts
 * only articles from the ScalanceS or ScalanceM article groups.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	internal class NetworkSecurityDeviceFactory : WithRackDeviceFactory
	{
		public NetworkSecurityDeviceFactory(ITstServiceWrapper serviceWrapper, ISolutionGraph solutionGraph,
			bool modifyExistingDevice) : base(serviceWrapper, solutionGraph, modifyExistingDevice)
		{
		}

		protected override string DeviceType => "NetworkSecurity";

		/// <summary>
		/// Left empty, so no rack or slots are built.
		/// </summary>
		protected override void AddRackWithSlotsInternal(Device device)
		{
		}

		/// <summary>
		/// Replaces the base check entirely: group membership alone decides, whatever the device's
		/// current contents are.
		/// </summary>
		public override bool CanAddArticle(string articleMlfb)
		{
			return ProductService.IsMemberOfArticleGroup(articleMlfb, "ScalanceS") ||
				ProductService.IsMemberOfArticleGroup(articleMlfb, "ScalanceM");
		}
	}
}
