/*
 * Factory contract that returns the dimensioning specifications for the axis with the given id.
 */
using System;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IDimensioningSpecificationsFactory
{
    DimensioningSpecifications GetDimensioningSpecifications(string axisId);
}
