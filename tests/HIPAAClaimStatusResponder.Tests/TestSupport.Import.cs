using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HIPAAClaimStatusResponder.DataImport;
using OfficeOpenXml;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>Driving the program's forms (their controls, the dialogs they open) and filling import templates.</summary>
    internal static partial class TestSupport
    {
        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs action, which opens a modal T; look gets the dialog once it shows, then it is closed.
        /// Gives false when no T was shown.
        /// </summary>
        public static bool WhileDialog<T>(Action action, Action<T> look) where T : Form
        {
            bool seen = false;
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                    if (dialog == null) return;
                    timer.Stop();
                    seen = true;
                    look(dialog);
                    if (!dialog.IsDisposed) dialog.Close();
                };
                timer.Start();
                action();
            }
            return seen;
        }

        /// <summary>Clicks button and answers the file dialog it opens with path (Mono's own dialog).</summary>
        public static void SaveAs(Button button, string path)
        {
            WhileDialog<Form>(button.PerformClick, dialog =>
            {
                Descendants(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Descendants(dialog).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            });
        }

        /// <summary>
        /// Through the import setup form: keeps only the required fields and the given ones, saves
        /// them, and writes the three empty templates into dir: Claims_MultipleSheet.xlsx,
        /// Claims_SingleSheet.xlsx and Claims.csv.
        /// </summary>
        public static void SetUpImport(string dir, string[] headerFields, string[] detailFields)
        {
            using (var setup = new Frm276ExcelImportSetup())
            {
                setup.Show();
                Find<Button>(setup, "btnSelectNoHeader").PerformClick();
                Find<Button>(setup, "btnSelectNoDetail").PerformClick();
                foreach (string field in headerFields) Find<TreeView>(setup, "tvwHeader").Nodes.Find(field, true).Single().Checked = true;
                foreach (string field in detailFields) Find<TreeView>(setup, "tvwDetail").Nodes.Find(field, true).Single().Checked = true;
                setup.cmdSaveFields.PerformClick();
                Find<CheckBox>(setup, "chkSingleSheet").Checked = true;
                SaveAs(Find<Button>(setup, "cmdEmptyFile"), Path.Combine(dir, "Claims.xlsx"));
                Find<RadioButton>(setup, "optCSV").Checked = true;
                SaveAs(Find<Button>(setup, "cmdEmptyFile"), Path.Combine(dir, "Claims.csv"));
                setup.Close();
            }
        }

        /// <summary>
        /// Fills an empty template with header and detail rows (field to value), each kind the way
        /// its layout takes them; the CSV is written as a spreadsheet program saves the single sheet.
        /// In a workbook an ISO date is a date cell.
        /// </summary>
        public static void FillTemplate(string template, Dictionary<string, string>[] headers, Dictionary<string, string>[] details)
        {
            if (Path.GetExtension(template) == ".csv")
            {
                string[] lines = File.ReadAllLines(template).Where(l => l != "").ToArray();
                var rows = headers.Select(h => TemplateRow(lines[0], h)).Concat(details.Select(d => TemplateRow(lines[1], d)));
                File.WriteAllLines(template, lines.Concat(rows));
                return;
            }
            using (var package = new ExcelPackage(new FileInfo(template)))
            {
                ExcelWorksheets sheets = package.Workbook.Worksheets;
                if (sheets.Count == 2)
                {
                    FillSheet(sheets[1], 1, 2, headers);
                    FillSheet(sheets[2], 1, 2, details);
                }
                else
                {
                    FillSheet(sheets[1], 1, 3, headers);
                    FillSheet(sheets[1], 2, 3 + headers.Length, details);
                }
                package.Save();
            }
        }

        private static string TemplateRow(string headings, Dictionary<string, string> values)
        {
            return string.Join(",", headings.Split(',').Select((name, i) => i == 0 ? name : (values.TryGetValue(name, out string v) ? v : "")));
        }

        /// <summary>Writes the rows from row first on, under the headings of row headingRow; column A keeps its marker.</summary>
        private static void FillSheet(ExcelWorksheet sheet, int headingRow, int first, Dictionary<string, string>[] rows)
        {
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 1; c <= sheet.Dimension.End.Column; c++)
                {
                    string name = sheet.Cells[headingRow, c].Text;
                    if (name.StartsWith("#")) sheet.Cells[first + r, c].Value = name;
                    else if (rows[r].TryGetValue(name, out string value))
                    {
                        // An ISO date goes in as a date cell, as a spreadsheet program keeps a typed date.
                        bool isDate = DateTime.TryParseExact(value, "yyyy-MM-dd", null, DateTimeStyles.None, out DateTime date);
                        sheet.Cells[first + r, c].Value = isDate ? (object)date : value;
                        if (isDate) sheet.Cells[first + r, c].Style.Numberformat.Format = "yyyy-mm-dd";
                    }
                }
            }
        }
    }
}
