/*
 * Article result configuration part whose Children list holds more items of this type, allowing
 * nested trees.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

namespace Cyravex.Base.SelectionEngine.Options.Article.Results
{
	public interface IArticleResultListItemOption : IConfigurationPart
	{
		ListOption<IArticleResultListItemOption> Children { get; }
	}
}
