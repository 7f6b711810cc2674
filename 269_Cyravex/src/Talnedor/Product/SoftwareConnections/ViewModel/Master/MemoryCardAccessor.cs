/*
 * Looks up the memory card articles of a controller and of a software device in the solution graph
 * so callers can compare them. Each call walks the graph again, since nothing is cached. A memory
 * card is any article whose Mlfb the product service lists in the MemoryCard group, and an empty
 * string stands for no card.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SoftwareConnections.ViewModel.Master
{
    public class MemoryCardAccessor : IMemoryCardAccessor
    {
        private readonly ISolutionGraph _graph;
        private readonly IProductService _productService;
        private readonly Device _controller;
        private readonly Device _software;

        public MemoryCardAccessor(Device controller, ISolutionGraph graph, IProductService productService, Device software)
        {
            _controller = controller;
            _graph = graph;
            _productService = productService;
            _software = software;
        }

        public Device GetController()
        {
            return _controller;
        }
        public bool ControllerHasMemoryCard()
        {
            return !string.IsNullOrEmpty(GetControllerMemoryCardMlfb());
        }
        public string GetControllerMemoryCardMlfb()
        {
            var cpu = GetCpu();
            return cpu?.GetAccessories(_graph).Select(x => x.Mlfb).FirstOrDefault(IsMemoryCard) ?? string.Empty;
        }
        /// <summary>
        /// The CPU is the controller's first module in the Cpu group; the controller card is
        /// searched among its accessories, so a controller without a CPU reports no card.
        /// </summary>
        private Module GetCpu()
        {
            var superordinateModulesAll = _controller.GetArticlesAll<Module>(_graph);
            return superordinateModulesAll.FirstOrDefault(x => _productService.IsMemberOfArticleGroup(x.Mlfb, "Cpu"));
        }


        public bool SoftwareHasMemoryCard()
        {
            return !string.IsNullOrEmpty(GetSoftwareMemoryCardMlfb());
        }
        public string GetSoftwareMemoryCardMlfb()
        {
            // The software side searches all of its own articles directly instead of the
            // accessories of a CPU.
            return _software.GetArticlesAll<Article>(_graph)?.Select(x => x.Mlfb).FirstOrDefault(IsMemoryCard) ?? string.Empty;
        }

        public Device GetSoftwareDevice()
        {
            return _software;
        }

        private bool IsMemoryCard(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "MemoryCard");
        }
    }
}
