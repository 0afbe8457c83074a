// Stand-in for the maker's setup tree helpers (HIPAAUtilities.Database.SQLSetupUtil), which are
// not available. A field tree has group nodes and field nodes (the leaves); a node's Name is its
// field. Required fields are red and stay checked, optional fields are grey and left out of
// "select all", default fields start checked. The checked fields are saved in the registry as a
// DynamicArray, one field a position: value 1 is the path of names ("Group\Field"), value 2 the
// column when it is not the field's name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DynamicArrayNamespace;

namespace HIPAAUtilities.Database
{
    public static class SQLSetupUtil
    {
        private static readonly Color RequiredColor = Color.Red;
        private static readonly Color OptionalColor = Color.Gray;
        private const string PathSeparator = "\\";

        /// <summary>What a node carries besides its name: its column, and whether it is optional.</summary>
        private sealed class FieldInfo
        {
            public string Column;
            public bool Optional;
        }

        /// <summary>Column names that differ from the field names (set while Oracle names are in effect).</summary>
        internal static Dictionary<string, string> ColumnNames { get; set; }

        public static TreeNode AddNode(TreeNode parent, string key, string text, bool isChecked)
        {
            return Init(parent.Nodes.Add(key, text), isChecked, false);
        }

        public static TreeNode AddNode(TreeNode parent, string text, bool isChecked)
        {
            return AddNode(parent, text, text, isChecked);
        }

        public static TreeNode AddNode(TreeView tree, string text)
        {
            return Init(tree.Nodes.Add(text, text), false, false);
        }

        public static TreeNode AddNodeOptional(TreeView tree, string key, string text)
        {
            return Init(tree.Nodes.Add(key, text), false, true);
        }

        public static TreeNode AddNodeOptional(TreeNode parent, string text)
        {
            return Init(parent.Nodes.Add(text, text), false, true);
        }

        /// <summary>A field that starts checked.</summary>
        public static TreeNode AddDefaultNode(TreeNode parent, string key, string text)
        {
            return AddNode(parent, key, text, true);
        }

        /// <summary>Marks the field required: red and checked, with its group.</summary>
        public static void SetRequired(TreeNode node)
        {
            node.ForeColor = RequiredColor;
            Check(node, true);
        }

        private static TreeNode Init(TreeNode node, bool isChecked, bool optional)
        {
            string column = null;
            if (ColumnNames != null) ColumnNames.TryGetValue(node.Name, out column);
            node.Tag = new FieldInfo { Column = column, Optional = optional };
            if (optional) node.ForeColor = OptionalColor;
            if (isChecked) Check(node, true);
            return node;
        }

        private static bool IsRequired(TreeNode node)
        {
            return node.ForeColor == RequiredColor;
        }

        private static bool IsOptional(TreeNode node)
        {
            for (; node != null; node = node.Parent)
            {
                var info = node.Tag as FieldInfo;
                if (info != null && info.Optional) return true;
            }
            return false;
        }

        private static string Column(TreeNode node)
        {
            var info = node.Tag as FieldInfo;
            return info?.Column ?? node.Name;
        }

        /// <summary>The path of names from the root, e.g. "Header\FileName".</summary>
        private static string PathOf(TreeNode node)
        {
            return node.Parent == null ? node.Name : PathOf(node.Parent) + PathSeparator + node.Name;
        }

        /// <summary>The field of a saved path: its last name.</summary>
        internal static string FieldOfPath(string path)
        {
            int i = path.LastIndexOf(PathSeparator, StringComparison.Ordinal);
            return i < 0 ? path : path.Substring(i + 1);
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes)) yield return child;
            }
        }

        private static IEnumerable<TreeNode> Fields(TreeView tree)
        {
            return AllNodes(tree.Nodes).Where(n => n.Nodes.Count == 0);
        }

        /// <summary>Checks or unchecks a node; a checked node also checks its groups.</summary>
        private static void Check(TreeNode node, bool value)
        {
            if (node.Checked != value) node.Checked = value;
            if (value && node.Parent != null) Check(node.Parent, true);
        }

        /// <summary>Unchecks the groups that have no checked field left.</summary>
        private static void UncheckEmptyGroups(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count == 0) continue;
                UncheckEmptyGroups(node.Nodes);
                if (node.Checked && !node.Nodes.Cast<TreeNode>().Any(n => n.Checked)) node.Checked = false;
            }
        }

        /// <summary>
        /// Checks the fields saved under the registry key and unchecks the others; required fields
        /// stay checked. With nothing saved the tree keeps its defaults.
        /// </summary>
        public static void CheckSelectedFieldsInTree(RegistryUtil reg, string registryKey, TreeView tree)
        {
            DynamicArray saved = reg.GetFieldInArray(registryKey);
            if (saved.Count() == 0) return;
            var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i <= saved.Count(); i++) paths.Add(saved.Value(i, 1).StringValue);

            foreach (TreeNode node in AllNodes(tree.Nodes)) node.Checked = false;
            foreach (TreeNode field in Fields(tree).ToList())
            {
                if (IsRequired(field) || paths.Contains(PathOf(field))) Check(field, true);
            }
        }

        /// <summary>Checks every field except the optional ones.</summary>
        public static void SelectAll(TreeView tree)
        {
            foreach (TreeNode field in Fields(tree).ToList())
            {
                if (!IsOptional(field)) Check(field, true);
            }
        }

        /// <summary>Unchecks every field except the required ones.</summary>
        public static void SelectNone(TreeView tree)
        {
            foreach (TreeNode field in Fields(tree).ToList())
            {
                if (!IsRequired(field)) field.Checked = false;
            }
            UncheckEmptyGroups(tree.Nodes);
        }

        /// <summary>The checked fields in tree order, as the registry keeps them (see the file's top).</summary>
        public static DynamicArray CheckedNodesInArrays(TreeView tree)
        {
            var result = new DynamicArray();
            int n = 0;
            foreach (TreeNode field in Fields(tree).Where(f => f.Checked))
            {
                n++;
                result.Value(n, 1).StringValue = PathOf(field);
                if (Column(field) != field.Name) result.Value(n, 2).StringValue = Column(field);
            }
            return result;
        }

        public static bool HasCheckedNodes(TreeView tree)
        {
            return Fields(tree).Any(f => f.Checked);
        }

        /// <summary>
        /// Looks for the columns of the checked fields in the table. Gives the paths of the fields
        /// whose column is missing; error tells the table and those fields (or why the table could
        /// not be read) and is "" when all is well.
        /// </summary>
        public static IEnumerable<string> TestFields(DatabaseUtil db, TreeView tree, string tableName, out string error)
        {
            error = "";
            var bad = new List<string>();
            List<TreeNode> fields = Fields(tree).Where(f => f.Checked).ToList();
            if (fields.Count == 0) return bad;

            var columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                if (!db.OpenDataConnection())
                {
                    error = "Table " + tableName + ": no connection with the database." + Environment.NewLine;
                    return bad;
                }
                using (DbCommand command = db.CurrentConnection.CreateCommand())
                {
                    command.CommandText = "SELECT * FROM " + tableName + " WHERE 1=0";
                    using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        for (int i = 0; i < reader.FieldCount; i++) columns.Add(reader.GetName(i));
                    }
                }
            }
            catch (Exception ex)
            {
                error = "Table " + tableName + ": " + LogUtil.MessageFromException(ex) + Environment.NewLine;
                return bad;
            }

            foreach (TreeNode field in fields)
            {
                if (!columns.Contains(Column(field))) bad.Add(PathOf(field));
            }
            if (bad.Count > 0)
            {
                error = "Table " + tableName + " has no column for the field(s): "
                    + string.Join(", ", bad.Select(FieldOfPath)) + Environment.NewLine;
            }
            return bad;
        }

        /// <summary>Unchecks the fields with the given paths, and the groups left empty.</summary>
        public static void UncheckBadNodes(TreeView tree, IEnumerable<string> badNodes)
        {
            var paths = new HashSet<string>(badNodes ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
            foreach (TreeNode field in Fields(tree).ToList())
            {
                if (paths.Contains(PathOf(field))) field.Checked = false;
            }
            UncheckEmptyGroups(tree.Nodes);
        }

        /// <summary>
        /// After the user checks a node: a group passes its state to its fields (optional ones too),
        /// a checked field checks its group, the last unchecked field unchecks it. The selection
        /// then needs saving, so the save button is enabled. Changes made in code are left alone.
        /// </summary>
        public static void SelectChildren(TreeViewEventArgs e, Button saveButton)
        {
            if (e.Action == TreeViewAction.Unknown) return;
            TreeNode node = e.Node;
            foreach (TreeNode child in AllNodes(node.Nodes))
            {
                child.Checked = node.Checked || IsRequired(child);
            }
            if (!node.Checked && AllNodes(node.Nodes).Any(c => c.Checked)) node.Checked = true;
            if (node.Parent != null)
            {
                if (node.Checked) Check(node.Parent, true);
                else UncheckEmptyGroups(node.TreeView.Nodes);
            }
            if (saveButton != null) saveButton.Enabled = true;
        }
    }
}
