// Stand-in for the Stimulsoft report engine (Stimulsoft.Report.Components), written from its callers: the page,
// band, text, image and table components that generated report code creates and configures. The components keep
// what is set on them and their child lists; the stand-in lays out and draws nothing.
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report
{
    /// <summary>Common root of components and styles: a named element of a report.</summary>
    public abstract class StiBase
    {
        public string Name { get; set; }
    }
}

namespace Stimulsoft.Report.Components
{
    public enum StiDockStyle { None, Left, Right, Top, Bottom, Fill }
    public enum StiPrintOnType { AllPages = 0, ExceptFirstPage = 1, ExceptLastPage = 2, ExceptFirstAndLastPage = 3, OnlyFirstPage = 4, OnlyLastPage = 5 }
    public enum StiShiftMode { None = 0, IncreasingSize = 1, DecreasingSize = 2, OnlyInWidthOfComponent = 4 }
    public enum StiSystemTextType { None, Expression, DataColumn, SystemVariables, Totals, Formula }
    public enum StiTextQuality { Standard, Typographic, Wysiwyg }
    public enum StiPageOrientation { Portrait, Landscape }
    public enum StiColumnDirection { AcrossThenDown, DownThenAcross }
    public enum StiGroupSortDirection { Ascending, Descending, None }
    public enum StiCheckStyle { None, Cross, Check, CrossRectangle, CheckRectangle, CrossCircle, DotCircle, DotRectangle, NoneCircle, NoneRectangle }

    [Flags]
    public enum StiRestrictions { None = 0, AllowMove = 1, AllowResize = 2, AllowSelect = 4, AllowChange = 8, AllowDelete = 16, All = 31 }

    [Flags]
    public enum StiConditionPermissions { None = 0, Font = 1, FontSize = 2, FontStyleBold = 4, FontStyleItalic = 8, FontStyleUnderline = 16, FontStyleStrikeout = 32, TextColor = 64, BackColor = 128, Borders = 256, All = 511 }

    public delegate string StiGetValue(StiComponent sender);
    public enum StiProcessAt { None, EndOfReport, EndOfPage }

    public interface IStiBrush { StiBrush Brush { get; set; } }
    public interface IStiTextBrush { StiBrush TextBrush { get; set; } }
    public interface IStiBorder { StiBorder Border { get; set; } }

    public class StiMargins
    {
        public StiMargins() { }
        public StiMargins(double left, double right, double top, double bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }

    public class StiComponent : StiBase, IStiBrush, IStiBorder
    {
        public StiReport Report { get; set; }
        public StiPage Page { get; set; }
        public StiContainer Parent { get; set; }
        public string Guid { get; set; }
        public string ComponentPlacement { get; set; }
        public string ComponentStyle { get; set; }
        public RectangleD ClientRectangle { get; set; }
        public double Width => ClientRectangle.Width;
        public StiBorder Border { get; set; } = new StiBorder();
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);
        public object Interaction { get; set; }
        public object TagValue { get; set; }
        public object ToolTipValue { get; set; }
        public object HyperlinkValue { get; set; }
        public SizeD MaxSize { get; set; }
        public StiDockStyle DockStyle { get; set; }
        public StiPrintOnType PrintOn { get; set; }
        public StiShiftMode ShiftMode { get; set; } = StiShiftMode.IncreasingSize;
        public StiRestrictions Restrictions { get; set; } = StiRestrictions.All;
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool CanBreak { get; set; }
        public bool GrowToHeight { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// BeforePrint and GetBookmark are never raised in this stub, which renders nothing;
        /// Stimulsoft raises them while it renders the report.
        /// </summary>
        public event EventHandler BeforePrint;
        public event StiValueEventHandler GetBookmark;
    }

    public class StiComponentsCollection : List<StiComponent>
    {
        public StiComponentsCollection() { }
        public StiComponentsCollection(StiContainer parent) { Parent = parent; }
        public StiContainer Parent { get; }
        public new void Add(StiComponent component)
        {
            if (Parent != null) component.Parent = Parent;
            base.Add(component);
        }
        public void AddRange(StiComponent[] components) { foreach (var c in components) Add(c); }
    }

    public class StiContainer : StiComponent
    {
        public StiContainer() { Components = new StiComponentsCollection(this); }
        public StiComponentsCollection Components { get; }

        /// <summary>All components in this container and its sub-containers.</summary>
        public StiComponentsCollection GetComponents()
        {
            var all = new StiComponentsCollection();
            foreach (var c in Components)
            {
                all.Add(c);
                if (c is StiContainer container) all.AddRange(container.GetComponents().ToArray());
            }
            return all;
        }
    }

    public class StiPage : StiContainer
    {
        public double PageWidth { get; set; }
        public double PageHeight { get; set; }
        public StiMargins Margins { get; set; } = new StiMargins();
        public StiPageOrientation Orientation { get; set; }
        public System.Drawing.Printing.PaperKind PaperSize { get; set; }
        public bool ResetPageNumber { get; set; }
        public StiWatermark Watermark { get; set; } = new StiWatermark();
        public event EventHandler Rendering;
    }

    public class StiWatermark
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public StiBrush TextBrush { get; set; }
    }

    public class StiPanel : StiContainer { }
    public class StiClone : StiContainer { public StiContainer Container { get; set; } }
    public class StiSubReport : StiContainer { }

    public abstract class StiBand : StiContainer
    {
        public double MinHeight { get; set; }
    }

    public class StiPageHeaderBand : StiBand { }
    public class StiPageFooterBand : StiBand { }
    public class StiReportTitleBand : StiBand { }
    public class StiEmptyBand : StiBand { }
    public class StiFooterBand : StiBand { }
    public class StiGroupFooterBand : StiBand { }

    public class StiHeaderBand : StiBand
    {
        public bool KeepHeaderTogether { get; set; }
        public bool PrintIfEmpty { get; set; }
        public bool PrintOnAllPages { get; set; }
    }

    public class StiCrossHeaderBand : StiHeaderBand
    {
        public double MinWidth { get; set; }
        public double MaxWidth { get; set; }
    }

    public class StiGroupHeaderBand : StiBand
    {
        public bool KeepGroupTogether { get; set; }
        public StiGroupSortDirection SortDirection { get; set; }
        public event StiValueEventHandler GetValue;
    }

    public class StiDataBand : StiBand
    {
        public string DataSourceName { get; set; }
        public string DataRelationName { get; set; }
        public string BusinessObjectGuid { get; set; }
        public string[] Sort { get; set; }
        public int CountData { get; set; }
        public int Columns { get; set; }
        public double ColumnWidth { get; set; }
        public double ColumnGaps { get; set; }
        public StiColumnDirection ColumnDirection { get; set; }
    }

    public class StiCrossDataBand : StiDataBand
    {
        public double MinWidth { get; set; }
        public double MaxWidth { get; set; }
    }

    /// <summary>A data band whose rows form a tree: a row's MasterKeyDataColumn holds the KeyDataColumn of its parent
    /// row (ParentValue at the roots), and each level is indented by Indent.</summary>
    public class StiHierarchicalBand : StiDataBand
    {
        public string KeyDataColumn { get; set; }
        public string MasterKeyDataColumn { get; set; }
        public string ParentValue { get; set; }
        public double Indent { get; set; }
    }

    /// <summary>The text expression of a text component.</summary>
    public class StiExpression
    {
        public StiExpression() { }
        public StiExpression(string value) { Value = value; }
        public string Value { get; set; }
        public static implicit operator StiExpression(string value) => new StiExpression(value);
        public override string ToString() => Value;
    }

    public class StiSimpleText : StiComponent
    {
        public StiExpression Text { get; set; } = new StiExpression();
        public string TextValue { get; set; }
        public StiProcessAt ProcessAt { get; set; }
        public bool ProcessAtEnd { get; set; }
        /// <summary>
        /// GetValue and TextProcess are never raised here either, so TextValue changes only when it
        /// is set or through SetText.
        /// </summary>
        public event StiGetValueEventHandler GetValue;
        public event StiValueEventHandler TextProcess;

        private StiGetValue _pendingText;

        /// <summary>Defers the text: the delegate gives it when the report ends rendering (ProcessEndRenderSetText).</summary>
        public void SetText(StiGetValue getValue) => _pendingText = getValue;

        /// <summary>Sets the deferred texts of the report's text components from their delegates.</summary>
        public static void ProcessEndRenderSetText(StiReport report)
        {
            foreach (var text in report.Pages.SelectMany(p => p.GetComponents()).OfType<StiSimpleText>().Where(t => t._pendingText != null))
            {
                text.TextValue = text._pendingText(text);
                text._pendingText = null;
            }
        }

        /// <summary>Runs the end-render steps of text components that wait for the end of rendering
        /// (totals printed at the end). The stand-in renders nothing, so none is pending.</summary>
        public static void CheckEndRenderRuntimes(StiReport report) { }
    }

    public class StiText : StiSimpleText, IStiTextBrush
    {
        public Font Font { get; set; }
        public StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.Black);
        public StiTextOptions TextOptions { get; set; }
        public StiTextHorAlignment HorAlignment { get; set; }
        public StiVertAlignment VertAlignment { get; set; }
        public StiSystemTextType Type { get; set; }
        public StiTextQuality TextQuality { get; set; }
        public StiMargins Margins { get; set; } = new StiMargins();
        public SizeD MinSize { get; set; }
        public bool AllowHtmlTags { get; set; }
        public bool AutoWidth { get; set; }
        public object Indicator { get; set; }
    }

    /// <summary>A text component whose value is RTF.</summary>
    public class StiRichText : StiSimpleText { }

    public class StiView : StiComponent
    {
        public bool AspectRatio { get; set; }
        public bool Stretch { get; set; }
        public bool Smoothing { get; set; } = true;
        public double MultipleFactor { get; set; } = 1;
        public StiHorAlignment HorAlignment { get; set; }
        public StiVertAlignment VertAlignment { get; set; }
    }

    public class StiImage : StiView
    {
        public string DataColumn { get; set; }
        public byte[] ImageBytes { get; set; }
        public Image Image { get; set; }
        public Color IconColor { get; set; }
        public StiMargins Margins { get; set; } = new StiMargins();
    }

    public class StiCheckBox : StiComponent, IStiTextBrush
    {
        public StiCheckStyle CheckStyleForTrue { get; set; }
        public StiCheckStyle CheckStyleForFalse { get; set; }
        public Color ContourColor { get; set; }
        public StiBrush TextBrush { get; set; }
        public event StiValueEventHandler GetChecked;
    }

    public abstract class StiPrimitive : StiComponent { }

    public abstract class StiLinePrimitive : StiPrimitive
    {
        public StiCap StartCap { get; set; }
        public StiCap EndCap { get; set; }
    }

    public class StiHorizontalLinePrimitive : StiLinePrimitive { }

    public static class StiConditionHelper
    {
        /// <summary>Gives the component the named style of its report, as a condition does.</summary>
        public static void Apply(object sender, string styleName)
        {
            if (sender is StiComponent component) component.ComponentStyle = styleName;
        }

        /// <summary>Sets the font parts that the permissions allow on a text component.</summary>
        public static void ApplyFont(object sender, Font font, StiConditionPermissions permissions)
        {
            // Only the Font and FontStyleBold flags are tested, and then the whole font is
            // assigned. A permission for size, italic, underline or strikeout alone leaves the
            // font unchanged in this stub, whereas Stimulsoft applies each permitted part of the
            // font.
            if (sender is StiText text && (permissions & (StiConditionPermissions.Font | StiConditionPermissions.FontStyleBold)) != 0)
                text.Font = font;
        }
    }
}

namespace Stimulsoft.Report.Components.Table
{
    public class StiTable : StiDataBand
    {
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public int HeaderRowsCount { get; set; }
        public int NumberID { get; set; }
        public object TableStyleFX { get; set; }
    }

    public class StiTableCell : StiText
    {
        public int ID { get; set; }
        public int[] JoinCells { get; set; }
    }

    public class StiTableCellImage : StiImage
    {
        public int ID { get; set; }
        public int[] JoinCells { get; set; }
    }

    public class StiTableCellCheckBox : StiCheckBox
    {
        public int ID { get; set; }
        public int[] JoinCells { get; set; }
    }
}

namespace Stimulsoft.Report.Components.TextFormats
{
    public static class StiGeneralFormatService
    {
        /// <summary>Turns a negative zero (-0.0) into zero so that it prints as "0"; other values pass unchanged.</summary>
        public static object CorrectNegativeZero(object value) => value switch
        {
            double d when d == 0 => 0d,
            float f when f == 0 => 0f,
            decimal m when m == 0 => 0m,
            _ => value,
        };
    }
}
