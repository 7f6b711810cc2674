/*
 * Builds one view model for each action-field area of a graphic template. The service's area
 * properties are grouped by area name, and only groups whose area type is ActionField are kept. A
 * group becomes a ColorActionFieldViewModel when its type property names a color action field, and
 * a plain ActionFieldAreaViewModel otherwise. Each view model then receives the standard image
 * properties from the base image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Graphics;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas
{
    internal class ActionFieldAreaFactory
    {
        /// <summary>
        /// The result is lazy, so nothing is queried until enumeration. Each enumeration calls the
        /// service again and creates new view model instances, so enumerating twice yields
        /// different objects.
        /// </summary>
        public static IEnumerable<ActionFieldAreaViewModel> Produce(IGraphicService graphicService, string graphicTemplateId, GraphicMetaInfos graphicMetaInfo, GraphicBaseViewModel baseImage, Article article = null)
        {
            var actionFieldAreas = graphicService.GetGraphicAreaProperties(graphicTemplateId)
                .GroupBy(item => item.AreaName)
                .Where(area => graphicService.GetGraphicAreaType(area.Key) == AreaTypes.ActionField);

            foreach (var actionFieldGroup in actionFieldAreas)
            {
                ActionFieldAreaViewModel actionFieldViewModel;
                if (GetActionFieldType(actionFieldGroup) == ActionFieldsTypes.ColorActionField)
                {
                    actionFieldViewModel = new ColorActionFieldViewModel(actionFieldGroup, graphicMetaInfo, article);
                }
                else
                {
                    actionFieldViewModel = new ActionFieldAreaViewModel(actionFieldGroup, graphicMetaInfo);
                }

                GraphicVisualizationHelper.SetStandardImageProperties(actionFieldGroup, baseImage, actionFieldViewModel);
                yield return actionFieldViewModel;
            }
        }
        private static ActionFieldsTypes GetActionFieldType(IEnumerable<GraphicAreaProperty> actionFieldProperties)
        {
            // Reads the first type property of the group. A missing property or an empty value
            // gives Undefined; otherwise the text must match an ActionFieldsTypes member name
            // (case-sensitive) or its numeric value, or Enum.Parse throws.
            var actionFieldType = actionFieldProperties.FirstOrDefault(area => area.PropertyEnum == AreaPropertyKeys.TypeAktionfeld)?.Value;
            if (string.IsNullOrEmpty(actionFieldType))
            {
                return ActionFieldsTypes.Undefined;
            }
            return (ActionFieldsTypes)Enum.Parse(typeof(ActionFieldsTypes), actionFieldType);
        }
    }
}
