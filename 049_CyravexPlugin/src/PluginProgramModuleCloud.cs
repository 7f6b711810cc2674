/*
 * Concrete program module describing a micro frontend with a title text id, a category, an
 * optional icon and a sort order.
 */
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public class PluginProgramModuleCloud(PluginMicroFrontend microFrontend, string titleTextId, string category,
        int? sorting = null, string icon = null) : ProgramModule
    {
        /// <summary>
        /// Null or negative sorting becomes int.MaxValue: -3 and null give int.MaxValue, while 5
        /// stays 5.
        /// </summary>
        private readonly int _sorting = sorting is < 0 ? int.MaxValue : sorting ?? int.MaxValue;

        public PluginMicroFrontend MicroFrontend { get; } = microFrontend;
        public override string Category { get; } = category;
        public string TitleTextId { get; } = titleTextId;
        public sealed override int Sorting
        {
            get => _sorting;
            protected init => _sorting = value < 0 ? int.MaxValue : value;
        }
        public string Icon { get; } = icon;
    }
}
