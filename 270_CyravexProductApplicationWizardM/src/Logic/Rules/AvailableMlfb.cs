/*
 * Immutable pair of a controller id and an Mlfb string that the available-Mlfb rules hand to their
 * Create methods.
 */
using System;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

internal class AvailableMlfb
{
    public AvailableMlfb(Guid controllerId, string mlfb)
    {
        Mlfb = mlfb;
        ControllerId = controllerId;
    }

    public Guid ControllerId { get; }

    public string Mlfb { get; }
}
