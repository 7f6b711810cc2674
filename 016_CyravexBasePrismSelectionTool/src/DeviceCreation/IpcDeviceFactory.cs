/*
 * Builds industrial PC devices that consist of a single module and no rack. When a device is
 * created, a module whose article number is read from the device type's "BasicMlfb" product
 * property is added, and the device's network interfaces are updated through the IPC service. When
 * an existing device is set, the factory finds that module again.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	internal class IpcDeviceFactory : WithRackDeviceFactory
	{
		private readonly IIpcService _ipcService;
		/// <summary>
		/// The single module. It is set on creation or by SetDevice and is null until one of them
		/// runs.
		/// </summary>
		private Module? _article;

		public IpcDeviceFactory(ITstServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, string deviceType,
			IIpcService ipcService, bool modifyExistingDevice) : base(serviceWrapper, solutionGraph, modifyExistingDevice)
		{
			DeviceType = deviceType;
			_ipcService = ipcService;
		}

		protected override string DeviceType { get; }

		public override bool CanAddArticle(string articleMlfb)
		{
			// Adding is allowed only while no device exists yet, so a bound factory always
			// refuses.
			return null == Device && base.CanAddArticle(articleMlfb);
		}

		public override Device CreateDeviceInternal(Project project, string name)
		{
			var device = SolutionFactory.CreateDevice(name, DeviceType);
			ProjectHelper.AddDevice(SolutionGraph, project, device);
			device.IsOrder = true;
			// Must run after AddDevice so that the module is added to a device that is already in
			// the graph.
			OnDeviceCreated(device, SolutionGraph);
			return device;
		}

		private string GetMlfb()
		{
			var mlfb = ProductService.GetArticlePropertyValue(DeviceType, "BasicMlfb").AsString();
			return mlfb;
		}

		private void OnDeviceCreated(Device device, ISolutionGraph graph)
		{
			var mlfb = GetMlfb();
			_article = SolutionFactory.CreateModule(mlfb);
			_article.IsOrder = device.IsOrder;
			// The module starts with MlfbChanged set to false.
			_article.SetProperty("MlfbChanged", bool.FalseString);
			device.Add(_article, graph);

			_ipcService.UpdateNetworkInterfaces(graph, _article);
		}

		public override void SetDevice(Device device)
		{
			base.SetDevice(device);
			// Takes the first unplugged module; it is null if the device has none.
			_article = device.GetArticlesUnplugged<Module>(SolutionGraph).FirstOrDefault();
		}

		/// <summary>
		/// Left empty, so no rack or slots are created for IPC devices.
		/// </summary>
		protected override void AddRackWithSlotsInternal(Device device)
		{
		}
	}
}
