// Stand-in for DevExpress.XtraReports.UI (bands, XtraReport and the building of its document), written for this project.
// The report lays its bands out on pages (report header, page header/footer on each page, one
// detail per data row, nested detail reports per data member, footers) and hands the pages to
// its printing system for printing, preview and exports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public abstract class Band : XRControl
    {
        private readonly SubBandCollection subBands;

        protected Band() { subBands = new SubBandCollection(this); }

        public SubBandCollection SubBands { get { return subBands; } }
        public PaddingInfo SnapLinePadding { get; set; }
        public bool PageBreakAfter { get; set; }
        public bool Expanded { get; set; } = true;
    }

    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class ReportHeaderBand : Band { }
    public class ReportFooterBand : Band { }
    public class DetailBand : Band { }
    public class SubBand : Band { }
    public class GroupFooterBand : Band { public int Level { get; set; } }

    public class GroupHeaderBand : Band
    {
        public int Level { get; set; }
    }

    public class SubBandCollection : Collection<SubBand>
    {
        private readonly Band owner;

        internal SubBandCollection(Band owner) { this.owner = owner; }

        public void AddRange(SubBand[] bands) { foreach (var b in bands) Add(b); }

        protected override void InsertItem(int index, SubBand item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
        }
    }

    public class BandCollection : Collection<Band>
    {
        private readonly XtraReportBase owner;

        internal BandCollection(XtraReportBase owner) { this.owner = owner; }

        public Band this[string name] { get { return this.FirstOrDefault(b => b.Name == name); } }

        public void AddRange(Band[] bands) { foreach (var b in bands) Add(b); }


        protected override void InsertItem(int index, Band item)
        {
            base.InsertItem(index, item);
            if (!owner.Controls.Contains(item)) owner.Controls.Add(item);
        }

        protected override void RemoveItem(int index)
        {
            owner.Controls.Remove(this[index]);
            base.RemoveItem(index);
        }
    }

    /// <summary>A report or a nested detail report: bands printed for each row of its data.</summary>
    public class XtraReportBase : Band
    {
        private readonly BandCollection bands;

        public XtraReportBase() { bands = new BandCollection(this); DataMember = string.Empty; }

        public BandCollection Bands { get { return bands; } }
        public object DataSource { get; set; }
        public string DataMember { get; set; }

        internal object CurrentRow { get; set; }
        internal int CurrentIndex { get; set; }


        public object GetCurrentRow() { return CurrentRow; }

    }

    public class DetailReportBand : XtraReportBase
    {
        public int Level { get; set; }
    }

    public class XtraReport : XtraReportBase, ISupportInitialize
    {
        private readonly XRControlStyleSheet styleSheet = new XRControlStyleSheet();
        private readonly ParameterCollection parameters = new ParameterCollection();
        private readonly FormattingRuleSheet formattingRuleSheet = new FormattingRuleSheet();
        private readonly PrintingSystem printingSystem = new PrintingSystem();
        private ReportUnit reportUnit;
        private float? dpi;
        private float pageWidth, pageHeight;
        private bool landscape;
        private bool documentCreated;

        public XtraReport()
        {
            Margins = new Margins(100, 100, 100, 100);
            PaperKind = PaperKind.Letter;
        }

        public XRControlStyleSheet StyleSheet { get { return styleSheet; } }
        public ParameterCollection Parameters { get { return parameters; } }
        public FormattingRuleSheet FormattingRuleSheet { get { return formattingRuleSheet; } }
        public PrintingSystem PrintingSystem { get { return printingSystem; } }
        public List<Page> Pages { get { return printingSystem.Pages; } }
        public Margins Margins { get; set; }
        public PaperKind PaperKind { get; set; }
        /// <summary>Turning the page turns an explicit page size with it.</summary>
        public bool Landscape
        {
            get { return landscape; }
            set
            {
                if (value != landscape && pageWidth > 0 && pageHeight > 0) { float w = pageWidth; pageWidth = pageHeight; pageHeight = w; }
                landscape = value;
            }
        }
        public string Version { get; set; }
        public string DisplayName { get; set; }
        public string ScriptsSource { get; set; }
        public float SnapGridSize { get; set; }
        /// <summary>
        /// RequestParameters is only stored: the preview and print calls here never ask the user
        /// for parameter values, whereas DevExpress prompts for visible parameters when it is true.
        /// </summary>
        public bool RequestParameters { get; set; }
        public VerticalContentSplitting VerticalContentSplitting { get; set; }
        public HorizontalContentSplitting HorizontalContentSplitting { get; set; }

        public ReportUnit ReportUnit
        {
            get { return reportUnit; }
            set { reportUnit = value; }
        }

        public override float Dpi
        {
            get { return dpi ?? (reportUnit == ReportUnit.TenthsOfAMillimeter ? 254f : reportUnit == ReportUnit.Pixels ? 96f : 100f); }
            set { dpi = value; }
        }

        /// <summary>Page width in report units, as oriented.</summary>
        public int PageWidth
        {
            get { return pageWidth > 0 ? (int)pageWidth : (int)Math.Round(PaperSize.Width * Dpi / 100f); }
            set { pageWidth = value; }
        }

        public int PageHeight
        {
            get { return pageHeight > 0 ? (int)pageHeight : (int)Math.Round(PaperSize.Height * Dpi / 100f); }
            set { pageHeight = value; }
        }

        private SizeF PaperSize
        {
            get
            {
                SizeF s = PaperSizes.Get(PaperKind, Size.Empty);
                return Landscape ? new SizeF(s.Height, s.Width) : s;
            }
        }

        public void CreateDocument() { CreateDocument(false); }

        /// <summary>
        /// buildPagesInBackground is ignored: all pages are built at once before this returns,
        /// whereas DevExpress can build them in the background when it is true.
        /// </summary>
        public void CreateDocument(bool buildPagesInBackground)
        {
            printingSystem.SetDocument(new ReportBuilder(this).Build());
            documentCreated = true;
        }

        private void CreateIfEmpty() { if (!documentCreated) CreateDocument(); }

        public void ExportToHtml(string path) { CreateIfEmpty(); printingSystem.ExportToHtml(path, new HtmlExportOptions { Title = DisplayName ?? Name }); }
        public void ExportToHtml(string path, HtmlExportOptions options) { CreateIfEmpty(); printingSystem.ExportToHtml(path, options); }
        public void ExportToHtml(Stream stream) { CreateIfEmpty(); printingSystem.ExportToHtml(stream, new HtmlExportOptions { Title = DisplayName ?? Name }); }
        public void ExportToHtml(Stream stream, HtmlExportOptions options) { CreateIfEmpty(); printingSystem.ExportToHtml(stream, options); }
        public void ExportToPdf(string path) { CreateIfEmpty(); printingSystem.ExportToPdf(path); }
        /// <summary>
        /// The PdfExportOptions argument of this overload and of the stream overload below is
        /// ignored here, unlike DevExpress, which applies those options to the PDF.
        /// </summary>
        public void ExportToPdf(string path, PdfExportOptions options) { CreateIfEmpty(); printingSystem.ExportToPdf(path); }
        public void ExportToPdf(Stream stream) { CreateIfEmpty(); printingSystem.ExportToPdf(stream); }
        public void ExportToPdf(Stream stream, PdfExportOptions options) { CreateIfEmpty(); printingSystem.ExportToPdf(stream); }
        public void ExportToImage(string path) { CreateIfEmpty(); printingSystem.ExportToImage(path); }
        public void ExportToImage(string path, ImageFormat format) { CreateIfEmpty(); printingSystem.ExportToImage(path, format); }
        public void ExportToImage(Stream stream, ImageFormat format) { CreateIfEmpty(); printingSystem.ExportToImage(stream, format); }
        public void ExportToText(string path) { CreateIfEmpty(); printingSystem.ExportToText(path); }
        public void ExportToText(Stream stream, TextExportOptions options) { CreateIfEmpty(); printingSystem.ExportToText(stream, options); }
        public void ExportToCsv(string path) { CreateIfEmpty(); printingSystem.ExportToCsv(path); }
        public void ExportToCsv(Stream stream, CsvExportOptions options) { CreateIfEmpty(); printingSystem.ExportToCsv(stream, options); }

        public void Print() { CreateIfEmpty(); printingSystem.Print(); }
        public void Print(string printerName) { CreateIfEmpty(); printingSystem.Print(printerName); }
        public DialogResult PrintDialog() { CreateIfEmpty(); return printingSystem.PrintDlg(); }
        public void ShowPreview() { CreateIfEmpty(); printingSystem.ShowPreview(); }
        public DialogResult ShowPreviewDialog() { CreateIfEmpty(); return printingSystem.ShowPreviewDialog(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) printingSystem.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>Reads values along a dotted data member path.</summary>
    internal static class DataPath
    {
        public static object Get(object obj, string path)
        {
            if (string.IsNullOrEmpty(path)) return obj;
            foreach (string part in path.Split('.'))
            {
                obj = Member(obj, part);
                if (obj == null) return null;
            }
            return obj;
        }

        private static object Member(object obj, string name)
        {
            var ds = obj as DataSet;
            if (ds != null) return ds.Tables.Contains(name) ? ds.Tables[name].DefaultView : null;
            var ls = obj as IListSource;
            if (ls != null) obj = ls.GetList();
            var list = obj as IList;
            if (list != null && !(obj is Array && name == "Length"))
            {
                var typed = obj as ITypedList;
                PropertyDescriptor listProp = typed != null ? typed.GetItemProperties(null).Find(name, false) : null;
                object first = list.Count > 0 ? list[0] : null;
                if (listProp != null) return first == null ? null : listProp.GetValue(first);
                return Member(first, name);
            }
            if (obj == null) return null;
            PropertyDescriptor p = TypeDescriptor.GetProperties(obj).Find(name, false);
            return p == null ? null : p.GetValue(obj);
        }

        public static IList AsList(object value)
        {
            if (value == null) return new object[0];
            var ds = value as DataSet;
            if (ds != null) return ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : (IList)new object[0];
            var ls = value as IListSource;
            if (ls != null) return ls.GetList();
            var list = value as IList;
            if (list != null) return list;
            var en = value as IEnumerable;
            if (en != null && !(value is string)) return en.Cast<object>().ToList();
            return new[] { value };
        }
    }

    /// <summary>Builds the pages of a report.</summary>
    internal sealed class ReportBuilder
    {
        private sealed class Context
        {
            public XtraReportBase Owner;
            public object Source;
            public string Path;
            public object Current;
        }

        private readonly XtraReport report;
        private readonly Document doc = new Document();
        private readonly List<Context> contexts = new List<Context>();
        private readonly List<KeyValuePair<LabelBrick, XRPageInfo>> pageInfos = new List<KeyValuePair<LabelBrick, XRPageInfo>>();
        private readonly RecordingGraphics measure = new RecordingGraphics();
        private readonly float k;
        private SizeF pageSize;
        private Margins margins;
        private Page page;
        private float y, contentTop, contentBottom;
        private Band pageHeader, pageFooter, topMargin, bottomMargin;

        public ReportBuilder(XtraReport report)
        {
            this.report = report;
            k = 100f / report.Dpi;
        }

        public Document Build()
        {
            doc.Name = report.DisplayName ?? report.Name;
            pageSize = new SizeF(report.PageWidth * k, report.PageHeight * k);
            margins = new Margins((int)(report.Margins.Left * k), (int)(report.Margins.Right * k), (int)(report.Margins.Top * k), (int)(report.Margins.Bottom * k));
            pageHeader = report.Bands.OfType<PageHeaderBand>().FirstOrDefault(b => b.Visible);
            pageFooter = report.Bands.OfType<PageFooterBand>().FirstOrDefault(b => b.Visible);
            topMargin = report.Bands.OfType<TopMarginBand>().FirstOrDefault(b => b.Visible);
            bottomMargin = report.Bands.OfType<BottomMarginBand>().FirstOrDefault(b => b.Visible);

            IList rows = report.DataSource == null ? new object[] { null } : DataPath.AsList(DataPath.Get(report.DataSource, report.DataMember));
            NewPage();
            PrintReportBase(report, report.DataSource, report.DataMember ?? string.Empty, rows);
            ClosePage();

            foreach (var pi in pageInfos)
            {
                Page p = doc.Pages.First(pg => pg.Bricks.Contains(pi.Key));
                pi.Key.Text = pi.Value.GetText(p.Index, doc.Pages.Count);
            }
            return doc;
        }

        private void PrintReportBase(XtraReportBase rb, object source, string path, IList rows)
        {
            foreach (Band b in rb.Bands.OfType<ReportHeaderBand>()) PrintBand(b);
            // Group headers print once before all rows and group footers once after them, with no
            // grouping by field values, unlike DevExpress, which repeats them for each group.
            foreach (Band b in rb.Bands.OfType<GroupHeaderBand>().OrderByDescending(g => g.Level)) PrintBand(b);
            var ctx = new Context { Owner = rb, Source = source, Path = path };
            contexts.Add(ctx);
            for (int i = 0; i < rows.Count; i++)
            {
                ctx.Current = rows[i];
                rb.CurrentRow = rows[i];
                rb.CurrentIndex = i;
                foreach (Band b in rb.Bands.OfType<DetailBand>()) PrintBand(b);
                foreach (DetailReportBand d in rb.Bands.OfType<DetailReportBand>().OrderBy(d => d.Level))
                    PrintDetailReport(d);
            }
            contexts.Remove(ctx);
            foreach (Band b in rb.Bands.OfType<GroupFooterBand>().OrderBy(g => g.Level)) PrintBand(b);
            foreach (Band b in rb.Bands.OfType<ReportFooterBand>()) PrintBand(b);
        }

        private void PrintDetailReport(DetailReportBand d)
        {
            if (!d.Visible || d.RaiseBeforePrint()) return;
            string member = d.DataMember ?? string.Empty;
            Context parent = contexts.LastOrDefault(c => d.DataSource == null || c.Source == d.DataSource);
            if (d.DataSource == null && member.Length == 0)
            {
                PrintReportBase(d, parent == null ? null : parent.Source, parent == null ? string.Empty : parent.Path, new[] { parent == null ? null : parent.Current });
                return;
            }
            IList rows;
            string path = member;
            if (parent != null)
            {
                string relative = member;
                if (parent.Path.Length > 0 && member.StartsWith(parent.Path + ".", StringComparison.Ordinal)) relative = member.Substring(parent.Path.Length + 1);
                else if (parent.Path.Length > 0 && member != parent.Path) path = parent.Path + "." + member;
                rows = DataPath.AsList(DataPath.Get(parent.Current, relative));
            }
            else rows = DataPath.AsList(DataPath.Get(d.DataSource, member));
            PrintReportBase(d, d.DataSource ?? (parent == null ? null : parent.Source), path, rows);
        }

        private object ResolveBinding(XRBinding b)
        {
            if (b.Parameter != null) return b.Parameter.Value;
            string member = b.DataMember ?? string.Empty;
            for (int i = contexts.Count - 1; i >= 0; i--)
            {
                Context c = contexts[i];
                if (b.DataSource != null && c.Source != b.DataSource) continue;
                if (c.Path.Length > 0 && member.StartsWith(c.Path + ".", StringComparison.Ordinal))
                    return DataPath.Get(c.Current, member.Substring(c.Path.Length + 1));
                if (c.Path.Length > 0 && member == c.Path) return c.Current;
            }
            Context root = contexts.FirstOrDefault(c => b.DataSource == null || c.Source == b.DataSource);
            if (root != null) return DataPath.Get(root.Current, member);
            return b.DataSource == null ? null : DataPath.Get(b.DataSource, member);
        }

        private void NewPage()
        {
            if (page != null) ClosePage();
            page = new Page(pageSize, margins) { Index = doc.Pages.Count };
            doc.Pages.Add(page);
            contentTop = margins.Top;
            float footer = pageFooter == null ? 0 : pageFooter.HeightF * k;
            contentBottom = pageSize.Height - margins.Bottom - footer;
            if (topMargin != null)
            {
                var bricks = new List<Brick>();
                Layout(topMargin.Controls, margins.Left, 0, bricks);
                page.Bricks.AddRange(bricks);
            }
            y = contentTop;
            if (pageHeader != null) Place(Render(pageHeader), false);
        }

        private void ClosePage()
        {
            if (page == null) return;
            if (pageFooter != null)
            {
                var bricks = new List<Brick>();
                if (!pageFooter.RaiseBeforePrint()) Layout(pageFooter.Controls, margins.Left, contentBottom, bricks);
                page.Bricks.AddRange(bricks);
            }
            if (bottomMargin != null)
            {
                var bricks = new List<Brick>();
                Layout(bottomMargin.Controls, margins.Left, pageSize.Height - margins.Bottom, bricks);
                page.Bricks.AddRange(bricks);
            }
            page = null;
        }

        private void PrintBand(Band band)
        {
            if (!band.Visible || band.RaiseBeforePrint()) return;
            Place(Render(band), true);
            band.RaiseAfterPrint();
            foreach (SubBand sb in band.SubBands) PrintBand(sb);
            if (band.PageBreakAfter) NewPage();
        }

        private KeyValuePair<float, List<Brick>> Render(Band band)
        {
            var bricks = new List<Brick>();
            float bottom = Layout(band.Controls, margins.Left, 0, bricks);
            float h = Math.Max(band.HeightF * (100f / band.Dpi), bottom);
            if (band.BackColor.A > 0 && band.BackColor.ToArgb() != Color.White.ToArgb())
                bricks.Insert(0, new VisualBrick { Rect = new RectangleF(margins.Left, 0, pageSize.Width - margins.Left - margins.Right, h), BackColor = band.BackColor });
            return new KeyValuePair<float, List<Brick>>(h, bricks);
        }

        /// <summary>Puts a band's bricks on the page; what does not fit moves to the next pages.</summary>
        private void Place(KeyValuePair<float, List<Brick>> band, bool allowBreak)
        {
            float h = band.Key;
            if (allowBreak && y + h > contentBottom && y > contentTop + 0.5f && h <= contentBottom - contentTop) NewPage();
            if (!allowBreak || y + h <= contentBottom)
            {
                foreach (Brick b in band.Value) page.Bricks.Add(b.CloneAt(0, y));
                y += h;
                return;
            }
            float offset = y;
            float lastBottom = 0;
            foreach (Brick b in band.Value.OrderBy(b => b.Rect.Top))
            {
                if (b.Rect.Top + offset + b.Rect.Height > contentBottom && b.Rect.Height <= contentBottom - contentTop && b.Rect.Top + offset > contentTop + 0.5f)
                {
                    NewPage();
                    offset = y - b.Rect.Top;
                }
                page.Bricks.Add(b.CloneAt(0, offset));
                lastBottom = Math.Max(lastBottom, b.Rect.Bottom + offset);
            }
            y = Math.Max(lastBottom, offset + h);
        }

        /// <summary>Lays controls out as bricks at an origin (hundredths of an inch); returns the bottom reached.</summary>
        private float Layout(IEnumerable<XRControl> controls, float ox, float oy, List<Brick> output)
        {
            float bottom = 0;
            var grown = new List<KeyValuePair<float, float>>(); // original bottom, shift it causes
            foreach (XRControl c in controls.Where(c => !(c is Band)).OrderBy(c => c.TopF).ToList())
            {
                if (!c.Visible) continue;
                ApplyBindings(c);
                if (c.RaiseBeforePrint() || !c.Visible) continue;
                float kc = 100f / c.Dpi;
                float top = c.TopF * kc;
                float shift = grown.Where(g => g.Key <= top + 0.01f).Select(g => g.Value).DefaultIfEmpty(0).Max();
                var rect = new RectangleF(ox + c.LeftF * kc, oy + top + shift, c.WidthF * kc, c.HeightF * kc);
                if (rect.Width <= 0 && c.Parent is XRTableCell) rect.Width = Math.Max(0, c.Parent.WidthF * (100f / c.Parent.Dpi) - c.LeftF * kc);
                RectangleF result = LayoutOne(c, rect, output);
                float origBottom = top + c.HeightF * kc;
                if (result.Bottom - oy > origBottom + shift + 0.01f || shift > 0)
                    grown.Add(new KeyValuePair<float, float>(origBottom, result.Bottom - oy - origBottom));
                bottom = Math.Max(bottom, result.Bottom - oy);
                c.RaiseAfterPrint();
            }
            return bottom;
        }

        private void ApplyBindings(XRControl c)
        {
            foreach (XRBinding b in c.DataBindings) c.ApplyBinding(b, ResolveBinding(b));
        }

        private RectangleF LayoutOne(XRControl c, RectangleF rect, List<Brick> output)
        {
            Brick brick;
            var table = c as XRTable;
            var container = c as WinControlContainer;
            if (table != null) return LayoutTable(table, rect, output);
            if (container != null) return LayoutWinControl(container, rect, output);
            if (c is XRLine)
            {
                var line = (XRLine)c;
                brick = Fill(new LineBrick { ForeColor = c.ForeColor, LineWidth = line.LineWidth, Vertical = line.LineDirection == LineDirection.Vertical, LineStyle = line.LineStyle }, c, rect);
            }
            else if (c is XRPictureBox)
            {
                var pb = (XRPictureBox)c;
                Image img = pb.ResolveImage();
                if (img != null && pb.Sizing == ImageSizeMode.AutoSize)
                    rect.Size = ImageBrick.ImageRect(img, rect, pb.Sizing).Size;
                brick = Fill(new ImageBrick { Image = img, SizeMode = pb.Sizing }, c, rect);
            }
            else if (c is XRCheckBox)
            {
                brick = FillText(new CheckBoxBrick { Checked = ((XRCheckBox)c).Checked }, c, ref rect);
            }
            else if (c is XRPageInfo)
            {
                var pi = (XRPageInfo)c;
                var tb = new LabelBrick();
                FillText(tb, c, ref rect);
                tb.Text = pi.GetText(doc.Pages.Count - 1, doc.Pages.Count);
                pageInfos.Add(new KeyValuePair<LabelBrick, XRPageInfo>(tb, pi));
                brick = tb;
            }
            else if (c is XRLabel)
            {
                brick = FillText(new LabelBrick(), c, ref rect);
            }
            else
            {
                brick = Fill(new VisualBrick(), c, rect);
            }
            output.Add(brick);
            if (c.HasDraw)
            {
                var rec = new RecordingGraphics();
                c.RaiseDraw(new DrawEventArgs(rec, brick.Rect, (VisualBrick)brick));
                brick.CustomOps = rec.Ops;
            }
            if (c.Controls.Count > 0 && !(c is XRTableCell))
            {
                float b = Layout(c.Controls, rect.X, rect.Y, output);
                rect.Height = Math.Max(rect.Height, b);
            }
            return brick.Rect;
        }

        private static VisualBrick Fill(VisualBrick b, XRControl c, RectangleF rect)
        {
            b.Rect = rect;
            b.Value = c.Tag;
            b.Text = c.Text;
            b.BackColor = c.BackColor;
            b.BorderColor = c.BorderColor;
            b.BorderWidth = c.BorderWidth;
            b.Sides = c.Borders;
            PaddingInfo p = c.Padding;
            if (p.Dpi <= 0) p.Dpi = c.Dpi;
            b.Padding = p;
            return b;
        }

        private LabelBrick FillText(LabelBrick tb, XRControl c, ref RectangleF rect)
        {
            Fill(tb, c, rect);
            tb.Font = c.Font;
            tb.ForeColor = c.ForeColor;
            tb.Alignment = c.TextAlignment;
            tb.WordWrap = c.WordWrap;
            if (tb.Value == null) tb.Value = c.Text;
            string text = c.Text ?? string.Empty;
            RectangleF inner = tb.Padding.Deflate(rect);
            float padW = rect.Width - inner.Width, padH = rect.Height - inner.Height;
            if (c.AutoWidth && text.Length > 0)
                rect.Width = Math.Max(rect.Width, measure.MeasureString(text, tb.Font, int.MaxValue / 2, null).Width + padW + 1);
            if (c.CanGrow && text.Length > 0)
            {
                float need = measure.MeasureString(text, tb.Font, Math.Max(1, (int)(rect.Width - padW)), null).Height + padH;
                if (need > rect.Height) rect.Height = need;
            }
            if (c.CanShrink && text.Length == 0) rect.Height = 0;
            tb.Rect = rect;
            return tb;
        }

        private RectangleF LayoutTable(XRTable table, RectangleF rect, List<Brick> output)
        {
            var rows = table.Rows.Where(r => r.Visible).ToList();
            if (rows.Count == 0) return rect;
            float kt = 100f / table.Dpi;
            float explicitSum = rows.Where(r => r.heightSet).Sum(r => r.HeightF * (100f / r.Dpi));
            int unset = rows.Count(r => !r.heightSet);
            float share = unset == 0 ? 0 : Math.Max(0, (rect.Height - explicitSum) / unset);
            float yy = rect.Y;
            foreach (XRTableRow row in rows)
            {
                ApplyBindings(row);
                if (row.RaiseBeforePrint()) continue;
                float baseH = row.heightSet ? row.HeightF * (100f / row.Dpi) : share;
                var cells = row.Cells.Where(c => c.Visible).ToList();
                float fixedW = cells.Where(c => c.widthSet).Sum(c => c.WidthF * (100f / c.Dpi));
                double weights = cells.Where(c => !c.widthSet).Sum(c => c.Weight <= 0 ? 1 : c.Weight);
                float free = Math.Max(0, rect.Width - fixedW);
                var cellBricks = new List<Brick>();
                float xx = rect.X, rowH = baseH;
                var rects = new List<KeyValuePair<XRTableCell, RectangleF>>();
                foreach (XRTableCell cell in cells)
                {
                    float w = cell.widthSet ? cell.WidthF * (100f / cell.Dpi) : (float)(free * (cell.Weight <= 0 ? 1 : cell.Weight) / Math.Max(weights, 1e-9));
                    rects.Add(new KeyValuePair<XRTableCell, RectangleF>(cell, new RectangleF(xx, yy, w, baseH)));
                    xx += w;
                }
                var laid = new List<KeyValuePair<XRTableCell, LabelBrick>>();
                foreach (var cr in rects)
                {
                    XRTableCell cell = cr.Key;
                    ApplyBindings(cell);
                    if (cell.RaiseBeforePrint()) continue;
                    RectangleF r = cr.Value;
                    var tb = FillText(new LabelBrick(), cell, ref r);
                    cellBricks.Add(tb);
                    laid.Add(new KeyValuePair<XRTableCell, LabelBrick>(cell, tb));
                    if (cell.Controls.Count > 0)
                    {
                        float b = Layout(cell.Controls, r.X, r.Y, cellBricks);
                        r.Height = Math.Max(r.Height, b);
                    }
                    rowH = Math.Max(rowH, r.Height);
                }
                foreach (var l in laid)
                {
                    LabelBrick tb = l.Value;
                    tb.Rect = new RectangleF(tb.Rect.X, tb.Rect.Y, tb.Rect.Width, rowH);
                    if (l.Key.HasDraw)
                    {
                        var rec = new RecordingGraphics();
                        l.Key.RaiseDraw(new DrawEventArgs(rec, tb.Rect, tb));
                        tb.CustomOps = rec.Ops;
                    }
                    l.Key.RaiseAfterPrint();
                }
                output.AddRange(cellBricks);
                yy += rowH;
            }
            return new RectangleF(rect.X, rect.Y, rect.Width, Math.Max(rect.Height, yy - rect.Y));
        }

        private RectangleF LayoutWinControl(WinControlContainer c, RectangleF rect, List<Brick> output)
        {
            Control wc = c.WinControl;
            if (wc == null) return rect;
            var printable = wc as IPrintable;
            if (printable != null && c.PrintMode != WinControlPrintMode.AsImage)
            {
                float h = TableLayout.Flow(printable.GetPrintTable(), rect.X, rect.Y, rect.Width, output);
                return new RectangleF(rect.X, rect.Y, rect.Width, Math.Max(rect.Height, h));
            }
            Size size = wc.Width > 0 && wc.Height > 0 ? wc.Size : new Size(Math.Max(1, (int)(rect.Width * 0.96f)), Math.Max(1, (int)(rect.Height * 0.96f)));
            var bmp = new Bitmap(size.Width, size.Height);
            wc.DrawToBitmap(bmp, new Rectangle(Point.Empty, size));
            output.Add(new ImageBrick { Image = bmp, SizeMode = ImageSizeMode.ZoomImage, Rect = rect });
            return rect;
        }
    }
}
