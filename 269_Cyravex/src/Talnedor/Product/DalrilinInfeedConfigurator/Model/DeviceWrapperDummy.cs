/*
 * Implements IDeviceWrapper in memory, with no device or graph behind it. Articles live in one
 * plain list, and Accessories filters that same list, so an added Accessory shows up in both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model
{
  internal class DeviceWrapperDummy : IDeviceWrapper
  {
    public IList<Article> ArticlesList { get; } = new List<Article>();
    public IEnumerable<Article> Articles => ArticlesList;
    public int ExtraneousSlots { get; set; } = 0;
    public string Id { get; } = String.Empty;
    public IEnumerable<Accessory> Accessories => Articles.OfType<Accessory>();

    public void Remove(Article articleToRemove)
    {
      ArticlesList.Remove(articleToRemove);
    }

    public void Add(Article article)
    {
      ArticlesList.Add(article);
    }
  }
}
