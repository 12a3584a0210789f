// Stand-in for the layout engine of Melvitia.Reports: lays a report's lines and images out as PDF (PdfPig) or XLSX (MiniExcel).
namespace Melvitia.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    using MiniExcelLibs;
    using UglyToad.PdfPig.Core;
    using UglyToad.PdfPig.Fonts.Standard14Fonts;
    using UglyToad.PdfPig.Writer;

    internal class ReportWriter
    {
        #region Fields

        private const double Margin = 36;

        private const double FontSize = 8;

        private const double LineHeight = 10;

        private static readonly string[] FontFiles =
        {
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
            "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"
        };

        private readonly PdfDocumentBuilder builder = new PdfDocumentBuilder();

        private readonly PdfDocumentBuilder.AddedFont font;

        private readonly bool unicode;

        private readonly double width;

        private readonly double height;

        private PdfPageBuilder page;

        private double y;

        #endregion

        #region Constructor

        private ReportWriter(double aWidth, double aHeight)
        {
            this.width = aWidth;
            this.height = aHeight;

            string file = FontFiles.FirstOrDefault(File.Exists);
            byte[] bytes = file == null ? null : File.ReadAllBytes(file);
            this.unicode = bytes != null && this.builder.CanUseTrueTypeFont(bytes, out _);
            this.font = this.unicode ? this.builder.AddTrueTypeFont(bytes) : this.builder.AddStandard14Font(Standard14Font.Helvetica);
        }

        #endregion

        #region Methods

        public static List<string[]> Head(string aTitle, string aDevice, string aSerialNumber, string aFileName, string aDescription,
            DateTime? aFrom = null, DateTime? aTo = null)
        {
            List<string[]> rows = new List<string[]>
            {
                new[] { aTitle },
                new[] { "Device", aDevice },
                new[] { "Serial number", aSerialNumber },
                new[] { "File", aFileName },
                new[] { "Description", aDescription }
            };

            if (aFrom != null)
            {
                rows.Add(new[] { "Period", aFrom + " - " + aTo });
            }

            rows.Add(new string[0]);
            return rows;
        }

        public static void ToExcel(string aFolder, string aName, List<string[]> aRows)
        {
            DataTable table = new DataTable();
            for (int i = aRows.Max(row => row.Length); i > 0; i--)
            {
                table.Columns.Add();
            }

            foreach (string[] row in aRows)
            {
                table.Rows.Add(row);
            }

            MiniExcel.SaveAs(Path.Combine(aFolder, aName + ".xlsx"), table, false, overwriteFile: true);
        }

        public static void ToAdobe(string aFolder, string aName, List<string[]> aRows, IEnumerable<(string Name, Image Image)> aImages,
            double aWidth = 595, double aHeight = 842)
        {
            ReportWriter writer = new ReportWriter(aWidth, aHeight);
            aRows.ForEach(writer.WriteRow);

            foreach ((string Name, Image Image) item in aImages.Where(item => item.Image != null))
            {
                if (item.Name != null)
                {
                    writer.WriteRow(new[] { item.Name });
                }

                writer.WriteImage(item.Image);
            }

            File.WriteAllBytes(Path.Combine(aFolder, aName + ".pdf"), writer.builder.Build());
        }

        private void WriteRow(string[] aRow)
        {
            double cellWidth = (this.width - 2 * Margin) / Math.Max(aRow.Length, 1);
            int chars = Math.Max(1, (int)((cellWidth - 4) / (FontSize * 0.65)));
            string[][] cells = aRow.Select(cell => this.Wrap(cell, chars)).ToArray();
            int lines = cells.Aggregate(1, (count, cell) => Math.Max(count, cell.Length));

            this.Reserve(lines * LineHeight);
            for (int i = 0; i < cells.Length; i++)
            {
                for (int j = 0; j < cells[i].Length; j++)
                {
                    this.page.AddText(cells[i][j], FontSize, new PdfPoint(Margin + i * cellWidth, this.y - (j + 1) * LineHeight + 2), this.font);
                }
            }

            this.y -= lines * LineHeight;
        }

        private void WriteImage(Image aImage)
        {
            double scale = Math.Min((this.width - 2 * Margin) / aImage.Width, (this.height - 2 * Margin) / aImage.Height);
            double imageHeight = aImage.Height * scale;

            this.Reserve(imageHeight);
            using (MemoryStream stream = new MemoryStream())
            {
                aImage.Save(stream, ImageFormat.Png);
                this.page.AddPng(stream.ToArray(), new PdfRectangle(Margin, this.y - imageHeight, Margin + aImage.Width * scale, this.y));
            }

            this.y -= imageHeight + LineHeight;
        }

        private void Reserve(double aSpace)
        {
            if (this.page == null || this.y - aSpace < Margin)
            {
                this.page = this.builder.AddPage(this.width, this.height);
                this.y = this.height - Margin;
            }
        }

        private string[] Wrap(string aText, int aChars)
        {
            string text = new string((aText ?? string.Empty).Select(c => c < ' ' ? ' ' : !this.unicode && c > '~' ? '?' : c).ToArray());
            return Regex.Matches(text, ".{1," + aChars + "}(?=\\s|$)|.{1," + aChars + "}").Cast<Match>()
                .Select(match => match.Value.Trim()).Where(line => line.Length > 0).ToArray();
        }

        #endregion
    }
}
