/*
 * An infeed model bound to a settable group, exposing that group's name and full path.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common.Models;

public interface IInfeedModel : INavigable
{
    string FullGroupPath { get; }

    IReadOnlyGroup Group { get; set; }

    string GroupName { get; }
}
