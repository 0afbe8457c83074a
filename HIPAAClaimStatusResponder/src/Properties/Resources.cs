using System.Drawing;

namespace HIPAAClaimStatusResponder.Properties
{
    /// <summary>
    /// The state images of the grid's SendState column. The original images are not available:
    /// each is a blank placeholder of the column's size.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Placeholder()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap no { get { return Placeholder(); } }
        internal static Bitmap yes { get { return Placeholder(); } }
        internal static Bitmap Sent { get { return Placeholder(); } }
        internal static Bitmap SentFail { get { return Placeholder(); } }
        internal static Bitmap Accepted { get { return Placeholder(); } }
        internal static Bitmap Empty { get { return Placeholder(); } }
    }
}
