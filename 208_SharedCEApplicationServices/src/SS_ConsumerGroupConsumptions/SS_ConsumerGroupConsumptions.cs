/*
 * Runs the consumer group consumption job as a service; unlike the other two services here it
 * schedules its requests at high task priority, still with a request cache size of ten.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;

public sealed class SS_ConsumerGroupConsumptions(
    IServiceJobEx<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult> serviceJob,
    IServiceInfrastructure serviceInfrastructure)
    : ServiceBaseEx<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>(serviceJob,
        serviceInfrastructure, taskPriority: TaskPriority.High, maxRequestCacheSize: 10);
