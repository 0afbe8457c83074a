using System.Drawing;

namespace HIPAAClaimStatusResponder.Properties
{
    /// <summary>
    /// The state images of the grid's SendState column. The original images are not available:
    /// each state is drawn as a dot of its own colour, of the column's size; Empty is blank.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Placeholder()
        {
            return new Bitmap(16, 16);
        }

        private static Bitmap Dot(Color color)
        {
            Bitmap bitmap = Placeholder();
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var brush = new SolidBrush(color))
            {
                g.FillEllipse(brush, 3, 3, 10, 10);
            }
            return bitmap;
        }

        internal static Bitmap no { get { return Dot(Color.Red); } }
        internal static Bitmap yes { get { return Dot(Color.Gold); } }
        internal static Bitmap Sent { get { return Dot(Color.RoyalBlue); } }
        internal static Bitmap SentFail { get { return Dot(Color.DarkOrange); } }
        internal static Bitmap Accepted { get { return Dot(Color.Green); } }
        internal static Bitmap Empty { get { return Placeholder(); } }
    }
}
