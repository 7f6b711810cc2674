/*
 * Declares a factory that builds CPU validation data from a parent id or an axis id; both results
 * are nullable.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Validation;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface ICpuValidationDataFactory
{
    CpuValidationData? Create(string parentId);

    CpuValidationData? CreateFromAxis(string axisId);
}
