/*
 * View model for a single action-field area. The constructor feeds its area properties one by one
 * through SetPropertyFromDbEntry, which fills the field type, hex color and user-usable flag,
 * while the area name is taken from each property. The image-related members return null, an empty
 * id or do nothing, and the identifier is the area name.
 */
using Cyravex.Windows;
using Cyravex.Base.Services.Graphics;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas
{
    public class ActionFieldAreaViewModel : GraphicBaseViewModel
    {
        public ActionFieldAreaViewModel(IEnumerable<GraphicAreaProperty> actionFieldProperties, GraphicMetaInfos graphicMetaInfo, bool isWebGraphic = false)
            : base(graphicMetaInfo, isWebGraphic)
        {
            // This runs from the constructor, so an override of SetPropertyFromDbEntry in a
            // derived class executes before that class's own constructor body. The override cannot
            // rely on fields that the derived constructor initializes.
            DefineActionFieldProperties(actionFieldProperties);
        }

        public string ActionFieldHexColor { get; private set; }

        public ActionFieldsTypes ActionFieldType { get; private set; }

        public string AreaName { get; private set; }

        public bool IsUserUsable { get; private set; }

        private void DefineActionFieldProperties(IEnumerable<GraphicAreaProperty> graphicAreaProperties)
        {
            // A null list leaves every property at its default: the enum's zero value, a null
            // color and name, and false.
            if (graphicAreaProperties == null)
            {
                return;
            }

            // Every property overwrites AreaName, so the last one wins; the factory groups by area
            // name, so all entries agree. When a key repeats, the later entry's value replaces the
            // earlier one.
            foreach (var graphicAreaProperty in graphicAreaProperties.ToList())
            {
                AreaName = graphicAreaProperty.AreaName;
                SetPropertyFromDbEntry(graphicAreaProperty);
            }
        }

        protected virtual void SetPropertyFromDbEntry(GraphicAreaProperty graphicAreaProperty)
        {
            var areaKey = graphicAreaProperty.PropertyEnum;
            // Keys not handled in the switch are ignored.
            switch (areaKey)
            {
                case AreaPropertyKeys.TypeAktionfeld:
                    // Unlike the factory's lookup, a null or empty value here is not mapped to
                    // Undefined, and Enum.Parse throws for it.
                    ActionFieldType = (ActionFieldsTypes)Enum.Parse(typeof(ActionFieldsTypes), graphicAreaProperty.Value);
                    break;
                case AreaPropertyKeys.ColorHex:
                    ActionFieldHexColor = graphicAreaProperty.Value;
                    break;
                case AreaPropertyKeys.IsUserUsable:
                    // Convert.ToBoolean accepts "True" or "False" in any case and returns false
                    // for null. Any other text throws a FormatException.
                    IsUserUsable = Convert.ToBoolean(graphicAreaProperty.Value);
                    break;
            }
        }

        public override string ImageId => string.Empty;

        public override object ExportImage(ImageEncoders imageEncoder = ImageEncoders.None, ImageExportFormats outputFormat = ImageExportFormats.Bmp, double resolution = 96)
        {
            return null;
        }

        public override void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.None, ImageExportFormats outputFormat = ImageExportFormats.Bmp, double resolution = 96) { }

        public override string GetIdentifierId()
        {
            // Null when the area had no properties.
            return AreaName;
        }

        public override void RefreshPresenter() { }
    }
}
