/*
 * Draws read and write curves on a chart and marks the user's input on them with arrows. Every
 * dependency property below shares one change callback, so setting any of them reruns the whole
 * pipeline. FieldDataCalculator produces the read and write series, a center point is derived from
 * the input and the calculator's result, the axes are rescaled around that point, and the arrow
 * annotations are rebuilt against the new axis limits. The Source string sets the direction: when
 * it equals the DataVolume target string, UserInput is an x value and a speed is computed for y;
 * otherwise UserInput is a y value and a data volume is computed for x. Read calculations use
 * KRead and TRead, write calculations use KWrite and TWrite, and both share UserInput, MemSize and
 * Lx.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using C1.WPF.C1Chart;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Controls
{
    public partial class FieldDataChart : UserControl
    {
        /// <summary>
        /// Each registration passes OnInputPropertyChanged as its change callback. A caller that
        /// sets several properties in a row therefore triggers one full recalculation for each
        /// property whose value actually changes, and the in-between states, with default zeros or
        /// a null Source, are drawn too.
        /// </summary>
        public static readonly DependencyProperty LxProperty = DependencyProperty.Register(
          "Lx", typeof(double), typeof(FieldDataChart), new PropertyMetadata(0.0, OnInputPropertyChanged));
        public static readonly DependencyProperty MemSizeProperty = DependencyProperty.Register(
          "MemSize", typeof(int), typeof(FieldDataChart), new PropertyMetadata(0, OnInputPropertyChanged));
        public static readonly DependencyProperty TReadProperty = DependencyProperty.Register(
          "TRead", typeof(double), typeof(FieldDataChart), new PropertyMetadata(0.0, OnInputPropertyChanged));
        public static readonly DependencyProperty TWriteProperty = DependencyProperty.Register(
          "TWrite", typeof(double), typeof(FieldDataChart), new PropertyMetadata(0.0, OnInputPropertyChanged));
        public static readonly DependencyProperty KWriteProperty = DependencyProperty.Register(
          "KWrite", typeof(double), typeof(FieldDataChart), new PropertyMetadata(0.0, OnInputPropertyChanged));
        public static readonly DependencyProperty KReadProperty = DependencyProperty.Register(
          "KRead", typeof(double), typeof(FieldDataChart), new PropertyMetadata(0.0, OnInputPropertyChanged));
        public static readonly DependencyProperty UserInputProperty = DependencyProperty.Register(
          "UserInput", typeof(double), typeof(FieldDataChart), new PropertyMetadata(0.0, OnInputPropertyChanged));
        public static readonly DependencyProperty ResReadProperty = DependencyProperty.Register(
          "ResRead", typeof(double), typeof(FieldDataChart), new PropertyMetadata(0.0, OnInputPropertyChanged));
        public static readonly DependencyProperty ResWriteProperty = DependencyProperty.Register(
          "ResWrite", typeof(double), typeof(FieldDataChart), new PropertyMetadata(0.0, OnInputPropertyChanged));
        /// <summary>
        /// Source defaults to null, which fails the string comparison in every method and so
        /// selects the branch where UserInput is the y value.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
          "Source", typeof(string), typeof(FieldDataChart), new PropertyMetadata(null, OnInputPropertyChanged));

        /// <summary>
        /// A calculator result with a magnitude below this is treated as zero: no arrow is drawn
        /// for it, and CalculateDesiredCenterPoint uses the other curve's value in its place.
        /// </summary>
        private const double ZeroTolerance = 0.001;
        /// <summary>
        /// Created once in the constructor and reused for every recalculation; the methods below
        /// call it again with the same inputs rather than sharing results.
        /// </summary>
        private readonly FieldDataCalculator _calculator;

        public FieldDataChart()
        {
            InitializeComponent();

            _calculator = new FieldDataCalculator();
        }


        public double KRead
        {
            get => (double)GetValue(KReadProperty);
            set => SetValue(KReadProperty, value);
        }

        public double KWrite
        {
            get => (double)GetValue(KWriteProperty);
            set => SetValue(KWriteProperty, value);
        }

        public double Lx
        {
            get => (double)GetValue(LxProperty);
            set => SetValue(LxProperty, value);
        }

        public int MemSize
        {
            get => (int)GetValue(MemSizeProperty);
            set => SetValue(MemSizeProperty, value);
        }

        public double ResRead
        {
            get => (double)GetValue(ResReadProperty);
            set => SetValue(ResReadProperty, value);
        }

        public double ResWrite
        {
            get => (double)GetValue(ResWriteProperty);
            set => SetValue(ResWriteProperty, value);
        }

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public double TRead
        {
            get => (double)GetValue(TReadProperty);
            set => SetValue(TReadProperty, value);
        }

        public double TWrite
        {
            get => (double)GetValue(TWriteProperty);
            set => SetValue(TWriteProperty, value);
        }

        public double UserInput
        {
            get => (double)GetValue(UserInputProperty);
            set => SetValue(UserInputProperty, value);
        }

        /// <summary>
        /// Write arrows and read arrows are independent of each other; each method assigns only its
        /// own pair of series.
        /// </summary>
        private void AddArrowAnnotations()
        {
            AddWriteArrorwAnnotations();
            AddReadArrorwAnnotations();
        }

        private void AddReadArrorwAnnotations()
        {
            // Starting from empty sequences means the series are still reassigned when no arrow is
            // drawn, which clears arrows left over from the previous input.
            IEnumerable<ChartDataPoint> readArrowHorizontal = Enumerable.Empty<ChartDataPoint>();
            IEnumerable<ChartDataPoint> readArrowVertical = Enumerable.Empty<ChartDataPoint>();

            // Data-volume input: the marked point is (UserInput, computed speed). The vertical
            // arrow runs up from the x axis to that point, and the horizontal arrow runs from the
            // point left to the y axis, so the arrows lead from the input axis to the result axis.
            if (Source == "RfidConfigurator.FieldData.Target.DataVolume")
            {
                var speedResult = _calculator.SpeedFromDataVolume(
                    UserInput, MemSize, Lx, KRead, TRead);

                if (System.Math.Abs(speedResult.Value) > ZeroTolerance)
                {
                    var targetPointOnArrowHorizontal = new Point(UserInput, speedResult.Value);
                    var baseLinePointLeftHorizontal = new Point(XAxis.Min, speedResult.Value);
                    var baseLinePointOnXAxis = new Point(UserInput, YAxis.Min);
                    var targetPointOnArrowMid = new Point(UserInput, speedResult.Value);

                    readArrowHorizontal = GeometryGenerator.CreateArrow(YAxis, XAxis, targetPointOnArrowHorizontal, baseLinePointLeftHorizontal);
                    readArrowVertical = GeometryGenerator.CreateArrow(YAxis, XAxis, baseLinePointOnXAxis, targetPointOnArrowMid);
                }
            }
            else
            {
                // Speed input: the marked point is (computed data volume, UserInput). The
                // horizontal arrow runs from the y axis to the point, and the vertical arrow runs
                // from the point down to the x axis.
                var daataVolumeResult = _calculator.DataVolumeFromSpeed(
                    UserInput, MemSize, Lx, KRead, TRead);


                // A result near zero draws nothing, so both read arrow series stay empty.
                if (System.Math.Abs(daataVolumeResult.Value) > ZeroTolerance)
                {
                    var baseLinePointLeftHorizontal = new Point(XAxis.Min, UserInput);
                    var targetPointOnArrowHorizontal = new Point(daataVolumeResult.Value, UserInput);
                    var targetPointOnArrowMid = new Point(daataVolumeResult.Value, UserInput);
                    var baseLinePointOnXAxis = new Point(daataVolumeResult.Value, YAxis.Min);

                    readArrowHorizontal = GeometryGenerator.CreateArrow(YAxis, XAxis, baseLinePointLeftHorizontal, targetPointOnArrowHorizontal);
                    readArrowVertical = GeometryGenerator.CreateArrow(YAxis, XAxis, targetPointOnArrowMid, baseLinePointOnXAxis);
                }
            }

            ((DataSeries)ReadArrowSeriesHorizontal).ItemsSource = readArrowHorizontal;
            ((DataSeries)ReadArrowSeriesVertical).ItemsSource = readArrowVertical;
        }

        /// <summary>
        /// Same geometry as AddReadArrorwAnnotations but with KWrite, TWrite and the write arrow
        /// series; the two must stay in step for read and write arrows to follow the same layout.
        /// </summary>
        private void AddWriteArrorwAnnotations()
        {
            IEnumerable<ChartDataPoint> writeArrowHorizontal = Enumerable.Empty<ChartDataPoint>();
            IEnumerable<ChartDataPoint> writeArrowVertical = Enumerable.Empty<ChartDataPoint>();

            if (Source == "RfidConfigurator.FieldData.Target.DataVolume")
            {
                var speedResult = _calculator.SpeedFromDataVolume(
                    UserInput, MemSize, Lx, KWrite, TWrite);

                if (System.Math.Abs(speedResult.Value) > ZeroTolerance)
                {
                    var targetPointOnArrowHorizontal = new Point(UserInput, speedResult.Value);
                    var baseLinePointLeftHorizontal = new Point(XAxis.Min, speedResult.Value);
                    var baseLinePointOnXAxis = new Point(UserInput, YAxis.Min);
                    var targetPointOnArrowMid = new Point(UserInput, speedResult.Value);

                    writeArrowHorizontal = GeometryGenerator.CreateArrow(YAxis, XAxis, targetPointOnArrowHorizontal, baseLinePointLeftHorizontal);
                    writeArrowVertical = GeometryGenerator.CreateArrow(YAxis, XAxis, baseLinePointOnXAxis, targetPointOnArrowMid);
                }
            }
            else
            {
                var daataVolumeResult = _calculator.DataVolumeFromSpeed(
                    UserInput, MemSize, Lx, KWrite, TWrite);


                if (System.Math.Abs(daataVolumeResult.Value) > ZeroTolerance)
                {
                    var baseLinePointLeftHorizontal = new Point(XAxis.Min, UserInput);
                    var targetPointOnArrowHorizontal = new Point(daataVolumeResult.Value, UserInput);
                    var targetPointOnArrowMid = new Point(daataVolumeResult.Value, UserInput);
                    var baseLinePointOnXAxis = new Point(daataVolumeResult.Value, YAxis.Min);

                    writeArrowHorizontal = GeometryGenerator.CreateArrow(YAxis, XAxis, baseLinePointLeftHorizontal, targetPointOnArrowHorizontal);
                    writeArrowVertical = GeometryGenerator.CreateArrow(YAxis, XAxis, targetPointOnArrowMid, baseLinePointOnXAxis);
                }
            }

            ((DataSeries)WriteArrowSeriesHorizontal).ItemsSource = writeArrowHorizontal;
            ((DataSeries)WriteArrowSeriesVertical).ItemsSource = writeArrowVertical;
        }

        /// <summary>
        /// Doubling the center makes each axis run from 0 to twice the point, which puts the point
        /// in the middle. Example: center (50, 12.5) gives X 0..100 with MajorUnit 25 and Y 0..25
        /// with MajorUnit 6.25, four major intervals each. A zero or negative coordinate gives a
        /// maximum of 1 instead, so neither axis ends up with a zero or inverted span.
        /// </summary>
        private void AdjustAxisScaling(Point desiredCenter)
        {
            var xOffset = desiredCenter.X * 2;
            var yOffset = desiredCenter.Y * 2;

            XAxis.Min = 0;
            XAxis.Max = xOffset > 0 ? xOffset : 1;
            XAxis.MajorUnit = XAxis.Max / 4;

            YAxis.Min = 0;
            YAxis.Max = yOffset > 0 ? yOffset : 1;
            YAxis.MajorUnit = YAxis.Max / 4;
        }

        /// <summary>
        /// Averages the read and write positions along the computed axis. The input-axis coordinate
        /// is UserInput for both curves, so its average is simply UserInput.
        /// </summary>
        private Point CalculateDesiredCenterPoint()
        {
            double xOffsetTempRead;
            double yOffsetTempRead;

            double xOffsetTempWrite;
            double yOffsetTempWrite;

            double yOffset;
            double xOffset;
            if (Source == "RfidConfigurator.FieldData.Target.DataVolume")
            {
                var resultReadSpeed = _calculator.SpeedFromDataVolume(
                    UserInput, MemSize, Lx, KRead, TRead);

                var resultWriteSpeed = _calculator.SpeedFromDataVolume(
                    UserInput, MemSize, Lx, KWrite, TWrite);

                yOffsetTempRead = resultReadSpeed.Value;
                yOffsetTempWrite = resultWriteSpeed.Value;

                xOffsetTempRead = UserInput;
                xOffsetTempWrite = UserInput;

                // Sometimes one or another is 0 so take the one that is not.
                if (System.Math.Abs(yOffsetTempRead) < ZeroTolerance)
                {
                    // Example: a read speed of 0 and a write speed of 8 become 8 and 8, which
                    // averages to 8 instead of 4.
                    yOffsetTempRead = yOffsetTempWrite;
                }

                if (System.Math.Abs(yOffsetTempWrite) < ZeroTolerance)
                {
                    // This runs after the read value may already have been replaced, so after both
                    // checks the two values are either both non-zero or both near zero. When both
                    // are near zero, neither is replaced.
                    yOffsetTempWrite = yOffsetTempRead;
                }

            }
            else
            {
                var resultReadDataVolume = _calculator.DataVolumeFromSpeed(UserInput, MemSize, Lx, KRead, TRead);

                var resultWriteDataVolume = _calculator.DataVolumeFromSpeed(UserInput, MemSize, Lx, KWrite, TWrite);


                yOffsetTempRead = UserInput;
                yOffsetTempWrite = UserInput;

                xOffsetTempRead = resultReadDataVolume.Value;
                xOffsetTempWrite = resultWriteDataVolume.Value;

                // Sometimes one or another is 0 so take the one that is not.
                if (System.Math.Abs(xOffsetTempRead) < ZeroTolerance)
                {
                    xOffsetTempRead = xOffsetTempWrite;
                }

                if (System.Math.Abs(xOffsetTempWrite) < ZeroTolerance)
                {
                    xOffsetTempWrite = xOffsetTempRead;
                }
            }

            // Averaging centers the view between the read and write marks, so both remain visible
            // after AdjustAxisScaling doubles the center.
            var xOffsetAvg = (xOffsetTempRead + xOffsetTempWrite) / 2;
            yOffset = (yOffsetTempRead + yOffsetTempWrite) / 2;
            xOffset = xOffsetAvg;

            // Mitte definieren
            return new Point(xOffset, yOffset);
        }

        /// <summary>
        /// All property callbacks come through this static handler, which forwards to the instance
        /// so that a single method rebuilds the chart.
        /// </summary>
        private static void OnInputPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
            => ((FieldDataChart)d).OnInputPropertyChanged();

        private void OnInputPropertyChanged()
        {
            List<ChartDataPoint> readSeries;
            List<ChartDataPoint> writeSeries;


            // In data-volume mode ChartValues receives null as its second argument; in the other
            // mode it receives ResRead or ResWrite.
            if (Source == "RfidConfigurator.FieldData.Target.DataVolume")
            {
                readSeries = _calculator.ChartValues(UserInput, null, MemSize, Lx, KRead, TRead).ToList();
                writeSeries = _calculator.ChartValues(UserInput, null, MemSize, Lx, KWrite, TWrite).ToList();
            }
            else
            {
                readSeries = _calculator.ChartValues(UserInput, ResRead, MemSize, Lx, KRead, TRead).ToList();
                writeSeries = _calculator.ChartValues(UserInput, ResWrite, MemSize, Lx, KWrite, TWrite).ToList();
            }

            ((DataSeries)ReadSeries).ItemsSource = readSeries;
            ((DataSeries)WriteSeries).ItemsSource = writeSeries;

            // Order matters here. The axes are rescaled before the arrows are built, because arrow
            // endpoints use XAxis.Min and YAxis.Min and CreateArrow sizes the arrow heads from the
            // axis ranges. Reversing the order would draw the arrows against the previous scale.
            var desiredCenter = CalculateDesiredCenterPoint();
            AdjustAxisScaling(desiredCenter);

            AddArrowAnnotations();
        }
    }
}
