// Stand-in for Telerik Reporting's processing (commercial, not served here): renders a report's text
// lines to PDF with PDFsharp, in DejaVu Sans from Debian's fonts-dejavu-core. Printers are folders:
// each sub-folder of the appSetting PrinterSpool is a printer, and printing leaves the PDF there.
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Telerik.Reporting.Processing
{
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; set; }
        public string DocumentName { get; set; }
        public string Extension { get; set; }
    }

    public class ReportProcessor
    {
        private class FontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo("DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
            }
        }

        static ReportProcessor()
        {
            GlobalFontSettings.FontResolver = new FontResolver();
        }

        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            // Only "PDF" is rendered here and deviceInfo is ignored, whereas Telerik Reporting's
            // RenderReport also renders other formats such as CSV or XLSX and reads rendering
            // options from deviceInfo.
            if (format != "PDF")
                throw new NotSupportedException(format);
            var report = ((InstanceReportSource)reportSource).ReportDocument;
            var document = new PdfDocument();
            document.Options.CompressContentStreams = false;
            var font = new XFont("DejaVu Sans", 10, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
            var gfx = XGraphics.FromPdfPage(document.AddPage());
            double y = 40;
            foreach (var line in report.Items)
            {
                if (y > 800)
                {
                    gfx.Dispose();
                    gfx = XGraphics.FromPdfPage(document.AddPage());
                    y = 40;
                }
                gfx.DrawString(line, font, XBrushes.Black, 40, y);
                y += 14;
            }
            gfx.Dispose();
            using (var ms = new MemoryStream())
            {
                document.Save(ms);
                return new RenderingResult { DocumentBytes = ms.ToArray(), DocumentName = report.Name, Extension = "pdf" };
            }
        }

        /// <summary>
        /// Telerik Reporting's own PrintReport takes PrinterSettings and sends pages to a system
        /// printer. This one takes a folder name and throws InvalidOperationException when it is
        /// null or missing.
        /// </summary>
        public void PrintReport(ReportSource reportSource, string printerName)
        {
            var printer = Path.Combine(ConfigurationManager.AppSettings["PrinterSpool"], printerName ?? "");
            if (printerName == null || !Directory.Exists(printer))
                throw new InvalidOperationException("Impresora no encontrada: " + printerName);
            var result = RenderReport("PDF", reportSource, null);
            File.WriteAllBytes(Path.Combine(printer, result.DocumentName + "_" + DateTime.Now.Ticks + "." + result.Extension), result.DocumentBytes);
        }
    }
}
