/*
 * Passes load checks to the IEC or UL validator according to the interface the load implements.
 * Validate reports a null load as Ok, while AreMandatoryPropertiesSet throws NotSupportedException
 * for null, as it does for any other type.
 */
using Siemens.Dalrilin.CPD.Common;
using System;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public class LoadValidator : ILoadValidator
{
    /// <inheritdoc/>
    public ILoadIecValidator Iec { get; }

    /// <inheritdoc/>
    public ILoadUlValidator Ul { get; }

    /// <inheritdoc/>
    public LoadValidator(ILoadIecValidator loadIecValidator, ILoadUlValidator loadUlValidator)
    {
        Iec = loadIecValidator;
        Ul = loadUlValidator;
    }

    /// <inheritdoc/>
    public LoadStatus Validate(ICpdElectricalLoad load)
    {
        // The IEC arm is tested first, so a load implementing both interfaces goes to the IEC
        // validator.
        return load switch
        {
            IElectricalLoadIec loadIec => Iec.Validate(loadIec),
            IElectricalLoadUl loadUl => Ul.Validate(loadUl),
            null => LoadStatus.Ok,
            _ => throw new NotSupportedException("load is not supported"),
        };
    }

    /// <inheritdoc/>
    public bool AreMandatoryPropertiesSet(ICpdElectricalLoad load)
    {
        // With no null arm, a null load reaches the discard arm and throws.
        return load switch
        {
            IElectricalLoadIec loadIec => Iec.AreMandatoryPropertiesSet(loadIec),
            IElectricalLoadUl loadUl => Ul.AreMandatoryPropertiesSet(loadUl),
            _ => throw new NotSupportedException("load is not supported"),
        };
    }
}
