// Stand-in for Telerik Reporting (commercial, not served here), with only the members this project
// calls: a report is a document of text lines, and ReportProcessor renders it to PDF with PDFsharp.
using System.Collections.Generic;

namespace Telerik.Reporting
{
    public class Report
    {
        public string Name { get; set; }

        public List<string> Items { get; } = new List<string>();
    }

    public abstract class ReportSource
    {
    }

    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }
    }
}
