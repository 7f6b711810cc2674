/*
 * Exposes the 24 V DC link group validation as a service by passing the injected job, the shared
 * infrastructure, a high task priority and the value 10 to ServiceBaseEx; the class adds no
 * members of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.DomainServices.Interfaces.Database;

using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;

public sealed class VS_ValidateDcLink24VGroups : ServiceBaseEx<ValidateDcLink24VGroupsInput, ValidateDcLink24VGroupsResult>
{
    public VS_ValidateDcLink24VGroups(IServiceJobEx<ValidateDcLink24VGroupsInput, ValidateDcLink24VGroupsResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure) : 
        base(serviceJob: 
            serviceJob, 
            serviceInfrastructure,
            TaskPriority.High, 
            10)
    {
    }
}
