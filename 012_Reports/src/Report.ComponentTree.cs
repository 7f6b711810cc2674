/*
 * Builds the report's component tree and registers its pages, styles and data dictionary entries.
 * First it points each band, text, image and line on Page3 and Page4 at its owning page and its
 * parent container. Then it attaches a handler to the report's EndRender event. Next it fills each
 * container's Components collection by clearing it and adding its children in the order given, and
 * finally it replaces the Pages and Styles collections and adds three business objects. All work
 * is done on fields of this partial class, so those fields must already hold component objects
 * when the method runs.
 */
namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {

        /// <summary>
        /// Only assigns references and fills collections; it creates no component and reads no
        /// data. Any field it touches that is still null throws NullReferenceException at its first
        /// use. The order is fixed: Page and Parent links, then the EndRender subscription, then
        /// Components lists, then Pages, Styles and the dictionary.
        /// </summary>
        public void InitializeComponent4()
        {
            //
            // HeaderBand16
            //
            this.HeaderBand16.Page = this.Page3;
            // Panel4 is the container for this band and for the following header, data and empty
            // bands on Page3. Page stays Page3 for every component below, even where Parent is a
            // band or cross band several levels down, so Page names the owning page while Parent
            // names the immediate container.
            this.HeaderBand16.Parent = this.Panel4;
            //
            // Text62
            //
            this.Text62.Page = this.Page3;
            // Text62 is the single text of HeaderBand16, matching the one-item list HeaderBand16
            // receives further down.
            this.Text62.Parent = this.HeaderBand16;
            //
            // DataBand14
            //
            this.DataBand14.Page = this.Page3;
            // DataBand14 follows HeaderBand16 inside Panel4. Instead of plain texts it parents a
            // cross header band and a cross data band.
            this.DataBand14.Parent = this.Panel4;
            //
            // CrossHeaderBand18
            //
            this.CrossHeaderBand18.Page = this.Page3;
            // Both cross bands of this group have DataBand14 as Parent. The same header band, data
            // band, cross header, cross data shape repeats for DataBand15, DataBand16 and
            // DataBand17 below, with the cross band numbers rising by two each time: 18, 20, 22,
            // 24.
            this.CrossHeaderBand18.Parent = this.DataBand14;
            //
            // Text64
            //
            this.Text64.Page = this.Page3;
            // Text64, Text65 and Text66 share CrossHeaderBand18 as Parent and appear in that order
            // in its Components list below.
            this.Text64.Parent = this.CrossHeaderBand18;
            //
            // Text65
            //
            this.Text65.Page = this.Page3;
            this.Text65.Parent = this.CrossHeaderBand18;
            //
            // Text66
            //
            this.Text66.Page = this.Page3;
            this.Text66.Parent = this.CrossHeaderBand18;
            //
            // CrossDataBand18
            //
            this.CrossDataBand18.Page = this.Page3;
            // CrossDataBand18 holds only Text67, giving one text per cross data band against three
            // in the cross header band.
            this.CrossDataBand18.Parent = this.DataBand14;
            //
            // Text67
            //
            this.Text67.Page = this.Page3;
            this.Text67.Parent = this.CrossDataBand18;
            //
            // HeaderBand17
            //
            this.HeaderBand17.Page = this.Page3;
            // HeaderBand17 starts the second repetition of the group and, like HeaderBand16, is
            // parented directly to Panel4 rather than to a data band.
            this.HeaderBand17.Parent = this.Panel4;
            //
            // Text68
            //
            this.Text68.Page = this.Page3;
            this.Text68.Parent = this.HeaderBand17;
            //
            // DataBand15
            //
            this.DataBand15.Page = this.Page3;
            // DataBand15 plays the same role for CrossHeaderBand20 and CrossDataBand20 that
            // DataBand14 plays for the 18 pair.
            this.DataBand15.Parent = this.Panel4;
            //
            // CrossHeaderBand20
            //
            this.CrossHeaderBand20.Page = this.Page3;
            this.CrossHeaderBand20.Parent = this.DataBand15;
            //
            // Text70
            //
            this.Text70.Page = this.Page3;
            this.Text70.Parent = this.CrossHeaderBand20;
            //
            // Text71
            //
            this.Text71.Page = this.Page3;
            this.Text71.Parent = this.CrossHeaderBand20;
            //
            // Text72
            //
            this.Text72.Page = this.Page3;
            this.Text72.Parent = this.CrossHeaderBand20;
            //
            // CrossDataBand20
            //
            this.CrossDataBand20.Page = this.Page3;
            this.CrossDataBand20.Parent = this.DataBand15;
            //
            // Text73
            //
            this.Text73.Page = this.Page3;
            this.Text73.Parent = this.CrossDataBand20;
            //
            // HeaderBand18
            //
            this.HeaderBand18.Page = this.Page3;
            // HeaderBand18 and DataBand16 form the third repetition, with cross bands numbered 22.
            this.HeaderBand18.Parent = this.Panel4;
            //
            // Text74
            //
            this.Text74.Page = this.Page3;
            this.Text74.Parent = this.HeaderBand18;
            //
            // DataBand16
            //
            this.DataBand16.Page = this.Page3;
            this.DataBand16.Parent = this.Panel4;
            //
            // CrossHeaderBand22
            //
            this.CrossHeaderBand22.Page = this.Page3;
            this.CrossHeaderBand22.Parent = this.DataBand16;
            //
            // Text76
            //
            this.Text76.Page = this.Page3;
            this.Text76.Parent = this.CrossHeaderBand22;
            //
            // Text77
            //
            this.Text77.Page = this.Page3;
            this.Text77.Parent = this.CrossHeaderBand22;
            //
            // Text78
            //
            this.Text78.Page = this.Page3;
            this.Text78.Parent = this.CrossHeaderBand22;
            //
            // CrossDataBand22
            //
            this.CrossDataBand22.Page = this.Page3;
            this.CrossDataBand22.Parent = this.DataBand16;
            //
            // Text79
            //
            this.Text79.Page = this.Page3;
            this.Text79.Parent = this.CrossDataBand22;
            //
            // HeaderBand19
            //
            this.HeaderBand19.Page = this.Page3;
            // HeaderBand19 and DataBand17 form the fourth and last repetition, with cross bands
            // numbered 24.
            this.HeaderBand19.Parent = this.Panel4;
            //
            // Text80
            //
            this.Text80.Page = this.Page3;
            this.Text80.Parent = this.HeaderBand19;
            //
            // DataBand17
            //
            this.DataBand17.Page = this.Page3;
            this.DataBand17.Parent = this.Panel4;
            //
            // CrossHeaderBand24
            //
            this.CrossHeaderBand24.Page = this.Page3;
            this.CrossHeaderBand24.Parent = this.DataBand17;
            //
            // Text82
            //
            this.Text82.Page = this.Page3;
            this.Text82.Parent = this.CrossHeaderBand24;
            //
            // Text83
            //
            this.Text83.Page = this.Page3;
            this.Text83.Parent = this.CrossHeaderBand24;
            //
            // Text84
            //
            this.Text84.Page = this.Page3;
            this.Text84.Parent = this.CrossHeaderBand24;
            //
            // CrossDataBand24
            //
            this.CrossDataBand24.Page = this.Page3;
            this.CrossDataBand24.Parent = this.DataBand17;
            //
            // Text85
            //
            this.Text85.Page = this.Page3;
            this.Text85.Parent = this.CrossDataBand24;
            //
            // EmptyBand2
            //
            this.EmptyBand2.Page = this.Page3;
            // EmptyBand2 closes Panel4. It is the last child both here and in Panel4's Components
            // list further down.
            this.EmptyBand2.Parent = this.Panel4;
            //
            // Page4
            //
            this.Page4.Report = this;
            //
            // PageHeaderBand3
            //
            this.PageHeaderBand3.Page = this.Page4;
            // From here on every component belongs to Page4, which was tied to this report just
            // above. Its page header and footer bands take the page itself as Parent, unlike the
            // Page3 bands, which sit inside Panel4.
            this.PageHeaderBand3.Parent = this.Page4;
            //
            // Text11
            //
            this.Text11.Page = this.Page4;
            // Text11 and Text21 share PageHeaderBand3 with an image and a line primitive, the same
            // four-part mix given to the page headers of Page2 and Page3 below.
            this.Text11.Parent = this.PageHeaderBand3;
            //
            // Text21
            //
            this.Text21.Page = this.Page4;
            this.Text21.Parent = this.PageHeaderBand3;
            //
            // Image1
            //
            this.Image1.Page = this.Page4;
            this.Image1.Parent = this.PageHeaderBand3;
            //
            // HorizontalLinePrimitive3
            //
            this.HorizontalLinePrimitive3.Page = this.Page4;
            this.HorizontalLinePrimitive3.Parent = this.PageHeaderBand3;
            //
            // PageFooterBand1
            //
            this.PageFooterBand1.Page = this.Page4;
            // PageFooterBand1 is the footer of Page4 and, like the other two page footers,
            // receives exactly three texts.
            this.PageFooterBand1.Parent = this.Page4;
            //
            // Text15
            //
            this.Text15.Page = this.Page4;
            this.Text15.Parent = this.PageFooterBand1;
            //
            // Text16
            //
            this.Text16.Page = this.Page4;
            this.Text16.Parent = this.PageFooterBand1;
            //
            // Text25
            //
            this.Text25.Page = this.Page4;
            this.Text25.Parent = this.PageFooterBand1;
            //
            // HeaderBand3
            //
            this.HeaderBand3.Page = this.Page4;
            // HeaderBand3 and DataBand4 are the only body bands placed straight on Page4; all
            // deeper Page4 content hangs under DataBand4.
            this.HeaderBand3.Parent = this.Page4;
            //
            // Text26
            //
            this.Text26.Page = this.Page4;
            this.Text26.Parent = this.HeaderBand3;
            //
            // DataBand4
            //
            this.DataBand4.Page = this.Page4;
            this.DataBand4.Parent = this.Page4;
            //
            // Panel6
            //
            this.Panel6.Page = this.Page4;
            // Under DataBand4 the nesting runs DataBand4, Panel6, Panel2, and then HeaderBand8 and
            // DataBand3. Parent here and the Components lists below are set separately, so moving
            // a component needs both changed together.
            this.Panel6.Parent = this.DataBand4;
            //
            // Panel2
            //
            this.Panel2.Page = this.Page4;
            this.Panel2.Parent = this.Panel6;
            //
            // HeaderBand8
            //
            this.HeaderBand8.Page = this.Page4;
            // HeaderBand8 and DataBand3 are siblings inside Panel2, so their texts form a header
            // and data pair within each DataBand4 row.
            this.HeaderBand8.Parent = this.Panel2;
            //
            // Text28
            //
            this.Text28.Page = this.Page4;
            this.Text28.Parent = this.HeaderBand8;
            //
            // Text29
            //
            this.Text29.Page = this.Page4;
            this.Text29.Parent = this.HeaderBand8;
            //
            // Text30
            //
            this.Text30.Page = this.Page4;
            this.Text30.Parent = this.HeaderBand8;
            //
            // Text33
            //
            this.Text33.Page = this.Page4;
            this.Text33.Parent = this.HeaderBand8;
            //
            // DataBand3
            //
            this.DataBand3.Page = this.Page4;
            // DataBand3 is a data band nested inside the content of another data band, DataBand4,
            // through two panels.
            this.DataBand3.Parent = this.Panel2;
            //
            // Text27
            //
            this.Text27.Page = this.Page4;
            this.Text27.Parent = this.DataBand3;
            //
            // Text31
            //
            this.Text31.Page = this.Page4;
            this.Text31.Parent = this.DataBand3;
            //
            // Text32
            //
            this.Text32.Page = this.Page4;
            this.Text32.Parent = this.DataBand3;
            //
            // Image11
            //
            this.Image11.Page = this.Page4;
            // Image11 sits beside Panel2 inside Panel6 rather than inside Panel2. It therefore
            // belongs to the DataBand4 content but not to the HeaderBand8 and DataBand3 pair.
            this.Image11.Parent = this.Panel6;
            // The EndRender handler is attached after all Page and Parent links are set. The
            // component lists below are cleared before they are refilled, but += adds one more
            // subscription on each call, so running this method twice makes the handler run twice
            // each time EndRender is raised.
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            // 
            // Page2
            // 
            this.Page2.Components.Clear();
            // Clear followed by AddRange makes Page2's list exactly these fifteen bands, however
            // often the method runs. The collection keeps the array order, and the body bands are
            // laid out in that order, so each header band sits directly before the data band that
            // follows it here.
            this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.HeaderBand1,
            this.DataBand1,
            this.HeaderBand7,
            this.DataBand7,
            this.HeaderBand11,
            this.DataBand6,
            this.HeaderBand4,
            this.DataBand5,
            this.HeaderBand5,
            this.DataBand9,
            this.HeaderBand6,
            this.DataBand2});
            // 
            // PageHeaderBand1
            // 
            this.PageHeaderBand1.Components.Clear();
            // Page2's page header holds two texts, an image and a line primitive.
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text12,
            this.Image2,
            this.Text42,
            this.HorizontalLinePrimitive2});
            // 
            // PageFooterBand2
            // 
            this.PageFooterBand2.Components.Clear();
            // Each of the three page footers in this method gets three texts; this one serves
            // Page2.
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text13,
            this.Text118,
            this.Text14});
            // 
            // ReportTitleBand2
            // 
            this.ReportTitleBand2.Components.Clear();
            // ReportTitleBand2 is the only report title band listed on any page here, and it
            // carries a text and an image.
            this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1,
            this.Image10});
            // 
            // HeaderBand1
            // 
            this.HeaderBand1.Components.Clear();
            // HeaderBand1 has a text only, while the header bands after it on Page2 each pair a
            // text with an image.
            this.HeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text2});
            // 
            // DataBand1
            // 
            this.DataBand1.Components.Clear();
            // DataBand1 holds two texts beneath the one-text HeaderBand1.
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text3,
            this.Text4});
            // 
            // HeaderBand7
            // 
            this.HeaderBand7.Components.Clear();
            // HeaderBand7, HeaderBand11, HeaderBand4, HeaderBand5 and HeaderBand6 each get one
            // text followed by one image.
            this.HeaderBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text18,
            this.Image4});
            // 
            // HeaderBand11
            // 
            this.HeaderBand11.Components.Clear();
            this.HeaderBand11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text44,
            this.Image5});
            // 
            // HeaderBand4
            // 
            this.HeaderBand4.Components.Clear();
            this.HeaderBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text6,
            this.Image6});
            // 
            // HeaderBand5
            // 
            this.HeaderBand5.Components.Clear();
            this.HeaderBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text7,
            this.Image8});
            // 
            // HeaderBand6
            // 
            this.HeaderBand6.Components.Clear();
            this.HeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text8,
            this.Image9});
            // 
            // Page3
            // 
            this.Page3.Components.Clear();
            // Page3's body consists of HeaderBand2 and DataBand8 only. The rest of its content is
            // reached through DataBand8, Panel3, DataBand12 and Panel4, whose lists are filled
            // further down.
            this.Page3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand2,
            this.PageFooterBand3,
            this.HeaderBand2,
            this.DataBand8});
            // 
            // PageHeaderBand2
            // 
            this.PageHeaderBand2.Components.Clear();
            // PageHeaderBand2 repeats the page header layout of Page2 for Page3: two texts, an
            // image and a line primitive.
            this.PageHeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text9,
            this.Image7,
            this.Text20,
            this.HorizontalLinePrimitive1});
            // 
            // PageFooterBand3
            // 
            this.PageFooterBand3.Components.Clear();
            this.PageFooterBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text17,
            this.Text19,
            this.Text24});
            // 
            // HeaderBand2
            // 
            this.HeaderBand2.Components.Clear();
            // HeaderBand2 holds a single text ahead of DataBand8.
            this.HeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text5});
            // 
            // Panel1
            // 
            this.Panel1.Components.Clear();
            // Inside Page3 the inner lists are filled before the lists that contain them: Panel1
            // and Panel5 here, then HeaderBand13, and so on up to DataBand8.
            this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text46,
            this.Text47,
            this.Text48});
            // 
            // Panel5
            // 
            this.Panel5.Components.Clear();
            // Panel5 mixes a plain text with CrossDataBand10, so a cross band can sit inside a
            // panel that is itself inside a header band.
            this.Panel5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text45,
            this.CrossDataBand10});
            // 
            // HeaderBand13
            // 
            this.HeaderBand13.Components.Clear();
            // HeaderBand13 holds two panels and no text of its own.
            this.HeaderBand13.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel1,
            this.Panel5});
            // 
            // CrossDataBand11
            // 
            this.CrossDataBand11.Components.Clear();
            this.CrossDataBand11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text10});
            // 
            // HeaderBand14
            // 
            this.HeaderBand14.Components.Clear();
            // HeaderBand14 takes a cross header band and a cross data band directly, with no panel
            // between.
            this.HeaderBand14.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CrossHeaderBand11,
            this.CrossDataBand11});
            // 
            // CrossHeaderBand15
            // 
            this.CrossHeaderBand15.Components.Clear();
            this.CrossHeaderBand15.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text56});
            // 
            // CrossDataBand15
            // 
            this.CrossDataBand15.Components.Clear();
            // CrossDataBand15 carries two texts, unlike the later cross data bands, which carry
            // one each.
            this.CrossDataBand15.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text57,
            this.Text49});
            // 
            // Panel7
            // 
            this.Panel7.Components.Clear();
            // Panel7 lists its text before the cross header band and the cross data band.
            // HeaderBand15 below holds only this panel.
            this.Panel7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text22,
            this.CrossHeaderBand15,
            this.CrossDataBand15});
            // 
            // HeaderBand15
            // 
            this.HeaderBand15.Components.Clear();
            this.HeaderBand15.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel7});
            // 
            // CrossHeaderBand16
            // 
            this.CrossHeaderBand16.Components.Clear();
            // CrossHeaderBand16 has three texts against one in CrossDataBand16, the same
            // three-to-one split as the numbered groups that follow.
            this.CrossHeaderBand16.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text58,
            this.Text59,
            this.Text60});
            // 
            // CrossDataBand16
            // 
            this.CrossDataBand16.Components.Clear();
            this.CrossDataBand16.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text61});
            // 
            // DataBand13
            // 
            this.DataBand13.Components.Clear();
            // DataBand13 starts the data-band-with-cross-bands pattern that DataBand14 to
            // DataBand17 repeat. Unlike those, it is preceded in Panel4 by HeaderBand13 to
            // HeaderBand15 rather than by a single one-text header band.
            this.DataBand13.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CrossHeaderBand16,
            this.CrossDataBand16});
            // 
            // HeaderBand16
            // 
            this.HeaderBand16.Components.Clear();
            // HeaderBand16 through HeaderBand19 each receive exactly one text.
            this.HeaderBand16.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text62});
            // 
            // CrossHeaderBand18
            // 
            this.CrossHeaderBand18.Components.Clear();
            this.CrossHeaderBand18.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text64,
            this.Text65,
            this.Text66});
            // 
            // CrossDataBand18
            // 
            this.CrossDataBand18.Components.Clear();
            this.CrossDataBand18.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text67});
            // 
            // DataBand14
            // 
            this.DataBand14.Components.Clear();
            // DataBand14 and each later data band list the cross header band before the cross data
            // band.
            this.DataBand14.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CrossHeaderBand18,
            this.CrossDataBand18});
            // 
            // HeaderBand17
            // 
            this.HeaderBand17.Components.Clear();
            this.HeaderBand17.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text68});
            // 
            // CrossHeaderBand20
            // 
            this.CrossHeaderBand20.Components.Clear();
            this.CrossHeaderBand20.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text70,
            this.Text71,
            this.Text72});
            // 
            // CrossDataBand20
            // 
            this.CrossDataBand20.Components.Clear();
            this.CrossDataBand20.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text73});
            // 
            // DataBand15
            // 
            this.DataBand15.Components.Clear();
            // DataBand15 gets the same two-item list shape as DataBand14, with the cross bands
            // numbered 20.
            this.DataBand15.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CrossHeaderBand20,
            this.CrossDataBand20});
            // 
            // HeaderBand18
            // 
            this.HeaderBand18.Components.Clear();
            this.HeaderBand18.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text74});
            // 
            // CrossHeaderBand22
            // 
            this.CrossHeaderBand22.Components.Clear();
            this.CrossHeaderBand22.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text76,
            this.Text77,
            this.Text78});
            // 
            // CrossDataBand22
            // 
            this.CrossDataBand22.Components.Clear();
            this.CrossDataBand22.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text79});
            // 
            // DataBand16
            // 
            this.DataBand16.Components.Clear();
            // DataBand16 gets the same two-item list with the cross bands numbered 22.
            this.DataBand16.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CrossHeaderBand22,
            this.CrossDataBand22});
            // 
            // HeaderBand19
            // 
            this.HeaderBand19.Components.Clear();
            this.HeaderBand19.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text80});
            // 
            // CrossHeaderBand24
            // 
            this.CrossHeaderBand24.Components.Clear();
            this.CrossHeaderBand24.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text82,
            this.Text83,
            this.Text84});
            // 
            // CrossDataBand24
            // 
            this.CrossDataBand24.Components.Clear();
            this.CrossDataBand24.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text85});
            // 
            // DataBand17
            // 
            this.DataBand17.Components.Clear();
            // DataBand17 gets the last two-item list, with the cross bands numbered 24.
            this.DataBand17.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CrossHeaderBand24,
            this.CrossDataBand24});
            // 
            // Panel4
            // 
            this.Panel4.Components.Clear();
            // Panel4 gets thirteen children. After the first three header bands, header and data
            // bands alternate, and EmptyBand2 comes last. From HeaderBand16 onward this order
            // matches the order of the Page and Parent assignments at the top of the method.
            this.Panel4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand13,
            this.HeaderBand14,
            this.HeaderBand15,
            this.DataBand13,
            this.HeaderBand16,
            this.DataBand14,
            this.HeaderBand17,
            this.DataBand15,
            this.HeaderBand18,
            this.DataBand16,
            this.HeaderBand19,
            this.DataBand17,
            this.EmptyBand2});
            // 
            // DataBand12
            // 
            this.DataBand12.Components.Clear();
            // DataBand12 holds only Panel4, and Panel3 below holds only DataBand12. This gives the
            // chain DataBand8, Panel3, DataBand12, Panel4 from Page3's body down to the bands.
            this.DataBand12.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel4});
            // 
            // Panel3
            // 
            this.Panel3.Components.Clear();
            this.Panel3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand12});
            // 
            // DataBand8
            // 
            this.DataBand8.Components.Clear();
            // DataBand8 is the outermost link of that chain and is the data band listed on Page3
            // itself.
            this.DataBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel3});
            // 
            // Page4
            // 
            this.Page4.Components.Clear();
            // Page4's list is filled before the lists of its bands, the reverse of the inner-first
            // order used for Page3's nested content.
            this.Page4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand3,
            this.PageFooterBand1,
            this.HeaderBand3,
            this.DataBand4});
            // 
            // PageHeaderBand3
            // 
            this.PageHeaderBand3.Components.Clear();
            // These four items match the PageHeaderBand3 Parent assignments made earlier in the
            // method.
            this.PageHeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text11,
            this.Text21,
            this.Image1,
            this.HorizontalLinePrimitive3});
            // 
            // PageFooterBand1
            // 
            this.PageFooterBand1.Components.Clear();
            this.PageFooterBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text15,
            this.Text16,
            this.Text25});
            // 
            // HeaderBand3
            // 
            this.HeaderBand3.Components.Clear();
            this.HeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text26});
            // 
            // HeaderBand8
            // 
            this.HeaderBand8.Components.Clear();
            // HeaderBand8 gets four texts while DataBand3 below gets three, so the header and the
            // data row do not have the same count of texts.
            this.HeaderBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text28,
            this.Text29,
            this.Text30,
            this.Text33});
            // 
            // DataBand3
            // 
            this.DataBand3.Components.Clear();
            this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text27,
            this.Text31,
            this.Text32});
            // 
            // Panel2
            // 
            this.Panel2.Components.Clear();
            // Panel2 holds the header and data pair in that order.
            this.Panel2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand8,
            this.DataBand3});
            // 
            // Panel6
            // 
            this.Panel6.Components.Clear();
            // Panel6 lists Panel2 before Image11.
            this.Panel6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel2,
            this.Image11});
            // 
            // DataBand4
            // 
            this.DataBand4.Components.Clear();
            // DataBand4 holds only Panel6, so everything it repeats lies inside that panel.
            this.DataBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel6});
            // 
            // Pages
            // 
            this.Pages.Clear();
            // Pages is replaced as a whole with Page2, Page3 and Page4 in that order, and the
            // pages are rendered in collection order.
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
            this.Page2,
            this.Page3,
            this.Page4});
            // 
            // Styles
            // 
            this.Styles.Clear();
            // The 23 styles are cleared and re-added as one set. Components refer to a style by
            // its name, so removing or renaming a style here leaves any component that names it
            // without that style.
            this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
            this.StyleTextContentStyle,
            this.StyleTextContentStyleBold,
            this.StyleHeadlineStyle,
            this.StyleGrayHeaderStyle,
            this.StyleStoneLightHeaderStyle,
            this.StyleTopLeftCellStyle,
            this.StyleLeftCellStyle,
            this.StyleRightCellStyle,
            this.StylePageHeaderStyle,
            this.StylePageFooterStyle,
            this.StyleRightCellStyle_Center,
            this.StyleRightCellStyle_Th,
            this.StyleRightCellStyle_Th_Inner,
            this.StyleRightCellStyle_Th_Center,
            this.StyleStoneLightHeaderStyle_TableSubHeader,
            this.StyleLeftCellStyle_Inner,
            this.StyleLeftCellStyle_BorderTop,
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left,
            this.StyleRightCellStyle_Th_Top,
            this.StyleTextContentStyle2nd,
            this.StyleRightCellStyle_Inner,
            this.StyleRightCellStyle_Top,
            this.StyleLeftCellStyle_Center_Text});
            // 
            // Dictionary
            // 
            this.DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[])),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string))});
            // The columns were attached to DevicePropertiesData just above, before it is added to
            // the dictionary. Each StiDataColumn passes the same string three times;
            // HeaderLogoBytes is typed as a byte array and IdentifiableText as a string.
            this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
            // LogoData has a single byte-array column named Logo.
            this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]))});
            this.Dictionary.BusinessObjects.Add(this.LogoData);
            // MotionProfileDevicePropertiesData pairs a byte-array BrakingRampImage column with a
            // bool IsFilled column.
            this.MotionProfileDevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("BrakingRampImage", "BrakingRampImage", "BrakingRampImage", typeof(byte[])),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool))});
            // With this call the dictionary holds the three business objects added here, with five
            // columns between them. No Clear precedes these Add and AddRange calls, unlike the
            // Pages and Styles collections above.
            this.Dictionary.BusinessObjects.Add(this.MotionProfileDevicePropertiesData);
        }
    }
}
