// The change-set observer of the frequency converters; 140's FrequencyConverter.FrequencyConverterChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Converter.Infrastructure.Adapter.Interfaces;

public interface IFrequencyConverterChangeSetObserver : IChangeSetObserver
{
}
