/*
 * Keeps the articles of a device's container in step with a list of consumer groups. UpdatePorts
 * uses the device's first container, or creates one named "24v" if there is none. It removes
 * articles whose Mlfb matches no group id, then creates a foreign article with a 24 V DC network
 * interface for each group id not yet present. Articles and groups are matched only by the group
 * id as a string, and names play no part in the match.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.PlugIn;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;

internal class PowerSupplyNetworkManager
{
	public PowerSupplyNetworkManager(IDevice device) => 
        Device = device;

	private IDevice Device { get; init; }

	public void UpdatePorts(IEnumerable<ConsumerGroup> consumerGroups)
	{
		IArticleContainer container = GetOrCreateContainer();
        // Removal runs before creation. The consumer groups are enumerated several times, so they
        // need to be a repeatable sequence.
        RemoveNotExistingArticles(container, consumerGroups);
        CreateNotExistingArticles(container, consumerGroups);
	}

    private IArticleContainer GetOrCreateContainer()
    {
        IArticleContainer container = Device.GetContainers().FirstOrDefault();
        if (container is not null)
            return container;

        return Device.CreateContainer("24v");
    }

    private static void CreateNotExistingArticles(IArticleContainer container, IEnumerable<ConsumerGroup> consumerGroups)
    {
        foreach (ConsumerGroup consumerGroup in consumerGroups)
        {
            // Existing articles are left untouched, so a group whose name changed keeps its old
            // article name.
            bool consumerGroupExists = container.GetArticles().Any(article => article.Mlfb == consumerGroup.Id.ToString());
            if (consumerGroupExists)
                continue;

            IArticle consumerGroupArp = container.CreateForeignArticle(consumerGroup.Id.ToString());
            consumerGroupArp.SetName(consumerGroup.Name);
            consumerGroupArp.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
        }
    }

    private static void RemoveNotExistingArticles(IArticleContainer container, IEnumerable<ConsumerGroup> consumerGroups)
    {
        // Articles are collected first and removed afterwards, so the container does not change
        // while its articles are being enumerated. Example: with articles for ids A and B and
        // groups B and C, A is removed, B is kept and C is then created.
        var articlesToRemove = new Stack<IArticle>();

        foreach (IArticle article in container.GetArticles())
        {
            bool articleEqualsAnyGroup = consumerGroups.Any(group => group.Id.ToString() == article.Mlfb);
            if (articleEqualsAnyGroup)
                continue;

            articlesToRemove.Push(article);
        }

        while (articlesToRemove.Count > 0)
        {
            IArticle articleToRemove = articlesToRemove.Pop();

            container.Remove(articleToRemove);
        }
    }
}
