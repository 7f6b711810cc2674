/*
 * Gives FileTechMessage publish-subscribe its own type, adding nothing to the generic provider.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.DesignPatterns;

namespace Cyravex.Base.SelectionTool.Services
{
    public class FileOperationSubscriptionService : PublisherSubscribtionProvider<FileTechMessage>
    {
    }
}
