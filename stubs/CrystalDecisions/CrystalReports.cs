// Stand-in for the Crystal Reports runtime (a report renderer that can't be had here): only the
// members the site calls. ReportDocument.Export writes a small PDF, through iTextSharp, that names
// the report file and its record selection formula; the .rpt file itself is not read.
using System.Collections.Generic;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    public enum ExportDestinationType { NoDestination, DiskFile }
    public enum ExportFormatType { NoFormat, PortableDocFormat }

    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }

    public class PdfRtfWordFormatOptions { }

    public class ExportOptions
    {
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
        public object DestinationOptions { get; set; }
        public object FormatOptions { get; set; }
    }

    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; }
    }

    public class TableLogOnInfos : List<TableLogOnInfo> { }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Table
    {
        public TableLogOnInfo LogOnInfo { get; set; } = new TableLogOnInfo();
        public void ApplyLogOnInfo(TableLogOnInfo info) { LogOnInfo = info; }
    }

    public class Database
    {
        /// <summary>
        /// Always empty in this stub, so code that applies log-on info to each table does nothing.
        /// The real engine lists the loaded report's tables.
        /// </summary>
        public List<Table> Tables { get; } = new List<Table>();
    }

    public class ReportDocument
    {
        string sFileName;
        public string RecordSelectionFormula { get; set; }
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public Database Database { get; } = new Database();

        public void Load(string filename) { sFileName = filename; }
        public void Refresh() { }
        public void Close() { }
        public void Dispose() { }

        /// <summary>
        /// Ignores ExportFormatType and ExportDestinationType here, whereas the real engine exports
        /// in the format and to the destination that are chosen.
        /// </summary>
        public void Export()
        {
            DiskFileDestinationOptions dest = (DiskFileDestinationOptions)ExportOptions.DestinationOptions;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dest.DiskFileName)));
            using (FileStream fs = new FileStream(dest.DiskFileName, FileMode.Create))
            {
                iTextSharp.text.Document doc = new iTextSharp.text.Document();
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, fs);
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("Report: " + Path.GetFileName(sFileName)));
                doc.Add(new iTextSharp.text.Paragraph("Selection: " + RecordSelectionFormula));
                doc.Close();
            }
        }
    }
}
