using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// A braking module of a DC link (implemented by the DC link plug-in's BrakingModule).
/// </summary>
public interface IBrakingModule : IReadOnlyBrakingModule
{
    void SetBrakingResistor(IConfiguration configuration);
    void SetName(string name);
}
