/*
 * Swaps memory card articles on either a software device or the CPU module of a controller,
 * keeping the other articles. Both paths first collect the current articles outside the MemoryCard
 * group. They then add the new card if one is given and pass the result to a command that is
 * executed at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Product.SoftwareConnections.Model;

namespace Cyravex.Talnedor.Product.SiplusRic
{
	/// <inheritdoc />
	public class MemoryCardUpdater : IMemoryCardUpdater
	{
		private readonly Device _softwareDevice;
		private readonly Device _controller;
		private readonly ISolutionGraph _graph;
		private readonly IProductService _productService;
		/// <summary>
		/// Evaluated on every access. It returns the first module of the controller in the Cpu
		/// article group, or null when there is no controller or no such module.
		/// </summary>
		private Module _cpu => _controller?.GetArticlesAll<Module>(_graph).FirstOrDefault((Module x) => _productService.IsMemberOfArticleGroup(x.Mlfb, "Cpu"));

		public MemoryCardUpdater(Device softwareDevice, Device controller, ISolutionGraph graph, IProductService productService)
		{
			_softwareDevice = softwareDevice;
			_controller = controller;
			_graph = graph;
			_productService = productService;
		}

		/// <inheritdoc />
		public void UpdateSoftwareMemoryCard(string memoryCardMlfb)
		{
			// A null card yields an empty Mlfbs list, so only the kept articles are passed.
			new UpdateDeviceArticlesCommand
			{
				Device = _softwareDevice,
				MlfbsToKeep = SoftwareArticlesExceptMemoryCards(),
				Mlfbs = ((memoryCardMlfb != null) ? Tuple.Create(memoryCardMlfb, 1).Yield() : Array.Empty<Tuple<string, int>>())
			}.Execute(null);
		}

		/// <inheritdoc />
		public void UpdateControllerMemoryCard(string memoryCardToAdd)
		{
			if (_cpu == null)
			{
				return;
			}
			IEnumerable<string> enumerable = ControllerAccessoriesExceptMemoryCards();
			if (!string.IsNullOrEmpty(memoryCardToAdd))
			{
				enumerable = enumerable.Concat(memoryCardToAdd);
			}
			new ReplaceAccessoriesCommand
			{
				Device = _controller,
				Accessories = { 
				new ModuleAccessories
				{
					Accessories = enumerable,
					Target = _cpu
				} }
			}.Execute(null);
		}

		private IEnumerable<string> SoftwareArticlesExceptMemoryCards()
		{
			// Each article is repeated by its ProposedOrderQuantity, so an article with quantity 3
			// gives three entries. The query is deferred until it is enumerated.
			return from mlfb in _softwareDevice.GetArticlesAll<Article>(_graph).SelectMany((Article a) => Enumerable.Repeat(a.Mlfb, a.ProposedOrderQuantity))
				where !IsMemoryCard(mlfb)
				select mlfb;
		}

		private IEnumerable<string> ControllerAccessoriesExceptMemoryCards()
		{
			// Materialized with ToList, so the accessory list is fixed before the command runs.
			return (from mlfb in (from x in _controller.GetArticlesAll<Accessory>(_graph)
					select x.Mlfb).Where((string mlfb) => !IsMemoryCard(mlfb))
				select mlfb).ToList();
		}

		private bool IsMemoryCard(string mlfb)
		{
			return _productService.IsMemberOfArticleGroup(mlfb, "MemoryCard");
		}
	}
}
