/*
 * Adds settings of the caller-chosen type TInfeedSettings to an infeed model.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common.Models;

public interface IInfeedModel<TInfeedSettings> : IInfeedModel, INavigable
{
    TInfeedSettings InfeedSettings { get; set; }
}
