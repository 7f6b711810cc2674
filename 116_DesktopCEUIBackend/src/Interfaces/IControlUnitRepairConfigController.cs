/*
 * Repair-configuration contract for control units. Each SetUpdatedArticlesOn method passes updated
 * device articles and motion control info for one kind of change. For assign it adds axis property
 * containers. For reassign it adds source and target control unit ids, item ids and supported axis
 * types. For unassign it adds the control unit id and item ids. UpdateArticles takes only the
 * articles and motion control info.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.Interfaces;

public interface IControlUnitRepairConfigController : IRepairConfigController
{
    void SetUpdatedArticlesOnAssign(IEnumerable<UpdatedDeviceArticles> updatedArticles, MotionControlInfo motionControlInfo, IEnumerable<PropertyContainer> axisProperties);

    void SetUpdatedArticlesOnReAssign(string sourceCuId, string targetCuId, IEnumerable<UpdatedDeviceArticles> updatedArticles, MotionControlInfo motionControlInfo, IEnumerable<string> itemIds, IEnumerable<AxisType> supportedAxisTypes);

    void SetUpdatedArticlesOnUnAssign(string controlUnitId, IEnumerable<UpdatedDeviceArticles> updatedArticles,
        MotionControlInfo motionControlInfo, IEnumerable<string> itemIds);
    
    void UpdateArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles,MotionControlInfo motionControlInfo);
}
