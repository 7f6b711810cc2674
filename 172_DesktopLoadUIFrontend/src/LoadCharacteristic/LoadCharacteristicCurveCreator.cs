/*
 * Sets up the load characteristic chart on top of CurveCreatorBase. There is speed on the X axis
 * and one torque Y axis bound to "Y0", whose lower limit is forced to zero. The first Y axis is
 * drawn gray. Three display definitions are added to the base set: two cross symbols without
 * connecting lines and one dashed dark green line. Their Kind strings are the values
 * LoadCharacteristicCurveFactory.CreateSeries assigns to series, and that is how each series finds
 * its look.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ChartControl;
using Cyravex.Base.Ui.Controls;

namespace Desktop.Load.UI.Frontend.LoadCharacteristic
{
    /// <summary>
    /// Klasse zum Erstellen des Charts der Lastkennlinie.
    /// </summary>
    public class LoadCharacteristicCurveCreator : CurveCreatorBase
    {
        /// <summary>
        /// Replaces the base value with a fixed 0.5; how the distance is applied is decided in
        /// CurveCreatorBase.
        /// </summary>
        protected override double MinDistance
        {
            get { return 0.5; }
        }

        /// <summary>
        /// Die Achsendefinitionen.
        /// </summary>
        protected override Dictionary<string, AxisLabel> AxisYLabels
        {
            // A new dictionary is built on each access, so changing the returned instance does not
            // affect later reads.
            get
            {
                // The only key is "ID_Curve_BaseLoadPoints", the Id the factory gives base load
                // point series, and it maps to "Y0", the axis every factory series is associated
                // with.
                return new Dictionary<string, AxisLabel>
                {
                    //Drehmoment
                    {"ID_Curve_BaseLoadPoints", new AxisLabel
                    {
                        AssociatedAxis = "Y0",
                        LabelId = "ID_LoadCycle_Curve_Curve_Axis_Torque",
                        UnitId = "ID_NewtonMeters",
                    }},
                };
            }
        }

        /// <summary>
        /// Die Achsendefinition.
        /// </summary>
        protected override AxisLabel AxisXLabel
        {
            // A fresh label is returned on each read, with the speed text in rpm centered
            // vertically on the X axis "X".
            get
            {
                return new AxisLabel
                {
                    //Drehzahl [rpm]
                    LabelId = "ID_LoadCycle_Curve_Curve_Axis_Speed",
                    AssociatedAxis = "X",
                    UnitId = "ID_rpm",
                    Alignment = System.Windows.VerticalAlignment.Center,
                };
            }
        }

        /// <summary>
        /// Erstellt eine Achse in Y-Richtung.
        /// </summary>
        /// <param name="pointSeries">Die Kurvenserie.</param> 
        /// <param name="yMinMaxPoints">Die MinMaxPunkte der Y-Achsen.</param>
        /// <returns>Die erstellte Achse.</returns>
        protected override List<Cyravex.Base.Ui.Controls.Axis> CreateAxisY(IList<PointSeries> pointSeries, Dictionary<string, AxisMinMaxPoints> yMinMaxPoints)
        {
            // Clamps the torque axis to start at zero before the base class builds the axes from
            // these limits; the Dictionary indexer throws KeyNotFoundException if no "Y0" entry
            // was passed in.
            yMinMaxPoints["Y0"].Min = 0;

            // The base class turns the adjusted min/max values into axis objects.
            var axisY = base.CreateAxisY(pointSeries, yMinMaxPoints);

            // The Any check keeps axisY[0] from throwing on an empty list.
            if (axisY.Any())
            {
                // Das Panel mit der Nullinie auf gray setzen
                axisY[0].AxisColor = new SolidColorBrush(Colors.Gray);
            }

            return axisY;
        }

        /// <summary>
        /// Erstellt die Template-Text-Definition für die Serien.
        /// </summary>
        /// <returns>Die Template-Text-Definition.</returns>
        protected override List<DisplayDefinition> CreateDisplayDefinitions()
        {
            // The base definitions come first and the load-specific kinds are appended, so a
            // missing Kind here leaves factory series such as "GreenDashed" without a matching
            // definition.
            var definitions = base.CreateDisplayDefinitions();

            definitions.AddRange(
                new List<DisplayDefinition>
                {
                    new ()
                    {
                        // Connected = false draws each point as a separate symbol. Templates are
                        // parsed from XAML text supplied by ChartHelper, and "as" yields null if
                        // the parsed object is not of the expected template type.
                        Kind = "BlueCross",
                        Connected = false,
                        SymbolTemplate =  XamlReader.Parse(ChartHelper.GetTemplateText("ControlTemplate", "BlueCross", null)) as System.Windows.Controls.ControlTemplate,
                        LegendItemTemplate = XamlReader.Parse(ChartHelper.GetTemplateText("DataTemplate", "BlueCross", null)) as System.Windows.DataTemplate,
                    },
                    new ()
                    {
                        Kind = "GreenCross",
                        Connected = false,
                        SymbolTemplate =  XamlReader.Parse(ChartHelper.GetTemplateText("ControlTemplate", "GreenCross", null)) as System.Windows.Controls.ControlTemplate,
                        LegendItemTemplate = XamlReader.Parse(ChartHelper.GetTemplateText("DataTemplate", "GreenCross", null)) as System.Windows.DataTemplate,
                    },
                    new ()
                    {
                        Kind = "GreenDashed",
                        Connected = true,
                        Stroke = Brushes.DarkGreen,
                        StrokeDashArray = [3, 2, 3, 2],
                        StrokeThickness = 3
                    },
                });
            // The combined list of base and load-specific definitions goes back to the base class.
            return definitions;
        }
    }
}
