/*
 * A settings form that lets the user pick claim header and detail fields from two check-box trees,
 * stores the picks under two registry keys, and writes blank Excel or CSV templates whose headings
 * are the picked fields. On Load it fills both trees, applies the stored selection, forces the red
 * (required) fields on, and then clears the dirty flag. Every check change marks the form dirty,
 * and the Save button's Enabled state is that flag. Save and the template button both check
 * required fields first. The Excel writer mutates the field lists it is given, so the multi-sheet
 * workbook must be built before the single-sheet one.
 */
using HIPAABase;
using HIPAABase.Messages;
using HIPAAClaimStatus.Classes;
using HIPAAUtilities;
using HIPAAUtilities.Database;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace HIPAAClaimStatusResponder.DataImport
{
    /// <summary>
    /// Settings window that chooses the header and detail fields for spreadsheet import, saves that
    /// choice, and writes empty template files whose headings are those fields.
    /// </summary>
    public class Frm276ExcelImportSetup : Form
    {
        // Fields

        private const string STATUS_FIELDS_IMPORT = "StatusResponderFieldsImport";

        /// <summary>
        /// SaveFields writes this key and CheckSelectedFields reads it, so both must use the same
        /// constant or saved detail picks won't come back.
        /// </summary>
        private const string STATUS_DETAIL_FIELDS_IMPORT = "StatusResponderDetailFieldsImport";

        /// <summary>
        /// Holds the saved selections; it is passed to SQLSetupUtil on load and written by
        /// SaveFields.
        /// </summary>
        private readonly Classes.Registry276 _reg;

        /// <summary>
        /// Fills both trees, both on Load and when the "selected only" filter is turned off.
        /// </summary>
        private readonly SqlFieldsCS _fields;

        /// <summary>
        /// Read only through Dirty; FormClosing tests the Save button instead, which Dirty's setter
        /// keeps in step.
        /// </summary>
        private bool _dirty;

        /// <summary>
        /// Dispose only disposes this when it is not null.
        /// </summary>
        private IContainer components;

        public GroupBox Frame5;

        private TableLayoutPanel tableLayoutPanel1;

        private TableLayoutPanel tableLayoutPanel4;

        /// <summary>
        /// Runs validation and then builds a template in the format chosen by optXlsx/optCSV.
        /// </summary>
        private Button cmdEmptyFile;

        /// <summary>
        /// Together with chkMultiSheet, decides which workbooks CreateEmptyExcelFile writes; at
        /// least one must be ticked.
        /// </summary>
        private CheckBox chkSingleSheet;

        /// <summary>
        /// Only this radio button is tested; whenever it is off, the CSV path runs.
        /// </summary>
        private RadioButton optXlsx;

        private RadioButton optCSV;

        /// <summary>
        /// Checked by default in the designer, so a fresh form writes the multi-sheet workbook
        /// unless changed.
        /// </summary>
        private CheckBox chkMultiSheet;

        public Label lblHeader;

        public Label lblDetail;

        /// <summary>
        /// Toggling this removes or rebuilds tree nodes, and is not saved anywhere.
        /// </summary>
        public CheckBox chkSelectedOnly;

        private Panel panel1;

        private Button btnSelectNoHeader;

        private Button btnSelectAllHeader;

        /// <summary>
        /// Two levels deep at most, as every loop in this form assumes: roots and their direct
        /// children.
        /// </summary>
        private TreeView tvwHeader;

        private Panel panel2;

        private Button btnSelectAllDetail;

        private Button btnSelectNoDetail;

        private Panel panel4;

        private TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// Same shape and rules as tvwHeader, and saved under the detail key.
        /// </summary>
        private TreeView tvwDetail;

        private TableLayoutPanel tableLayoutPanel3;

        public Button cmdCancel;

        public Button cmdHelp;

        /// <summary>
        /// Starts disabled in the designer, which matches Dirty being false before any change.
        /// </summary>
        public Button cmdSaveFields;

        /// <summary>
        /// The Save button's Enabled state doubles as the unsaved-changes flag that FormClosing
        /// reads.
        /// </summary>
        private bool Dirty
        {
            get
            {
                return _dirty;
            }
            set
            {
                _dirty = value;
                // Anything else that sets this button's Enabled would also change whether closing
                // asks for confirmation.
                cmdSaveFields.Enabled = _dirty;
            }
        }

        public Frm276ExcelImportSetup()
        {
            // Only the controls and helpers are built here; the trees stay empty until Load fills
            // them.
            InitializeComponent();
            _reg = Classes.Registry276.GetRegistryWrapper();
            _fields = new SqlFieldsCS(true);
        }

        private void Frm276ExcelImportSetup_Load(object sender, EventArgs e)
        {
            try
            {
                // Repeats the designer default so each opening starts on Excel; the format choice
                // is not saved by SaveFields.
                optXlsx.Checked = true;
                // The trees must be filled before the saved checks are applied, since the checks
                // look up existing nodes.
                FillTreeViewAndCheck();
                // Red foreground marks a required field. Required fields and their parents are
                // forced on, whatever the saved selection holds.
                SelectAllRequiredFieldsInTree(tvwHeader);
                SelectAllRequiredFieldsInTree(tvwDetail);
                // Filling and pre-checking the trees fire AfterCheck, which sets Dirty, so it is
                // reset once the saved state is shown.
                Dirty = false;
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the form still opens. Dirty is then never reset, so
                // the Save button stays enabled and closing prompts.
                LogCS.Instance.ErrorMessage(ex);
            }
        }

        private void CmdEmptyFile_Click(object sender, EventArgs e)
        {
            // Uses the same required-field check as Save. An unchecked red field blocks both Excel
            // and CSV templates.
            if (!ValidateFields())
            {
                HIPAAMessageBox.ShowWarning("Please select all the required field(s)", "Warning");
            }
            else if (optXlsx.Checked)
            {
                CreateEmptyExcelFile();
            }
            else
            {
                CreateEmptyCSVFile();
            }
        }

        private void BtnSelectNoHeader_Click(object sender, EventArgs e)
        {
            // Required fields are not re-checked here; ValidateFields catches them on Save or
            // template creation.
            SQLSetupUtil.SelectNone(tvwHeader);
        }

        private void BtnSelectAllHeader_Click(object sender, EventArgs e)
        {
            // The Select All buttons are hidden in the designer, so these two handlers aren't
            // reachable from the visible UI.
            SQLSetupUtil.SelectAll(tvwHeader);
        }

        private void BtnSelectNoDetail_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectNone(tvwDetail);
        }

        private void BtnSelectAllDetail_Click(object sender, EventArgs e)
        {
            SQLSetupUtil.SelectAll(tvwDetail);
        }

        private void ShowHelp()
        {
            // F1 (HelpRequested) and the Help button both open this same topic.
            HelpBase.ShowHelp(this, "Spread_Sheet_Import_Setup.htm");
        }

        private void Frm276ExcelImportSetup_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void CmdHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void CmdCancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so Cancel still asks for confirmation when there are
            // unsaved changes.
            Close();
        }

        private void CmdSaveFields_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateFields())
                {
                    HIPAAMessageBox.ShowWarning("Please select all the required field(s)", "Warning");
                }
                else
                {
                    // The header key is written before the detail key, so if the second write
                    // throws, the first one is already stored.
                    SaveFields();
                    // Reached only when SaveFields did not throw. After an error the form stays
                    // dirty and the close prompt still appears.
                    Dirty = false;
                }
            }
            catch (Exception ex)
            {
                // The message is shown and not logged, and Dirty is left true.
                HIPAAMessageBox.ShowError(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Only asks when there are unsaved changes. Answering anything but Yes keeps the form
        /// open.
        /// </summary>
        private void Frm276ExcelImportSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A disabled Save button means nothing has changed since the last load or save, so the
            // form closes without asking.
            if (!cmdSaveFields.Enabled)
            {
                return;
            }
            if (HIPAAMessageBox.ShowConfirmation("You have not saved your configuration. Are you sure?", "", MessageBoxButtons.YesNo) != DialogResult.Yes)
            { 
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Every check change, programmatic ones included, marks the form dirty.
        /// </summary>
        private void TvwHeader_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Cascades run before the flag is set, and the programmatic checks they make raise
            // this handler again, which sets Dirty once more.
            SelectChildNodes(e);
            Dirty = true;
        }

        private void TvwDetail_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SelectChildNodes(e);
            Dirty = true;
        }

        private void ChkSelectedOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSelectedOnly.Checked)
            {
                // Unchecked nodes are removed from the trees here, so their names are lost until
                // the rebuild below.
                ShowOnlySelectedFields();
                return;
            }
            // Rebuilds both trees from _fields, because filtering removed nodes. The selection
            // shown before, saved or not, is then applied again.
            TreeNode[] header = tvwHeader.Nodes.Cast<TreeNode>().ToArray(), detail = tvwDetail.Nodes.Cast<TreeNode>().ToArray();
            // Calls FillTreeView alone and not CheckSelectedFields, so the registry selection is
            // not reloaded; CheckAsShown restores what was on screen instead.
            FillTreeView();
            CheckAsShown(tvwHeader.Nodes, header);
            CheckAsShown(tvwDetail.Nodes, detail);
            // Only parents with a red child are expanded after the rebuild; other nodes keep
            // whatever expansion the fill gives them.
            ExpandTreeForRequiredFields(tvwHeader);
            ExpandTreeForRequiredFields(tvwDetail);
        }

        /// <summary>
        /// A user-driven change (any Action other than Unknown) on a parent copies its state to all
        /// children. Checking a child checks its parent, while unchecking a child leaves the parent
        /// checked. The checks set here fire AfterCheck with Action Unknown, so they return early
        /// and do not cascade.
        /// </summary>
        private void SelectChildNodes(TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            // Only roots copy their state down; a checked child pulls its parent on, so a checked
            // child never sits under an unchecked parent through user clicks.
            if (e.Node.Parent == null)
            {
                bool @checked = e.Node.Checked;
                foreach (TreeNode child in e.Node.Nodes)
                {
                    child.Checked = @checked;
                }
            }
            else
            {
                // This programmatic check raises AfterCheck with Action Unknown, so the parent's
                // other children are not overwritten.
                e.Node.Parent.Checked = true;
            }
        }

        /// <summary>
        /// Checks each node as its namesake among shown was. A node not among them had been
        /// filtered out as unchecked.
        /// </summary>
        private static void CheckAsShown(TreeNodeCollection nodes, IEnumerable<TreeNode> shown)
        {
            foreach (TreeNode node in nodes)
            {
                // Matching is by Name, and the first match wins. For example, a node named "X"
                // takes the Checked value of the first "X" in shown, or false if there is none.
                TreeNode before = shown.FirstOrDefault(n => n.Name == node.Name);
                node.Checked = before != null && before.Checked;
                // The search for children is limited to the matched node's own children, so two
                // children with the same name under different parents are not mixed up.
                CheckAsShown(node.Nodes, before == null ? new TreeNode[0] : before.Nodes.Cast<TreeNode>());
            }
        }

        private void SaveFields()
        { 
            // The stored arrays are what CheckSelectedFields reads back on the next Load through
            // the same two keys.
            _reg.SetFieldInArray(STATUS_FIELDS_IMPORT, SQLSetupUtil.CheckedNodesInArrays(tvwHeader));
            _reg.SetFieldInArray(STATUS_DETAIL_FIELDS_IMPORT, SQLSetupUtil.CheckedNodesInArrays(tvwDetail));
        }

        private void FillTreeViewAndCheck()
        {
            FillTreeView();
            CheckSelectedFields();
        }

        private void CheckSelectedFields()
        {
            SQLSetupUtil.CheckSelectedFieldsInTree(_reg, STATUS_FIELDS_IMPORT, tvwHeader);
            SQLSetupUtil.CheckSelectedFieldsInTree(_reg, STATUS_DETAIL_FIELDS_IMPORT, tvwDetail);
        }

        private void FillTreeView()
        {
            // Both trees are filled by the same helper object; the boolean argument is passed as
            // shown.
            _fields.FillTreeViewClaimHeaderForDataImport(tvwHeader, false);
            _fields.FillTreeViewClaimDetailForDataImport(tvwDetail, false);
        }

        private void ExpandTreeForRequiredFields(TreeView treeView)
        {
            // Equivalent to i < Count; only red direct children trigger expansion, so red
            // top-level leaves don't.
            for (int i = 0; i <= treeView.Nodes.Count - 1; i++)
            {
                TreeNode item = treeView.Nodes[i];
                for (int j = 0; j <= item.Nodes.Count - 1; j++)
                {
                    // The IsExpanded test keeps ExpandAll from running again for each further red
                    // child.
                    if (item.Nodes[j].ForeColor == Color.Red && !item.IsExpanded)
                    {
                        item.ExpandAll();
                    }
                }
            }
        }

        private void SelectAllRequiredFieldsInTree(TreeView treeView)
        {
            // Only children of parent nodes are forced on here. A red top-level leaf is not
            // checked, yet ValidateRequiredFields still requires it.
            for (int i = treeView.Nodes.Count - 1; i >= 0; i--)
            {
                TreeNode node = treeView.Nodes[i];
                for (int j = node.Nodes.Count - 1; j >= 0; j--)
                {
                    TreeNode childNode = node.Nodes[j];
                    if (childNode.ForeColor == Color.Red)
                    {
                        // The child is assigned first and then the parent; both are programmatic,
                        // so SelectChildNodes does nothing more and only Dirty is set.
                        node.Checked = childNode.Checked = true;
                        node.ExpandAll();
                    }
                }
            }
        }

        /// <summary>
        /// Goes backwards because Remove shrinks the collection. A top-level leaf is kept only if
        /// checked. A parent is kept only while at least one child is still checked, whatever its
        /// own check state.
        /// </summary>
        private void ShowOnlySelectedFieldsInTree(TreeView tvw)
        {
            for (int i = tvw.Nodes.Count - 1; i >= 0; i--)
            {
                TreeNode node = tvw.Nodes[i];
                if (node.Nodes.Count == 0)
                {
                    if (!node.Checked)
                    {
                        node.Remove();
                    }
                }
                else
                {
                    for (int j = node.Nodes.Count - 1; j >= 0; j--)
                    {
                        TreeNode childNode = node.Nodes[j];
                        if (!childNode.Checked)
                        {
                            childNode.Remove();
                        }
                    }
                    // A parent whose children were all unchecked ends up empty and is removed too,
                    // even if it was checked itself.
                    if (node.Nodes.Count == 0)
                    {
                        node.Remove();
                    }
                }
            }
        }

        private void ShowOnlySelectedFields()
        {
            ShowOnlySelectedFieldsInTree(tvwHeader);
            ShowOnlySelectedFieldsInTree(tvwDetail);
        }

        /// <summary>
        /// A top-level leaf contributes its own Name. A parent contributes only its checked
        /// children, never its own name. Order follows the tree.
        /// </summary>
        private List<string> GetOnlySelectedFieldsInTree(TreeView treeView)
        {
            // For example, a checked root leaf "X" and a parent P with children a (checked) and b
            // (unchecked) give ["X", "a"].
            List<string> fields = new List<string>();
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                TreeNode node = treeView.Nodes[i];
                if (node.Nodes.Count == 0)
                {
                    if (node.Checked)
                    {
                        fields.Add(node.Name);
                    }
                }
                else
                {
                    for (int j = 0; j < node.Nodes.Count; j++)
                    {
                        TreeNode childNode = node.Nodes[j];
                        if (childNode.Checked)
                        {
                            fields.Add(childNode.Name);
                        }
                    }
                }
            }
            return fields;
        }

        private void CreateEmptyExcelFile()
        {
            try
            {
                // At least one sheet type must be ticked. Either tree may be empty as long as the
                // other is not.
                if (!chkSingleSheet.Checked && !chkMultiSheet.Checked)
                {
                    HIPAAMessageBox.ShowWarning("Please select Excel sheet type", "Warning");
                    return;
                }
                // Fresh lists come from the trees on each call; CreateSingleSheetExcel later
                // changes them, so they aren't reused after this method.
                List<string> headerFields = GetOnlySelectedFieldsInTree(tvwHeader);
                List<string> detailFields = GetOnlySelectedFieldsInTree(tvwDetail);
                if (headerFields.Count == 0 && detailFields.Count == 0)
                {
                    HIPAAMessageBox.ShowWarning("Please select field(s) to create excel file", "Warning");
                }
                else
                {
                    // Default name and an .xlsx-only filter; the name picked becomes the base for
                    // one or both output files.
                    SaveFileDialog saveFileDialog = new SaveFileDialog()
                    {
                        FileName = "ExcelStatusCheckers.xlsx",
                        Filter = "Excel files (*.xlsx)|*.xlsx"
                    };
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // When only one sheet type is ticked, that file uses the picked name
                        // unchanged.
                        string singleSheetFileName = saveFileDialog.FileName;
                        string multiSheetFileName = saveFileDialog.FileName;
                        // When both sheet types are chosen, the picked name gets a suffix for each
                        // file. For example, "Claims.xlsx" becomes "Claims_SingleSheet.xlsx" for
                        // the single sheet and "Claims_MultipleSheet.xlsx" for the multi-sheet
                        // workbook.
                        if (chkSingleSheet.Checked && chkMultiSheet.Checked)
                        {
                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(singleSheetFileName);
                            singleSheetFileName = singleSheetFileName.Replace(fileNameWithoutExtension + ".", fileNameWithoutExtension + "_SingleSheet.");
                            multiSheetFileName = multiSheetFileName.Replace(fileNameWithoutExtension + ".", fileNameWithoutExtension + "_MultipleSheet.");
                        }
                        if (chkMultiSheet.Checked)
                        {
                            // ExcelPackage over an existing file opens that workbook, and adding a
                            // worksheet whose name already exists throws. The old file is removed
                            // first so that the workbook is built fresh.
                            if (File.Exists(multiSheetFileName))
                            {
                                File.Delete(multiSheetFileName);
                            }
                            // This must run before CreateSingleSheetExcel, which puts
                            // "#Header#"/"#Detail#" at the front of these same lists.
                            CreateMultiSheetExcel(multiSheetFileName, headerFields, detailFields);
                        }
                        if (chkSingleSheet.Checked)
                        {
                            if (File.Exists(singleSheetFileName))
                            {
                                File.Delete(singleSheetFileName);
                            }
                            // After this call both lists start with their marker strings.
                            CreateSingleSheetExcel(singleSheetFileName, headerFields, detailFields);
                        }
                        // Shown once, after whichever workbooks were requested have been written.
                        HIPAAMessageBox.ShowSuccess("Excel file created successfully!", "Success");
                    }
                }
            }
            catch (Exception ex)
            {
                // Delete and write errors end up here. If the single-sheet write fails, the
                // multi-sheet workbook may already be on disk.
                HIPAAMessageBox.ShowError(ex.Message, "Error");
            }
        }

        public void CreateMultiSheetExcel(string fileName, List<string> selectedHeaderFields, List<string> selectedDetailFields)
        {
            // The package is bound to the target file; Save writes it there, and the using block
            // disposes the package.
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(fileName)))
            {
                // Creates two sheets, header first, each with its fields across row 1; an empty
                // list still adds an empty sheet.
                GetWorkSheet(excelPackage, "EDI_ClaimStatusHeader", selectedHeaderFields);
                GetWorkSheet(excelPackage, "EDI_ClaimStatusDetail", selectedDetailFields);
                excelPackage.Save();
            }
        }

        public void CreateSingleSheetExcel(string fileName, List<string> selectedHeaderFields, List<string> selectedDetailFields)
        {
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(fileName)))
            {
                Dictionary<string, List<string>> rowFields = new Dictionary<string, List<string>>();
                // Insert changes the caller's lists, so the marker becomes column A and the fields
                // start at column B. The multi-sheet workbook is therefore written before this
                // one, so that its sheets carry no marker column.
                selectedHeaderFields.Insert(0, "#Header#");
                selectedDetailFields.Insert(0, "#Detail#");
                rowFields.Add("Header", selectedHeaderFields);
                rowFields.Add("Detail", selectedDetailFields);
                // For example, header [a, b] and detail [c] give A1 "#Header#", B1 "a", C1 "b", A2
                // "#Detail#", B2 "c", which is the same layout as the CSV template.
                GetWorkSheet(excelPackage, "Sheet1", rowFields);
                excelPackage.Save();
            }
        }

        /// <summary>
        /// Each dictionary entry becomes one row, numbered from 1 in enumeration order, with its
        /// values in columns A, B, C and so on. The key itself is never written.
        /// </summary>
        private ExcelWorksheet GetWorkSheet(ExcelPackage excelPackage, string sheetName, Dictionary<string, List<string>> rowFields)
        {
            ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets.Add(sheetName);
            // Each sheet is added new, so a name that is already used in the workbook would throw
            // here.
            excelWorksheet.View.ShowGridLines = true;
            int row = 1;
            foreach (KeyValuePair<string, List<string>> entry in rowFields)
            {
                int column = 1;
                foreach (string value in entry.Value)
                {
                    // For example, column 3 in row 2 gives the address "C2".
                    string excelColumnName = string.Concat(GetExcelColumnName(column), row.ToString());
                    excelWorksheet.Cells[excelColumnName].Value = value;
                    // AutoFitColumns sizes the column to the text just written.
                    excelWorksheet.Cells[excelColumnName].AutoFitColumns();
                    column++;
                }
                row++;
            }
            return excelWorksheet;
        }

        /// <summary>
        /// Writes the field names as headings across row 1, starting at column A. An empty list
        /// leaves a sheet with no headings.
        /// </summary>
        private ExcelWorksheet GetWorkSheet(ExcelPackage excelPackage, string sheetName, List<string> fields)
        {
            ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets.Add(sheetName);
            excelWorksheet.View.ShowGridLines = true;
            int column = 1;
            foreach (string field in fields)
            {
                // Headings always go in row 1, so column 2 gives "B1".
                string excelColumnName = string.Concat(GetExcelColumnName(column), "1");
                excelWorksheet.Cells[excelColumnName].Value = field;
                excelWorksheet.Cells[excelColumnName].AutoFitColumns();
                column++;
            }
            return excelWorksheet;
        }

        /// <summary>
        /// Converts a 1-based column number to spreadsheet letters in bijective base 26, so there
        /// is no zero digit. For example, 1 gives "A", 26 gives "Z", 27 gives "AA" and 28 gives
        /// "AB": (28-1)%26=1 gives 'B', then (28-1)/26=1 gives 'A'. Zero or a negative number gives
        /// an empty string.
        /// </summary>
        private string GetExcelColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = string.Empty;
            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                // 65 is the character code of 'A', so a modulo from 0 to 25 maps to the letters
                // 'A' to 'Z', each placed in front of the letters found so far.
                columnName = string.Concat(Convert.ToChar(65 + modulo).ToString(), columnName);
                // Subtracting modulo before dividing keeps the base bijective. For 26, modulo is
                // 25 and (26-25)/26 is 0, so the loop stops at "Z". For 52, modulo 25 gives 'Z',
                // then (52-25)/26 is 1, which gives 'A', so the result is "AZ".
                dividend = (dividend - modulo) / 26;
            }
            return columnName;
        }

        private void CreateEmptyCSVFile()
        {
            try
            {
                // Unlike the Excel path, no sheet-type option is checked here; the CSV path
                // ignores those boxes.
                List<string> headerFields = GetOnlySelectedFieldsInTree(tvwHeader);
                List<string> detailFields = GetOnlySelectedFieldsInTree(tvwDetail);
                // CSV needs at least one field in each tree. The Excel path only refuses when both
                // are empty.
                if (headerFields.Count == 0 || detailFields.Count == 0)
                {
                    HIPAAMessageBox.ShowWarning("Please select field(s) to create CSV file", "Warning");
                }
                else
                {
                    // The file is two lines. For example, fields a,b and c give "#Header#,a,b" and
                    // "#Detail#,c".
                    string headerLine = string.Format("#Header#,{0}", string.Join(",", headerFields));
                    string detailLine = string.Format("#Detail#,{0}", string.Join(",", detailFields));
                    // Trim only removes commas at either end. Because each line starts with its
                    // marker, only a trailing comma can be removed, for example "#Header#,a,"
                    // becomes "#Header#,a" when the last field name is empty.
                    string text = string.Concat(headerLine.Trim(new char[] { ',' }), Environment.NewLine, detailLine.Trim(new char[] { ',' }));
                    SaveFileDialog saveFileDialog = new SaveFileDialog()
                    {
                        FileName = "ExcelStatusChecker.csv",
                        Filter = "CSV (Comma delimited)|*.csv"
                    };
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // This overwrites any existing file at the chosen path.
                        using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName))
                        {
                            // WriteLine adds a line break after the detail line as well, so the
                            // file ends with a newline.
                            streamWriter.WriteLine(text);
                        }
                        HIPAAMessageBox.ShowSuccess("CSV file created successfully!", "Success");
                    }
                }
            }
            catch (Exception ex)
            {
                HIPAAMessageBox.ShowError(ex.Message, "Error");
            }
        }

        private bool ValidateFields()
        {
            // The detail tree is checked only when the header tree passes, so the result is true
            // only if both pass.
            return (!ValidateRequiredFields(tvwHeader) ? false : ValidateRequiredFields(tvwDetail));
        }

        /// <summary>
        /// Returns false if any red node, top-level leaf or child, is unchecked. An empty tree
        /// passes.
        /// </summary>
        private bool ValidateRequiredFields(TreeView treeView)
        {
            // Stays true on an empty tree, and once set to false it is never set back.
            bool valid = true;
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                TreeNode node = treeView.Nodes[i];
                if (node.Nodes.Count <= 0)
                {
                    if (node.ForeColor != Color.Red || node.Checked)
                    {
                        continue;
                    }
                    valid = false;
                    break;
                }
                else
                {
                    for (int j = 0; j < node.Nodes.Count; j++)
                    {
                        TreeNode childNode = node.Nodes[j];
                        if (childNode.ForeColor != Color.Red || childNode.Checked)
                        {
                            continue;
                        }
                        valid = false;
                        // This break leaves only the inner loop, but valid stays false, so the
                        // result is still false.
                        break;
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Standard form disposal: the optional container first, then the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: builds the controls and wires every event handler used above, including
        /// Load, FormClosing and HelpRequested. It sets the defaults that the logic relies on:
        /// Excel and multi-sheet checked, single-sheet unchecked, Save disabled, and both Select
        /// All buttons hidden.
        /// </summary>
        private void InitializeComponent()
        {
            Frame5 = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel4 = new TableLayoutPanel();
            cmdEmptyFile = new Button();
            chkSingleSheet = new CheckBox();
            optXlsx = new RadioButton();
            optCSV = new RadioButton();
            chkMultiSheet = new CheckBox();
            lblHeader = new Label();
            lblDetail = new Label();
            chkSelectedOnly = new CheckBox();
            panel1 = new Panel();
            btnSelectNoHeader = new Button();
            btnSelectAllHeader = new Button();
            tvwHeader = new TreeView();
            panel2 = new Panel();
            btnSelectAllDetail = new Button();
            btnSelectNoDetail = new Button();
            panel4 = new Panel();
            tableLayoutPanel2 = new TableLayoutPanel();
            tvwDetail = new TreeView();
            tableLayoutPanel3 = new TableLayoutPanel();
            cmdSaveFields = new Button();
            cmdHelp = new Button();
            cmdCancel = new Button();
            Frame5.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel4.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            base.SuspendLayout();
            Frame5.BackColor = SystemColors.Control;
            Frame5.Controls.Add(tableLayoutPanel1);
            Frame5.Dock = DockStyle.Fill;
            Frame5.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Frame5.ForeColor = SystemColors.ControlText;
            Frame5.Location = new System.Drawing.Point(10, 10);
            Frame5.Name = "Frame5";
            Frame5.RightToLeft = RightToLeft.No;
            Frame5.Size = new System.Drawing.Size(672, 649);
            Frame5.TabIndex = 17;
            Frame5.TabStop = false;
            Frame5.Text = "Fields to be imported";
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Controls.Add(tableLayoutPanel4, 0, 4);
            tableLayoutPanel1.Controls.Add(lblHeader, 0, 0);
            tableLayoutPanel1.Controls.Add(lblDetail, 1, 0);
            tableLayoutPanel1.Controls.Add(chkSelectedOnly, 0, 3);
            tableLayoutPanel1.Controls.Add(panel1, 0, 2);
            tableLayoutPanel1.Controls.Add(tvwHeader, 0, 1);
            tableLayoutPanel1.Controls.Add(panel2, 1, 2);
            tableLayoutPanel1.Controls.Add(panel4, 1, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 0, 5);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 58f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36f));
            tableLayoutPanel1.Size = new System.Drawing.Size(666, 630);
            tableLayoutPanel1.TabIndex = 1;
            tableLayoutPanel4.ColumnCount = 3;
            tableLayoutPanel1.SetColumnSpan(tableLayoutPanel4, 2);
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170f));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 159f));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel4.Controls.Add(chkSingleSheet, 2, 0);
            tableLayoutPanel4.Controls.Add(optXlsx, 0, 0);
            tableLayoutPanel4.Controls.Add(optCSV, 0, 1);
            tableLayoutPanel4.Controls.Add(chkMultiSheet, 1, 0);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(0, 536);
            tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 2;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel4.Size = new System.Drawing.Size(666, 58);
            tableLayoutPanel4.TabIndex = 72;
            cmdEmptyFile.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            cmdEmptyFile.Location = new System.Drawing.Point(246, 2);
            cmdEmptyFile.Margin = new System.Windows.Forms.Padding(3, 2, 0, 2);
            cmdEmptyFile.Name = "cmdEmptyFile";
            cmdEmptyFile.Size = new System.Drawing.Size(134, 30);
            cmdEmptyFile.TabIndex = 59;
            cmdEmptyFile.Text = "Create Empty File";
            cmdEmptyFile.UseVisualStyleBackColor = true;
            cmdEmptyFile.Click += new EventHandler(CmdEmptyFile_Click);
            chkSingleSheet.Anchor = AnchorStyles.Left;
            chkSingleSheet.AutoSize = true;
            chkSingleSheet.Location = new System.Drawing.Point(332, 5);
            chkSingleSheet.Name = "chkSingleSheet";
            chkSingleSheet.Size = new System.Drawing.Size(135, 18);
            chkSingleSheet.TabIndex = 57;
            chkSingleSheet.Text = "Create Single Sheet";
            chkSingleSheet.UseVisualStyleBackColor = true;
            optXlsx.AutoSize = true;
            optXlsx.Checked = true;
            optXlsx.Dock = DockStyle.Left;
            optXlsx.Location = new System.Drawing.Point(3, 3);
            optXlsx.Name = "optXlsx";
            optXlsx.Size = new System.Drawing.Size(89, 23);
            optXlsx.TabIndex = 54;
            optXlsx.TabStop = true;
            optXlsx.Text = "Excel (.xlsx)";
            optXlsx.UseVisualStyleBackColor = true;
            optCSV.AutoSize = true;
            optCSV.Dock = DockStyle.Left;
            optCSV.Location = new System.Drawing.Point(3, 32);
            optCSV.Name = "optCSV";
            optCSV.Size = new System.Drawing.Size(160, 23);
            optCSV.TabIndex = 53;
            optCSV.Text = "Comma separated (.csv)";
            optCSV.UseVisualStyleBackColor = true;
            chkMultiSheet.Anchor = AnchorStyles.Left;
            chkMultiSheet.AutoSize = true;
            chkMultiSheet.Checked = true;
            chkMultiSheet.CheckState = CheckState.Checked;
            chkMultiSheet.Location = new System.Drawing.Point(173, 5);
            chkMultiSheet.Name = "chkMultiSheet";
            chkMultiSheet.Size = new System.Drawing.Size(145, 18);
            chkMultiSheet.TabIndex = 58;
            chkMultiSheet.Text = "Create Multiple Sheet";
            chkMultiSheet.UseVisualStyleBackColor = true;
            lblHeader.AutoSize = true;
            lblHeader.BackColor = System.Drawing.Color.Transparent;
            lblHeader.Cursor = Cursors.Default;
            lblHeader.Dock = DockStyle.Bottom;
            lblHeader.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblHeader.ForeColor = SystemColors.ControlText;
            lblHeader.Location = new System.Drawing.Point(3, 4);
            lblHeader.Name = "lblHeader";
            lblHeader.RightToLeft = RightToLeft.No;
            lblHeader.Size = new System.Drawing.Size(327, 16);
            lblHeader.TabIndex = 69;
            lblHeader.Text = "Header";
            lblDetail.AutoSize = true;
            lblDetail.BackColor = SystemColors.Control;
            lblDetail.Cursor = Cursors.Default;
            lblDetail.Dock = DockStyle.Bottom;
            lblDetail.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblDetail.ForeColor = SystemColors.ControlText;
            lblDetail.Location = new System.Drawing.Point(336, 4);
            lblDetail.Name = "lblDetail";
            lblDetail.RightToLeft = RightToLeft.No;
            lblDetail.Size = new System.Drawing.Size(327, 16);
            lblDetail.TabIndex = 68;
            lblDetail.Text = "Detail";
            chkSelectedOnly.Anchor = AnchorStyles.Top;
            chkSelectedOnly.BackColor = SystemColors.Control;
            tableLayoutPanel1.SetColumnSpan(chkSelectedOnly, 2);
            chkSelectedOnly.Cursor = Cursors.Default;
            chkSelectedOnly.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            chkSelectedOnly.ForeColor = SystemColors.ControlText;
            chkSelectedOnly.Location = new System.Drawing.Point(232, 515);
            chkSelectedOnly.Name = "chkSelectedOnly";
            chkSelectedOnly.RightToLeft = RightToLeft.No;
            chkSelectedOnly.Size = new System.Drawing.Size(201, 18);
            chkSelectedOnly.TabIndex = 58;
            chkSelectedOnly.Text = "Show selected Fields only";
            chkSelectedOnly.UseVisualStyleBackColor = false;
            chkSelectedOnly.CheckedChanged += new EventHandler(ChkSelectedOnly_CheckedChanged);
            panel1.Controls.Add(btnSelectNoHeader);
            panel1.Controls.Add(btnSelectAllHeader);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(3, 479);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(327, 30);
            panel1.TabIndex = 63;
            btnSelectNoHeader.Dock = DockStyle.Left;
            btnSelectNoHeader.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 204);
            btnSelectNoHeader.Location = new System.Drawing.Point(0, 0);
            btnSelectNoHeader.Name = "btnSelectNoHeader";
            btnSelectNoHeader.Size = new System.Drawing.Size(100, 30);
            btnSelectNoHeader.TabIndex = 5;
            btnSelectNoHeader.Text = "Clear Selection";
            btnSelectNoHeader.UseVisualStyleBackColor = false;
            btnSelectNoHeader.Click += new EventHandler(BtnSelectNoHeader_Click);
            btnSelectAllHeader.Dock = DockStyle.Right;
            btnSelectAllHeader.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 204);
            btnSelectAllHeader.Location = new System.Drawing.Point(227, 0);
            btnSelectAllHeader.Name = "btnSelectAllHeader";
            btnSelectAllHeader.Size = new System.Drawing.Size(100, 30);
            btnSelectAllHeader.TabIndex = 4;
            btnSelectAllHeader.Text = "Select All";
            btnSelectAllHeader.UseVisualStyleBackColor = false;
            btnSelectAllHeader.Visible = false;
            btnSelectAllHeader.Click += new EventHandler(BtnSelectAllHeader_Click);
            tvwHeader.CheckBoxes = true;
            tvwHeader.Dock = DockStyle.Fill;
            tvwHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            tvwHeader.LabelEdit = true;
            tvwHeader.Location = new System.Drawing.Point(3, 23);
            tvwHeader.Name = "tvwHeader";
            tvwHeader.Size = new System.Drawing.Size(327, 450);
            tvwHeader.TabIndex = 60;
            tvwHeader.AfterCheck += new TreeViewEventHandler(TvwHeader_AfterCheck);
            panel2.Controls.Add(btnSelectAllDetail);
            panel2.Controls.Add(btnSelectNoDetail);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(336, 479);
            panel2.Name = "panel2";
            panel2.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            panel2.Size = new System.Drawing.Size(327, 30);
            panel2.TabIndex = 65;
            btnSelectAllDetail.Dock = DockStyle.Right;
            btnSelectAllDetail.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 204);
            btnSelectAllDetail.Location = new System.Drawing.Point(227, 0);
            btnSelectAllDetail.Name = "btnSelectAllDetail";
            btnSelectAllDetail.Size = new System.Drawing.Size(100, 30);
            btnSelectAllDetail.TabIndex = 11;
            btnSelectAllDetail.Text = "Select All";
            btnSelectAllDetail.UseVisualStyleBackColor = false;
            btnSelectAllDetail.Visible = false;
            btnSelectAllDetail.Click += new EventHandler(BtnSelectAllDetail_Click);
            btnSelectNoDetail.Dock = DockStyle.Left;
            btnSelectNoDetail.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 204);
            btnSelectNoDetail.Location = new System.Drawing.Point(2, 0);
            btnSelectNoDetail.Name = "btnSelectNoDetail";
            btnSelectNoDetail.Size = new System.Drawing.Size(100, 30);
            btnSelectNoDetail.TabIndex = 10;
            btnSelectNoDetail.Text = "Clear Selection";
            btnSelectNoDetail.UseVisualStyleBackColor = false;
            btnSelectNoDetail.Click += new EventHandler(BtnSelectNoDetail_Click);
            panel4.Controls.Add(tableLayoutPanel2);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new System.Drawing.Point(336, 23);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(327, 450);
            panel4.TabIndex = 67;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel2.Controls.Add(tvwDetail, 0, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 451f));
            tableLayoutPanel2.Size = new System.Drawing.Size(327, 450);
            tableLayoutPanel2.TabIndex = 0;
            tvwDetail.CheckBoxes = true;
            tvwDetail.Dock = DockStyle.Fill;
            tvwDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            tvwDetail.LabelEdit = true;
            tvwDetail.Location = new System.Drawing.Point(3, 3);
            tvwDetail.Name = "tvwDetail";
            tvwDetail.Size = new System.Drawing.Size(321, 444);
            tvwDetail.TabIndex = 6;
            tvwDetail.AfterCheck += new TreeViewEventHandler(TvwDetail_AfterCheck);
            tableLayoutPanel3.ColumnCount = 4;
            tableLayoutPanel1.SetColumnSpan(tableLayoutPanel3, 2);
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 137f));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 183f));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 103f));
            tableLayoutPanel3.Controls.Add(cmdEmptyFile, 1, 0);
            tableLayoutPanel3.Controls.Add(cmdSaveFields, 2, 0);
            tableLayoutPanel3.Controls.Add(cmdHelp, 0, 0);
            tableLayoutPanel3.Controls.Add(cmdCancel, 3, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(0, 594);
            tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel3.Size = new System.Drawing.Size(666, 36);
            tableLayoutPanel3.TabIndex = 73;
            cmdSaveFields.BackColor = SystemColors.Control;
            cmdSaveFields.Cursor = Cursors.Default;
            cmdSaveFields.Enabled = false;
            cmdSaveFields.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            cmdSaveFields.ForeColor = SystemColors.ControlText;
            cmdSaveFields.Location = new System.Drawing.Point(383, 3);
            cmdSaveFields.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            cmdSaveFields.Name = "cmdSaveFields";
            cmdSaveFields.RightToLeft = RightToLeft.No;
            cmdSaveFields.Size = new System.Drawing.Size(179, 30);
            cmdSaveFields.TabIndex = 53;
            cmdSaveFields.Text = "Save Field Configuration";
            cmdSaveFields.UseVisualStyleBackColor = true;
            cmdSaveFields.Click += new EventHandler(CmdSaveFields_Click);
            cmdHelp.BackColor = SystemColors.Control;
            cmdHelp.Cursor = Cursors.Default;
            cmdHelp.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            cmdHelp.ForeColor = SystemColors.ControlText;
            cmdHelp.Location = new System.Drawing.Point(3, 3);
            cmdHelp.Name = "cmdHelp";
            cmdHelp.RightToLeft = RightToLeft.No;
            cmdHelp.Size = new System.Drawing.Size(100, 30);
            cmdHelp.TabIndex = 21;
            cmdHelp.Text = "Help";
            cmdHelp.UseVisualStyleBackColor = false;
            cmdHelp.Click += new EventHandler(CmdHelp_Click);
            cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdCancel.BackColor = SystemColors.Control;
            cmdCancel.Cursor = Cursors.Default;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            cmdCancel.ForeColor = SystemColors.ControlText;
            cmdCancel.Location = new System.Drawing.Point(566, 3);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = RightToLeft.No;
            cmdCancel.Size = new System.Drawing.Size(97, 30);
            cmdCancel.TabIndex = 22;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += new EventHandler(CmdCancel_Click);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(692, 669);
            Controls.Add(Frame5);
            MinimumSize = new System.Drawing.Size(700, 700);
            Name = "Frm276ExcelImportSetup";
            Padding = new System.Windows.Forms.Padding(10);
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Import Claims from Excel or text file: Setup";
            FormClosing += new FormClosingEventHandler(Frm276ExcelImportSetup_FormClosing);
            Load += new EventHandler(Frm276ExcelImportSetup_Load);
            HelpRequested += new HelpEventHandler(Frm276ExcelImportSetup_HelpRequested);
            Frame5.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel4.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
