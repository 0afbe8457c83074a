// Stand-in for the maker's setup tree helpers (HIPAAUtilities.Database.SQLSetupUtil), which are
// not available.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DynamicArrayNamespace;

namespace HIPAAUtilities.Database
{
    public static class SQLSetupUtil
    {
        public static TreeNode AddNode(TreeNode parent, string key, string text, bool flag) { throw new NotImplementedException(); }
        public static TreeNode AddNode(TreeNode parent, string text, bool flag) { throw new NotImplementedException(); }
        public static TreeNode AddNode(TreeView tree, string text) { throw new NotImplementedException(); }
        public static TreeNode AddNodeOptional(TreeView tree, string key, string text) { throw new NotImplementedException(); }
        public static TreeNode AddNodeOptional(TreeNode parent, string text) { throw new NotImplementedException(); }
        public static void SetRequired(TreeNode node) { throw new NotImplementedException(); }
        public static TreeNode AddDefaultNode(TreeNode parent, string key, string text) { throw new NotImplementedException(); }
        public static void CheckSelectedFieldsInTree(RegistryUtil reg, string registryKey, TreeView tree) { throw new NotImplementedException(); }
        public static void SelectAll(TreeView tree) { throw new NotImplementedException(); }
        public static void SelectNone(TreeView tree) { throw new NotImplementedException(); }
        public static DynamicArray CheckedNodesInArrays(TreeView tree) { throw new NotImplementedException(); }
        public static bool HasCheckedNodes(TreeView tree) { throw new NotImplementedException(); }
        public static IEnumerable<string> TestFields(DatabaseUtil db, TreeView tree, string tableName, out string error) { throw new NotImplementedException(); }
        public static void UncheckBadNodes(TreeView tree, IEnumerable<string> badNodes) { throw new NotImplementedException(); }
        public static void SelectChildren(TreeViewEventArgs e, Button saveButton) { throw new NotImplementedException(); }
    }
}
