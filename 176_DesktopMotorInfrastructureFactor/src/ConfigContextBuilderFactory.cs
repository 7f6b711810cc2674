/*
 * Creates a ConfigContextBuilder for one axis, looked up by id in the project given at
 * construction.
 */
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories;

public class ConfigContextBuilderFactory : IConfigContextBuilderFactory
{
    private readonly IReadOnlyProject _project;

    public ConfigContextBuilderFactory(IReadOnlyProject project)
    {
        _project = project;
    }

    public IConfigContextBuilder Create(string axisId)
    {
        // A null project or a null axis from GetAxis hands the builder null, and its constructor
        // then throws ArgumentNullException.
        return new ConfigContextBuilder(_project?.GetAxis(axisId));
    }
}
