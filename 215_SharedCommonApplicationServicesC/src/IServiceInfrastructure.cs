/*
 * Bundles the task scheduler and logging source that the service bases read when constructed.
 */
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Common.ApplicationServices.Commons;

public interface IServiceInfrastructure
{
    PrioritizedTaskScheduler PrioritizedTaskScheduler { get; }
    ISizerLogging SizerLogging { get; }
}
