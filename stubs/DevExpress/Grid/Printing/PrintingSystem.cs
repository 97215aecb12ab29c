// Stand-in for DevExpress.XtraPrinting (printing system, links, export options), written for this project.
// Links turn a component (a grid, or any control as a picture) into pages; the printing system
// prints, previews and exports the last document built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    public enum HtmlExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }

    public class ExportOptionsBase
    {
    }

    public class TextExportOptionsBase : ExportOptionsBase
    {
        protected TextExportOptionsBase(string separator)
        {
            Separator = separator;
            Encoding = Encoding.UTF8;
            TextExportMode = TextExportMode.Text;
            QuoteStringsWithSeparators = true;
        }

        public string Separator { get; set; }
        public Encoding Encoding { get; set; }
        public TextExportMode TextExportMode { get; set; }
        public bool QuoteStringsWithSeparators { get; set; }
    }

    public class TextExportOptions : TextExportOptionsBase
    {
        public TextExportOptions() : base("\t") { }
        public TextExportOptions(string separator) : base(separator) { }
        public TextExportOptions(string separator, Encoding encoding) : base(separator) { Encoding = encoding; }
    }

    public class CsvExportOptions : TextExportOptionsBase
    {
        public CsvExportOptions() : base(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator) { }
        public CsvExportOptions(string separator, Encoding encoding) : base(separator) { Encoding = encoding; }
    }

    public class HtmlExportOptions : ExportOptionsBase
    {
        public HtmlExportOptions() { Title = string.Empty; }
        public string Title { get; set; }
        public bool EmbedImagesInHTML { get; set; }
        public HtmlExportMode ExportMode { get; set; }
    }

    /// <summary>
    /// This stub's PdfExportOptions carries no settings, unlike the DevExpress class, which exposes
    /// PDF settings such as compression and document options.
    /// </summary>
    public class PdfExportOptions : ExportOptionsBase
    {
    }

    public class ImageExportOptions : ExportOptionsBase
    {
        public ImageExportOptions() { Resolution = 96; Format = ImageFormat.Png; }
        public int Resolution { get; set; }
        public ImageFormat Format { get; set; }
    }

    /// <summary>A component that prints itself as a table (grids).</summary>
    public interface IPrintable
    {
        PrintTable GetPrintTable();
    }

    public class PrintColumn
    {
        public string Caption { get; set; }
        public float Width { get; set; }
        public TextAlignment Alignment { get; set; }
    }

    public class PrintCell
    {
        public string Text { get; set; }
        public object Value { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    /// <summary>What a tabular component prints: column captions and row cells.</summary>
    public class PrintTable
    {
        public PrintTable()
        {
            Columns = new List<PrintColumn>();
            Rows = new List<PrintCell[]>();
            PrintHeader = true;
            HeaderBackColor = Color.FromArgb(221, 221, 221);
            HeaderForeColor = Color.Black;
            LineColor = Color.Gray;
        }

        public List<PrintColumn> Columns { get; private set; }
        public List<PrintCell[]> Rows { get; private set; }
        public bool PrintHeader { get; set; }
        public Font Font { get; set; }
        public Font HeaderFont { get; set; }
        public Color HeaderBackColor { get; set; }
        public Color HeaderForeColor { get; set; }
        public Color LineColor { get; set; }
    }

    /// <summary>Holds the last document a link or report built; prints, previews and exports it.</summary>
    public class PrintingSystem : PrintingSystemBase, ISupportInitialize
    {
        private readonly LinkCollection links;
        private Document document = new Document();

        public PrintingSystem() { links = new LinkCollection(this); }
        public PrintingSystem(IContainer container) : this() { if (container != null) container.Add(this); }

        public override ITextBrick CreateTextBrick() { return new LabelBrick(); }

        public LinkCollection Links { get { return links; } }
        public Document Document { get { return document; } }
        public List<Page> Pages { get { return document.Pages; } }
        public event EventHandler DocumentChanged;

        internal void SetDocument(Document doc)
        {
            document = doc ?? new Document();
            if (DocumentChanged != null) DocumentChanged(this, EventArgs.Empty);
        }


        public void ExportToCsv(string filePath) { ExportToCsv(filePath, new CsvExportOptions()); }
        public void ExportToCsv(string filePath, CsvExportOptions options) { using (var s = File.Create(filePath)) ExportToCsv(s, options); }
        public void ExportToCsv(Stream stream) { ExportToCsv(stream, new CsvExportOptions()); }
        public void ExportToCsv(Stream stream, CsvExportOptions options) { TextExporter.Export(document, stream, options, true); }

        public void ExportToText(string filePath) { ExportToText(filePath, new TextExportOptions()); }
        public void ExportToText(string filePath, TextExportOptions options) { using (var s = File.Create(filePath)) ExportToText(s, options); }
        public void ExportToText(Stream stream) { ExportToText(stream, new TextExportOptions()); }
        public void ExportToText(Stream stream, TextExportOptions options) { TextExporter.Export(document, stream, options, false); }

        public void ExportToHtml(string filePath) { ExportToHtml(filePath, new HtmlExportOptions()); }
        public void ExportToHtml(string filePath, HtmlExportOptions options) { HtmlExporter.Export(document, filePath, options); }
        public void ExportToHtml(Stream stream) { ExportToHtml(stream, new HtmlExportOptions()); }
        public void ExportToHtml(Stream stream, HtmlExportOptions options) { HtmlExporter.Export(document, stream, null, options); }

        public void ExportToPdf(string filePath) { using (var s = File.Create(filePath)) ExportToPdf(s); }
        /// <summary>
        /// This stub ignores the options argument and writes the same PDF as the path-only
        /// overload, unlike DevExpress, which applies the given PDF export options.
        /// </summary>
        public void ExportToPdf(string filePath, PdfExportOptions options) { ExportToPdf(filePath); }
        public void ExportToPdf(Stream stream) { PdfExporter.Export(document, stream); }
        /// <summary>
        /// The options argument is ignored here too, so a stream export always uses the fixed
        /// output of PdfExporter.Export, unlike DevExpress, which honours the options.
        /// </summary>
        public void ExportToPdf(Stream stream, PdfExportOptions options) { ExportToPdf(stream); }

        public void ExportToImage(string filePath) { ExportToImage(filePath, ImageFormatFromPath(filePath)); }
        public void ExportToImage(string filePath, ImageFormat format) { using (var s = File.Create(filePath)) ExportToImage(s, format); }
        public void ExportToImage(Stream stream) { ExportToImage(stream, ImageFormat.Png); }
        public void ExportToImage(Stream stream, ImageFormat format) { ImageExporter.Export(document, stream, format, 96f); }
        public void ExportToImage(Stream stream, ImageExportOptions options) { ImageExporter.Export(document, stream, options.Format, options.Resolution); }

        private static ImageFormat ImageFormatFromPath(string path)
        {
            switch ((Path.GetExtension(path) ?? string.Empty).ToLowerInvariant())
            {
                case ".bmp": return ImageFormat.Bmp;
                case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
                case ".gif": return ImageFormat.Gif;
                case ".tif": case ".tiff": return ImageFormat.Tiff;
                default: return ImageFormat.Png;
            }
        }

        /// <summary>A Windows Forms print document that prints the current pages.</summary>
        public PrintDocument CreatePrintDocument()
        {
            var pd = new PrintDocument();
            int next = 0;
            pd.BeginPrint += (s, e) => next = 0;
            pd.QueryPageSettings += (s, e) =>
            {
                if (next < document.Pages.Count)
                {
                    SizeF size = document.Pages[next].PageSize;
                    e.PageSettings.Landscape = false;
                    e.PageSettings.PaperSize = new PaperSize("Custom", (int)size.Width, (int)size.Height);
                    e.PageSettings.Margins = new Margins(0, 0, 0, 0);
                }
            };
            pd.PrintPage += (s, e) =>
            {
                if (next >= document.Pages.Count) { e.HasMorePages = false; return; }
                e.Graphics.PageUnit = GraphicsUnit.Display;
                e.Graphics.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
                document.Pages[next++].Draw(e.Graphics);
                e.HasMorePages = next < document.Pages.Count;
            };
            return pd;
        }

        public void Print()
        {
            using (PrintDocument pd = CreatePrintDocument()) pd.Print();
        }

        public void Print(string printerName)
        {
            using (PrintDocument pd = CreatePrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName)) pd.PrinterSettings.PrinterName = printerName;
                pd.Print();
            }
        }

        public DialogResult PrintDlg()
        {
            using (PrintDocument pd = CreatePrintDocument())
            using (var dlg = new PrintDialog { Document = pd, UseEXDialog = true })
            {
                DialogResult r = dlg.ShowDialog();
                if (r == DialogResult.OK) pd.Print();
                return r;
            }
        }

        public void ShowPreview() { ShowPreviewDialog(); }

        public DialogResult ShowPreviewDialog()
        {
            using (PrintDocument pd = CreatePrintDocument())
            using (var dlg = new PrintPreviewDialog { Document = pd, Width = 800, Height = 600 })
                return dlg.ShowDialog();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LinkCollection : CollectionBase
    {
        private readonly PrintingSystem owner;

        internal LinkCollection(PrintingSystem owner) { this.owner = owner; }

        public LinkBase this[int index] { get { return (LinkBase)List[index]; } }

        public int Add(LinkBase link)
        {
            if (link.PrintingSystemBase == null) link.PrintingSystemBase = owner;
            return List.Add(link);
        }

        public void AddRange(object[] links)
        {
            foreach (object l in links) Add((LinkBase)l);
        }

        public bool Contains(LinkBase link) { return List.Contains(link); }
        public void Remove(LinkBase link) { List.Remove(link); }
    }

    /// <summary>Base of links: page settings and the document building.</summary>
    public class LinkBase : Component
    {
        public LinkBase() { Margins = new Margins(100, 100, 100, 100); PaperKind = PaperKind.Letter; }

        public PrintingSystemBase PrintingSystemBase { get; set; }
        public Margins Margins { get; set; }
        public PaperKind PaperKind { get; set; }
        public bool Landscape { get; set; }

        public event EventHandler CreateDocumentStarted;

        public void CreateDocument()
        {
            CreateDocument(System);
        }

        public void CreateDocument(PrintingSystemBase ps)
        {
            PrintingSystemBase = ps;
            if (CreateDocumentStarted != null) CreateDocumentStarted(this, EventArgs.Empty);
            var system = ps as PrintingSystem;
            if (system != null) system.SetDocument(BuildDocument());
        }

        private PrintingSystem System
        {
            get
            {
                var system = PrintingSystemBase as PrintingSystem;
                if (system == null) PrintingSystemBase = system = new PrintingSystem();
                return system;
            }
        }

        protected virtual Document BuildDocument() { return new Document(); }

        public SizeF PageSize
        {
            get
            {
                SizeF s = PaperSizes.Get(PaperKind, Size.Empty);
                return Landscape ? new SizeF(s.Height, s.Width) : s;
            }
        }

        public void Print(string printerName) { CreateDocument(); System.Print(printerName); }
        public void Print() { CreateDocument(); System.Print(); }
        public void PrintDlg() { CreateDocument(); System.PrintDlg(); }
        public void ShowPreview() { CreateDocument(); System.ShowPreview(); }
        public void ShowPreviewDialog() { CreateDocument(); System.ShowPreviewDialog(); }
    }

    public class Link : LinkBase
    {
        public Link() { }
        public Link(PrintingSystemBase ps) { PrintingSystemBase = ps; }
    }

    /// <summary>Prints a component: a grid as a paged table, any other control as its picture.</summary>
    public partial class PrintableComponentLink : Link
    {
        private readonly DevExpress.Utils.ImageCollection imageCollection = new DevExpress.Utils.ImageCollection();

        public PrintableComponentLink() { }
        public PrintableComponentLink(IContainer container) { if (container != null) container.Add(this); }
        public PrintableComponentLink(PrintingSystemBase ps) : base(ps) { }

        public IComponent Component { get; set; }
        public DevExpress.Utils.ImageCollection ImageCollection { get { return imageCollection; } }

        public PrintingSystem PrintingSystem
        {
            get { return PrintingSystemBase as PrintingSystem; }
            set { PrintingSystemBase = value; }
        }

        protected override Document BuildDocument()
        {
            var printable = Component as IPrintable;
            if (printable != null) return TableLayout.Build(printable.GetPrintTable(), PageSize, Margins);
            var vgrid = Component as DevExpress.XtraVerticalGrid.VGridControlBase;
            if (vgrid != null) return TableLayout.Build(VerticalGridTable(vgrid), PageSize, Margins);
            var control = Component as Control;
            var doc = new Document();
            var page = new Page(PageSize, Margins);
            doc.Pages.Add(page);
            if (control != null && control.Width > 0 && control.Height > 0)
            {
                var bmp = new Bitmap(control.Width, control.Height);
                control.DrawToBitmap(bmp, new Rectangle(Point.Empty, control.Size));
                float w = PageSize.Width - Margins.Left - Margins.Right, h = PageSize.Height - Margins.Top - Margins.Bottom;
                page.Bricks.Add(new ImageBrick { Image = bmp, SizeMode = ImageSizeMode.Squeeze, Rect = new RectangleF(Margins.Left, Margins.Top, w, h), Sides = BorderSide.None });
            }
            return doc;
        }
    }

    partial class PrintableComponentLink
    {
        /// <summary>A vertical grid prints one line per row: its caption, then the value of each record.</summary>
        private static PrintTable VerticalGridTable(DevExpress.XtraVerticalGrid.VGridControlBase grid)
        {
            var t = new PrintTable { PrintHeader = false, Font = grid.Font };
            int count = grid.RecordCount;
            t.Columns.Add(new PrintColumn { Caption = string.Empty, Width = grid.RowHeaderWidth, Alignment = TextAlignment.MiddleLeft });
            for (int i = 0; i < count; i++) t.Columns.Add(new PrintColumn { Caption = string.Empty, Width = grid.RecordWidth, Alignment = TextAlignment.MiddleRight });
            foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow r in grid.Rows)
            {
                if (!r.Visible) continue;
                var cells = new PrintCell[count + 1];
                cells[0] = new PrintCell { Text = r.Properties.Caption, Value = r.Properties.Caption };
                for (int i = 0; i < count; i++)
                {
                    object v = grid.GetCellValue(r, i);
                    string text = r.Properties.RowEdit != null && r.Properties.Format.IsEmpty ? r.Properties.RowEdit.GetDisplayText(v) : r.Properties.Format.GetDisplayText(v);
                    cells[i + 1] = new PrintCell { Text = text, Value = v };
                }
                t.Rows.Add(cells);
            }
            return t;
        }
    }

    internal static class PaperSizes
    {
        /// <summary>Paper size in hundredths of an inch.</summary>
        public static SizeF Get(PaperKind kind, Size custom)
        {
            switch (kind)
            {
                case PaperKind.A4: return new SizeF(827, 1169);
                case PaperKind.A3: return new SizeF(1169, 1654);
                case PaperKind.A5: return new SizeF(583, 827);
                case PaperKind.Legal: return new SizeF(850, 1400);
                case PaperKind.Custom: return custom.IsEmpty ? new SizeF(850, 1100) : new SizeF(custom.Width, custom.Height);
                default: return new SizeF(850, 1100);
            }
        }
    }

    /// <summary>Lays a print table out on pages (header repeated on each) or in one flow.</summary>
    internal static class TableLayout
    {
        private static readonly RecordingGraphics measure = new RecordingGraphics();

        public static Document Build(PrintTable table, SizeF pageSize, Margins margins)
        {
            var doc = new Document { Table = table };
            float width = pageSize.Width - margins.Left - margins.Right;
            float bottom = pageSize.Height - margins.Bottom;
            float[] widths = Widths(table, width);
            Page page = null;
            float y = 0;
            Action newPage = () =>
            {
                page = new Page(pageSize, margins) { Index = doc.Pages.Count };
                doc.Pages.Add(page);
                y = margins.Top;
                if (table.PrintHeader) y += Row(table, null, widths, margins.Left, y, page.Bricks);
            };
            newPage();
            foreach (PrintCell[] row in table.Rows)
            {
                var bricks = new List<Brick>();
                float h = Row(table, row, widths, margins.Left, y, bricks);
                if (y + h > bottom && page.Bricks.Count > (table.PrintHeader ? table.Columns.Count : 0))
                {
                    newPage();
                    bricks.Clear();
                    h = Row(table, row, widths, margins.Left, y, bricks);
                }
                page.Bricks.AddRange(bricks);
                y += h;
            }
            return doc;
        }

        /// <summary>Lays the whole table below a point; returns its height.</summary>
        public static float Flow(PrintTable table, float x, float y, float width, List<Brick> output)
        {
            float[] widths = Widths(table, width);
            float start = y;
            if (table.PrintHeader) y += Row(table, null, widths, x, y, output);
            foreach (PrintCell[] row in table.Rows) y += Row(table, row, widths, x, y, output);
            return y - start;
        }

        private static float[] Widths(PrintTable table, float width)
        {
            float total = table.Columns.Sum(c => Math.Max(1f, c.Width));
            return table.Columns.Select(c => Math.Max(1f, c.Width) * width / Math.Max(1f, total)).ToArray();
        }

        /// <summary>Adds the bricks of one row (the header when cells is null); returns the row height.</summary>
        private static float Row(PrintTable table, PrintCell[] cells, float[] widths, float x, float y, List<Brick> output)
        {
            bool header = cells == null;
            Font font = (header ? table.HeaderFont : null) ?? table.Font ?? new Font("Tahoma", 8.25f);
            float h = font.GetHeight(100f);
            for (int i = 0; i < widths.Length; i++)
            {
                string text = header ? table.Columns[i].Caption : i < cells.Length && cells[i] != null ? cells[i].Text : null;
                if (!string.IsNullOrEmpty(text)) h = Math.Max(h, measure.MeasureString(text, font, Math.Max(1, (int)widths[i] - 4), null).Height);
            }
            h += 4;
            for (int i = 0; i < widths.Length; i++)
            {
                PrintCell c = header ? new PrintCell { Text = table.Columns[i].Caption, Value = table.Columns[i].Caption, BackColor = table.HeaderBackColor, ForeColor = table.HeaderForeColor }
                    : (i < cells.Length ? cells[i] : null) ?? new PrintCell();
                output.Add(new LabelBrick
                {
                    Rect = new RectangleF(x, y, widths[i], h), Text = c.Text, Value = c.Value, Font = font,
                    BackColor = c.BackColor.IsEmpty ? Color.Transparent : c.BackColor, ForeColor = c.ForeColor.IsEmpty ? Color.Black : c.ForeColor,
                    BorderColor = table.LineColor, Sides = BorderSide.All, Padding = new PaddingInfo(2, 2, 1, 1),
                    Alignment = header ? TextAlignment.MiddleCenter : table.Columns[i].Alignment
                });
                x += widths[i];
            }
            return h;
        }
    }
}
