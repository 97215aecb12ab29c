// Stand-in for DevExpress.XtraPrinting exports (text/CSV, HTML, PDF, image), written for this project.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace DevExpress.XtraPrinting
{
    /// <summary>Writes the document's table (or its text bricks, line by line) as separated text.</summary>
    internal static class TextExporter
    {
        public static void Export(Document doc, Stream stream, TextExportOptionsBase options, bool csv)
        {
            var lines = new List<string[]>();
            bool values = options.TextExportMode == TextExportMode.Value;
            if (doc.Table != null)
            {
                if (doc.Table.PrintHeader) lines.Add(doc.Table.Columns.Select(c => c.Caption).ToArray());
                foreach (PrintCell[] row in doc.Table.Rows)
                    lines.Add(row.Select(c => c == null ? string.Empty : values && c.Value != null ? Convert.ToString(c.Value, CultureInfo.CurrentCulture) : c.Text).ToArray());
            }
            else
            {
                foreach (Page page in doc.Pages)
                {
                    var texts = page.Bricks.OfType<LabelBrick>().Where(b => b.Text != null).OrderBy(b => Math.Round(b.Rect.Top)).ThenBy(b => b.Rect.Left);
                    foreach (var line in texts.GroupBy(b => Math.Round(b.Rect.Top)))
                        lines.Add(line.Select(b => values && b.Value != null && !(b.Value is string) ? Convert.ToString(b.Value, CultureInfo.CurrentCulture) : b.Text).ToArray());
                }
            }

            var writer = new StreamWriter(stream, options.Encoding ?? Encoding.UTF8);
            string sep = options.Separator ?? string.Empty;
            foreach (string[] line in lines)
                writer.WriteLine(string.Join(sep, line.Select(t => Quote(t ?? string.Empty, sep, csv, options.QuoteStringsWithSeparators))));
            writer.Flush();
        }

        private static string Quote(string text, string sep, bool csv, bool quoteWithSeparators)
        {
            bool needs = (sep.Length > 0 && text.Contains(sep)) || (csv && (text.Contains("\"") || text.Contains("\n") || text.Contains("\r")));
            if (!needs || (!csv && !quoteWithSeparators)) return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }

    /// <summary>Writes each page as a block of absolutely placed boxes carrying the texts and images.</summary>
    internal static class HtmlExporter
    {
        private const float Px = 0.96f;

        public static void Export(Document doc, string filePath, HtmlExportOptions options)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            string imagesDir = Path.GetFileNameWithoutExtension(filePath) + "_files";
            using (var s = File.Create(filePath))
                Export(doc, s, options.EmbedImagesInHTML ? null : new[] { dir, imagesDir }, options);
        }

        /// <param name="imageFolder">Null to embed images as data; else the html's folder and the image sub-folder name.</param>
        public static void Export(Document doc, Stream stream, string[] imageFolder, HtmlExportOptions options)
        {
            var sb = new StringBuilder();
            int imageNo = 0;
            sb.Append("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>\r\n");
            sb.Append("<title>").Append(WebUtility.HtmlEncode(options.Title ?? doc.Name ?? string.Empty)).Append("</title>\r\n");
            sb.Append("<style type=\"text/css\">body{background:#fff;margin:0} .page{position:relative;overflow:hidden;margin:0 auto 10px auto;background:#fff} .b{position:absolute;overflow:hidden} .b table{width:100%;height:100%;border-collapse:collapse} .b td{padding:0}</style>\r\n</head>\r\n<body>\r\n");
            foreach (Page page in doc.Pages)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "<div class=\"page\" style=\"width:{0}px;height:{1}px\">\r\n", P(page.PageSize.Width), P(page.PageSize.Height));
                foreach (Brick b in page.Bricks)
                {
                    var vb = b as VisualBrick;
                    RectangleF r = b.Rect;
                    sb.AppendFormat(CultureInfo.InvariantCulture, "<div class=\"b\" style=\"left:{0}px;top:{1}px;width:{2}px;height:{3}px;", P(r.X), P(r.Y), P(r.Width), P(r.Height));
                    if (vb != null)
                    {
                        if (!vb.BackColor.IsEmpty && vb.BackColor.A > 0) sb.Append("background-color:").Append(Css(vb.BackColor)).Append(';');
                        if (vb.Sides != BorderSide.None && vb.BorderWidth > 0 && vb.BorderColor.A > 0)
                        {
                            string border = string.Format(CultureInfo.InvariantCulture, "{0}px solid {1};", Math.Max(1, Math.Round(vb.BorderWidth)), Css(vb.BorderColor));
                            if ((vb.Sides & BorderSide.Left) != 0) sb.Append("border-left:").Append(border);
                            if ((vb.Sides & BorderSide.Top) != 0) sb.Append("border-top:").Append(border);
                            if ((vb.Sides & BorderSide.Right) != 0) sb.Append("border-right:").Append(border);
                            if ((vb.Sides & BorderSide.Bottom) != 0) sb.Append("border-bottom:").Append(border);
                            sb.Append("box-sizing:border-box;");
                        }
                    }
                    sb.Append("\">");
                    bool raster = b.CustomOps != null || b is ImageBrick || b is CheckBoxBrick;
                    if (raster)
                    {
                        string src = ImageSource(b, imageFolder, ++imageNo);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "<img src=\"{0}\" style=\"position:absolute;left:0;top:0;width:{1}px;height:{2}px\" alt=\"{3}\"/>", src, P(r.Width), P(r.Height), WebUtility.HtmlEncode(b.Text ?? string.Empty));
                    }
                    var tb = b as LabelBrick;
                    if (tb != null && !string.IsNullOrEmpty(tb.Text) && !(b is CheckBoxBrick))
                    {
                        RectangleF inner = tb.Padding.Deflate(new RectangleF(0, 0, r.Width, r.Height));
                        Font f = tb.Font ?? SystemFonts.DefaultFont;
                        sb.AppendFormat(CultureInfo.InvariantCulture,
                            "<table style=\"position:absolute;left:{0}px;top:{1}px;width:{2}px;height:{3}px\"><tr><td style=\"text-align:{4};vertical-align:{5};color:{6};font-family:'{7}';font-size:{8}pt;{9}{10}{11}\">{12}</td></tr></table>",
                            P(inner.X), P(inner.Y), P(inner.Width), P(inner.Height), HAlign(tb.Alignment), VAlign(tb.Alignment), Css(tb.ForeColor.IsEmpty ? Color.Black : tb.ForeColor),
                            f.OriginalFontName ?? f.Name, f.SizeInPoints.ToString("0.##", CultureInfo.InvariantCulture), f.Bold ? "font-weight:bold;" : string.Empty,
                            f.Italic ? "font-style:italic;" : string.Empty, tb.WordWrap ? string.Empty : "white-space:nowrap;",
                            WebUtility.HtmlEncode(tb.Text).Replace("\r\n", "<br/>").Replace("\n", "<br/>"));
                    }
                    sb.Append("</div>\r\n");
                }
                sb.Append("</div>\r\n");
            }
            sb.Append("</body>\r\n</html>\r\n");
            byte[] bytes = new UTF8Encoding(false).GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ImageSource(Brick b, string[] imageFolder, int no)
        {
            using (Bitmap bmp = RenderBrick.ToBitmap(b, 96f, false))
            {
                if (imageFolder == null)
                {
                    using (var ms = new MemoryStream())
                    {
                        bmp.Save(ms, ImageFormat.Png);
                        return "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
                    }
                }
                string dir = Path.Combine(imageFolder[0], imageFolder[1]);
                Directory.CreateDirectory(dir);
                string name = "image" + no.ToString(CultureInfo.InvariantCulture) + ".png";
                bmp.Save(Path.Combine(dir, name), ImageFormat.Png);
                return Uri.EscapeUriString(imageFolder[1] + "/" + name);
            }
        }

        private static string P(float v) { return (v * Px).ToString("0.##", CultureInfo.InvariantCulture); }

        private static string Css(Color c)
        {
            return c.A == 255 ? string.Format("#{0:x2}{1:x2}{2:x2}", c.R, c.G, c.B)
                : string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3:0.##})", c.R, c.G, c.B, c.A / 255f);
        }

        private static string HAlign(TextAlignment a)
        {
            int v = (int)a;
            return (v & (2 | 32 | 512)) != 0 ? "center" : (v & (4 | 64 | 1024)) != 0 ? "right" : (v & (2048 | 4096 | 8192)) != 0 ? "justify" : "left";
        }

        private static string VAlign(TextAlignment a)
        {
            int v = (int)a;
            return (v & (16 | 32 | 64 | 4096)) != 0 ? "middle" : (v & (256 | 512 | 1024 | 8192)) != 0 ? "bottom" : "top";
        }
    }

    internal static class RenderBrick
    {
        /// <summary>Draws one brick alone into a bitmap of its size.</summary>
        public static Bitmap ToBitmap(Brick b, float dpi, bool opaque)
        {
            RectangleF r = b.Rect;
            var bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(r.Width * dpi / 100f)), Math.Max(1, (int)Math.Ceiling(r.Height * dpi / 100f)));
            bmp.SetResolution(dpi, dpi);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                if (opaque) g.Clear(Color.White);
                Page.PrepareGraphics(g, dpi);
                g.TranslateTransform(-r.X, -r.Y);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                b.Draw(g);
            }
            return bmp;
        }
    }

    /// <summary>All pages drawn one below the other into a single picture.</summary>
    internal static class ImageExporter
    {
        public static void Export(Document doc, Stream stream, ImageFormat format, float dpi)
        {
            if (format == null || format.Guid == ImageFormat.MemoryBmp.Guid) format = ImageFormat.Bmp;
            var pages = doc.Pages.Select(p => p.ToBitmap(dpi)).ToList();
            int width = Math.Max(1, pages.Count == 0 ? 1 : pages.Max(p => p.Width));
            int height = Math.Max(1, pages.Sum(p => p.Height));
            using (var all = new Bitmap(width, height))
            {
                all.SetResolution(dpi, dpi);
                using (Graphics g = Graphics.FromImage(all))
                {
                    g.Clear(Color.White);
                    int y = 0;
                    foreach (Bitmap p in pages) { g.DrawImageUnscaled(p, 0, y); y += p.Height; }
                }
                all.Save(stream, format);
            }
            foreach (Bitmap p in pages) p.Dispose();
        }
    }

    /// <summary>A plain PDF writer: fills, borders and lines as vector paths, texts in Helvetica, pictures and custom drawing as JPEG images.</summary>
    internal static class PdfExporter
    {
        private const float Pt = 0.72f;

        public static void Export(Document doc, Stream stream)
        {
            var objects = new List<byte[]>();
            Func<string, int> add = s => { objects.Add(Latin1(s)); return objects.Count; };
            Func<byte[], int> addRaw = b => { objects.Add(b); return objects.Count; };

            int catalog = add(null);
            int pagesObj = add(null);
            int fontRegular = add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            int fontBold = add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            var pageIds = new List<int>();

            foreach (Page page in doc.Pages)
            {
                float ph = page.PageSize.Height * Pt;
                var content = new StringBuilder();
                var images = new List<int>();
                foreach (Brick b in page.Bricks)
                {
                    RectangleF r = new RectangleF(b.Rect.X * Pt, ph - b.Rect.Bottom * Pt, b.Rect.Width * Pt, b.Rect.Height * Pt);
                    if (b.CustomOps != null || b is ImageBrick || b is CheckBoxBrick)
                    {
                        byte[] jpeg;
                        Size px;
                        using (Bitmap bmp = RenderBrick.ToBitmap(b, 150f, true))
                        using (var ms = new MemoryStream())
                        {
                            bmp.Save(ms, ImageFormat.Jpeg);
                            jpeg = ms.ToArray();
                            px = bmp.Size;
                        }
                        var head = Latin1(string.Format(CultureInfo.InvariantCulture,
                            "<< /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {2} >>\nstream\n", px.Width, px.Height, jpeg.Length));
                        int id = addRaw(head.Concat(jpeg).Concat(Latin1("\nendstream")).ToArray());
                        images.Add(id);
                        content.AppendFormat(CultureInfo.InvariantCulture, "q {0} 0 0 {1} {2} {3} cm /Im{4} Do Q\n", N(r.Width), N(r.Height), N(r.X), N(r.Y), id);
                        continue;
                    }
                    var vb = b as VisualBrick;
                    if (vb != null && !vb.BackColor.IsEmpty && vb.BackColor.A > 0)
                        content.AppendFormat(CultureInfo.InvariantCulture, "{0} rg {1} {2} {3} {4} re f\n", Rgb(vb.BackColor), N(r.X), N(r.Y), N(r.Width), N(r.Height));
                    var lb = b as LineBrick;
                    if (lb != null)
                    {
                        content.AppendFormat(CultureInfo.InvariantCulture, "{0} RG {1} w ", Rgb(lb.ForeColor), N(lb.LineWidth * Pt * 100f / 96f));
                        if (lb.Vertical) content.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} m {0} {2} l S\n", N(r.X + r.Width / 2), N(r.Y), N(r.Bottom));
                        else content.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} m {2} {1} l S\n", N(r.X), N(r.Y + r.Height / 2), N(r.Right));
                    }
                    var tb = b as LabelBrick;
                    if (tb != null && !string.IsNullOrEmpty(tb.Text))
                        WriteText(content, tb, ph);
                    if (vb != null && vb.Sides != BorderSide.None && vb.BorderWidth > 0 && vb.BorderColor.A > 0)
                    {
                        content.AppendFormat(CultureInfo.InvariantCulture, "{0} RG {1} w ", Rgb(vb.BorderColor), N(vb.BorderWidth * Pt * 100f / 96f));
                        if ((vb.Sides & BorderSide.Left) != 0) content.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} m {0} {2} l S ", N(r.X), N(r.Y), N(r.Bottom));
                        if ((vb.Sides & BorderSide.Right) != 0) content.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} m {0} {2} l S ", N(r.Right), N(r.Y), N(r.Bottom));
                        if ((vb.Sides & BorderSide.Top) != 0) content.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} m {2} {1} l S ", N(r.X), N(r.Bottom), N(r.Right));
                        if ((vb.Sides & BorderSide.Bottom) != 0) content.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} m {2} {1} l S ", N(r.X), N(r.Y), N(r.Right));
                        content.Append('\n');
                    }
                }
                byte[] data = Latin1(content.ToString());
                int contentId = addRaw(Latin1("<< /Length " + data.Length + " >>\nstream\n").Concat(data).Concat(Latin1("\nendstream")).ToArray());
                string xobjects = images.Count == 0 ? string.Empty : "/XObject << " + string.Join(" ", images.Select(i => "/Im" + i + " " + i + " 0 R")) + " >> ";
                pageIds.Add(add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent {0} 0 R /MediaBox [0 0 {1} {2}] /Contents {3} 0 R /Resources << /Font << /F1 {4} 0 R /F2 {5} 0 R >> {6}>> >>",
                    pagesObj, N(page.PageSize.Width * Pt), N(ph), contentId, fontRegular, fontBold, xobjects)));
            }

            objects[catalog - 1] = Latin1("<< /Type /Catalog /Pages " + pagesObj + " 0 R >>");
            objects[pagesObj - 1] = Latin1("<< /Type /Pages /Kids [" + string.Join(" ", pageIds.Select(i => i + " 0 R")) + "] /Count " + pageIds.Count + " >>");

            var output = new MemoryStream();
            Action<byte[]> write = b => output.Write(b, 0, b.Length);
            write(Latin1("%PDF-1.4\n"));
            var offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(output.Position);
                write(Latin1((i + 1) + " 0 obj\n"));
                write(objects[i]);
                write(Latin1("\nendobj\n"));
            }
            long xref = output.Position;
            var x = new StringBuilder();
            x.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long o in offsets) x.Append(o.ToString("0000000000", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            x.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root ").Append(catalog).Append(" 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            write(Latin1(x.ToString()));
            output.WriteTo(stream);
        }

        private static void WriteText(StringBuilder content, LabelBrick tb, float ph)
        {
            Font font = tb.Font ?? SystemFonts.DefaultFont;
            float size = font.SizeInPoints;
            RectangleF inner = tb.Padding.Deflate(tb.Rect);
            float left = inner.X * Pt, width = inner.Width * Pt, top = inner.Y * Pt, height = inner.Height * Pt;
            var lines = new List<string>();
            foreach (string para in tb.Text.Replace("\r\n", "\n").Split('\n'))
            {
                if (!tb.WordWrap) { lines.Add(para); continue; }
                string current = string.Empty;
                foreach (string word in para.Split(' '))
                {
                    string candidate = current.Length == 0 ? word : current + " " + word;
                    if (current.Length > 0 && Width(candidate, font) > width) { lines.Add(current); current = word; }
                    else current = candidate;
                }
                lines.Add(current);
            }
            float lineHeight = size * 1.15f;
            float blockHeight = lineHeight * lines.Count;
            int a = (int)tb.Alignment;
            float y0 = (a & (16 | 32 | 64 | 4096)) != 0 ? top + (height - blockHeight) / 2 : (a & (256 | 512 | 1024 | 8192)) != 0 ? top + height - blockHeight : top;
            Color c = tb.ForeColor.IsEmpty ? Color.Black : tb.ForeColor;
            content.AppendFormat(CultureInfo.InvariantCulture, "q {0} {1} {2} {3} re W n BT /{4} {5} Tf {6} rg\n", N(tb.Rect.X * Pt), N(ph - tb.Rect.Bottom * Pt), N(tb.Rect.Width * Pt), N(tb.Rect.Height * Pt), font.Bold ? "F2" : "F1", N(size), Rgb(c));
            for (int i = 0; i < lines.Count; i++)
            {
                float w = Width(lines[i], font);
                float x = (a & (2 | 32 | 512)) != 0 ? left + (width - w) / 2 : (a & (4 | 64 | 1024)) != 0 ? left + width - w : left;
                float baseline = ph - (y0 + lineHeight * i + size);
                content.AppendFormat(CultureInfo.InvariantCulture, "1 0 0 1 {0} {1} Tm ({2}) Tj\n", N(x), N(baseline), Escape(lines[i]));
            }
            content.Append("ET Q\n");
        }

        /// <summary>Text width in points.</summary>
        private static float Width(string text, Font font)
        {
            return RecordingGraphics.Measure(text, font, int.MaxValue / 4, StringFormat.GenericTypographic).Width * Pt;
        }

        private static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char ch in s)
            {
                char c = ch > 255 ? '?' : ch;
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static string Rgb(Color c)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###}", c.R / 255f, c.G / 255f, c.B / 255f);
        }

        private static string N(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

        private static byte[] Latin1(string s)
        {
            if (s == null) return new byte[0];
            var b = new byte[s.Length];
            for (int i = 0; i < s.Length; i++) b[i] = s[i] > 255 ? (byte)'?' : (byte)s[i];
            return b;
        }
    }
}
