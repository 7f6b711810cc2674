/*
 * Holds the scheduler and logging source passed at construction, without checks. The service bases
 * replace a null scheduler with TaskScheduler.Default but reject null logging.
 */
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Common.ApplicationServices.Commons;

public class ServiceInfrastructure : IServiceInfrastructure
{
    public ServiceInfrastructure(PrioritizedTaskScheduler prioritizedTaskScheduler, ISizerLogging sizerLogging)
    {
        PrioritizedTaskScheduler = prioritizedTaskScheduler;
        SizerLogging = sizerLogging;
    }

    public PrioritizedTaskScheduler PrioritizedTaskScheduler { get; }

    public ISizerLogging SizerLogging { get; }
}
