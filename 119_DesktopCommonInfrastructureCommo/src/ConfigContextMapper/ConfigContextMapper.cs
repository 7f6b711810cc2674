/*
 * Holds GeneralInputsConfigContexts and FreqConvConfigContexts behind one object, stored as given
 * by the constructor and fixed afterwards by get-only properties.
 */
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;

namespace Desktop.Common.Infrastructure.Commons.ConfigContextMapper;
public class ConfigContextMapper : IConfigContextMapper
{
    public IGeneralInputsConfigContexts GeneralInputsConfigContexts { get; }
    public IFreqConvConfigContexts FreqConvConfigContexts { get; }
    public ConfigContextMapper(IGeneralInputsConfigContexts generalInputsConfigContexts, IFreqConvConfigContexts freqConvConfigContexts)
    {
        GeneralInputsConfigContexts = generalInputsConfigContexts;
        FreqConvConfigContexts = freqConvConfigContexts;
    }
}
