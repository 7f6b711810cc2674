/*
 * Base type for the software configurator's article actions: each subclass computes (article
 * number, quantity) pairs from the selection graph.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.ArticleAction
{
	using System;
	using System.Collections.Generic;

	using Cyravex.Graph;
	using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

	internal abstract class SimaticNetSoftwareConfiguratorArticleActions : IArticleAction
	{
		public abstract IEnumerable<Tuple<string, int>> GetArticles(IGraph model);
	}
}
