/*
 * Receives a StructuredContextContainer through a single setter method.
 */
using Cyravex.Plugin;
using Cyravex.Structures;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public interface IPluginStructuredContextContainer
    {
        void SetContainer(StructuredContextContainer container);
    }
}
