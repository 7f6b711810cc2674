/*
 * Wraps a device as an id with articles and accessories. Callers can add or remove articles and
 * set an extraneous slot count.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
internal interface IDeviceWrapper
{
    string Id { get; }

    IEnumerable<Article> Articles { get; }

    int ExtraneousSlots { get; set; }

    IEnumerable<Accessory> Accessories { get; }

    void Remove(Article articleToRemove);

    void Add(Article article);
}
