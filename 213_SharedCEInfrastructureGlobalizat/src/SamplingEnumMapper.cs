/*
 * Maps each Sampling value to the text ID of its cycle time, from one to eight ms, through a fixed
 * dictionary passed to the base.
 */
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.DomainModel.Enums;

namespace Shared.CE.Infrastructure.Globalization;

public class SamplingEnumMapper:EnumMapperBase<Sampling>
{
    public SamplingEnumMapper(): base(new Dictionary<Sampling, string>
    {
        {Sampling.EightMs, "ID_CU_FunctionModule_EightMs"},
        {Sampling.FourMs, "ID_CU_FunctionModule_FourMs"},
        {Sampling.TwoMs, "ID_CU_FunctionModule_TwoMs"},
        {Sampling.OneMs, "ID_CU_FunctionModule_OneMs"}
    }) { }
}
