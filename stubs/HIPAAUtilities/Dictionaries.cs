// Stand-in for the maker's code-set library (HIPAAUtilities.DictionariesUtil,
// DictionariesMethods), which is not available.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace HIPAAUtilities
{
    public static class DictionariesMethods
    {
        /// <summary>The description of a code, or "" for an unknown code.</summary>
        public static string RefLookUpInDict(Dictionary<string, string> dictionary, string code)
        {
            string result;
            if (dictionary == null || code == null || !dictionary.TryGetValue(code, out result)) return "";
            return result ?? "";
        }
    }

    /// <summary>
    /// Loads the code lists from Data\CodeSets.xml beside the program: a DataSet with one table per
    /// list, each with the columns Code and Description.
    /// </summary>
    public class DictionariesUtil
    {
        public const string CodeSetsFile = "CodeSets.xml";

        protected bool foundFile;
        protected List<ToolStripMenuItem> _menuItemsNames;
        protected DataSet ds;
        protected LogUtil log;
        protected string helpTopic;

        protected DictionariesUtil(LogUtil log, string helpTopic, bool flag)
        {
            this.log = log;
            this.helpTopic = helpTopic;
            string fileName = CodeSetsPath;
            foundFile = File.Exists(fileName);
            if (!foundFile) return;
            try
            {
                ds = new DataSet();
                ds.ReadXml(fileName);
            }
            catch (Exception ex)
            {
                foundFile = false;
                log?.ErrorMessage("Code sets could not be read from '" + fileName + "': " + ex.Message);
            }
        }

        /// <summary>
        /// Data\CodeSets.xml in the folder Stubs.dll was loaded from (CodeBase, not Location, so a
        /// shadow-copied assembly still finds the file).
        /// </summary>
        public static string CodeSetsPath
        {
            get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(DictionariesUtil).Assembly.CodeBase).LocalPath), "Data", CodeSetsFile); }
        }

        protected Dictionary<string, string> LoadDictionaryWithMenuItem(string tableName, string menuText)
        {
            var dictionary = new Dictionary<string, string>();
            DataTable table = ds?.Tables[tableName];
            if (table == null) return dictionary;
            foreach (DataRow row in table.Rows)
            {
                dictionary[Convert.ToString(row["Code"])] = Convert.ToString(row["Description"]);
            }
            if (_menuItemsNames != null)
            {
                var item = new ToolStripMenuItem(menuText);
                item.Click += (s, e) => ShowCodeList(menuText, dictionary);
                _menuItemsNames.Add(item);
            }
            return dictionary;
        }

        protected void SetMenuItems(ToolStripMenuItem parentMenuItem)
        {
            if (parentMenuItem == null || _menuItemsNames == null) return;
            parentMenuItem.DropDownItems.Clear();
            parentMenuItem.DropDownItems.AddRange(_menuItemsNames.ToArray());
        }

        /// <summary>A window listing one code list.</summary>
        private static void ShowCodeList(string caption, Dictionary<string, string> dictionary)
        {
            var frm = new Form { Text = caption, Size = new Size(600, 500), StartPosition = FormStartPosition.CenterParent };
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add("Code", "Code");
            grid.Columns.Add("Description", "Description");
            foreach (var pair in dictionary)
            {
                grid.Rows.Add(pair.Key, pair.Value);
            }
            frm.Controls.Add(grid);
            frm.Show();
        }
    }
}
