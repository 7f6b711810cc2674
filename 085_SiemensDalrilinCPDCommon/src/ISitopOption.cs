/*
 * Describes one selectable SITOP entry: a read-only name and article, a settable device and a
 * selection flag.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ISitopOption
    {
        string Name { get; }
        IReadOnlyDevice? Device { get; set; }
        IReadOnlyArticle? Article { get; }
        bool IsSelected { get; set; }
    }
}
