/*
 * Pairs a WinForms tree node with a node collection, both set by the constructor and read-only to
 * callers.
 */
using System.Windows.Forms;

namespace HIPAAClaimStatus.Classes
{
    class ResponseField
    {

        public TreeNodeCollection ParentCollection { get; private set; }

        public TreeNode Field { get; private set; }

        /// <summary>
        /// Neither argument is checked, so a null passed in is stored as is.
        /// </summary>
        public ResponseField(TreeNode field, TreeNodeCollection parentCollection)
        {
            ParentCollection = parentCollection;
            Field = field;
        }
    }
}
