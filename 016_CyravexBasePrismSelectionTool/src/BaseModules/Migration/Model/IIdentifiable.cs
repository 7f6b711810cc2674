/*
 * Describes a migration object: an Ids-typed identity, a text id, related objects, and a switch
 * for raising change notifications.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    using System.Collections.Generic;
    using Cyravex.ComponentModel;

    public interface IIdentifiable : IIdentifiable<Ids>, INotifyObjectChanged
    {
        string TextId { get; }

        IEnumerable<object> InvolvedObjects { get; set; }

        bool RaiseEvents { get; set; }
    }
}
