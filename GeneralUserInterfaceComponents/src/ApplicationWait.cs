using System.Windows.Forms;

namespace GeneralUserInterfaceComponents
{
    /// <summary>
    /// The application's wait cursor. Begin/End calls nest: the cursor returns to normal at the End matching the first Begin.
    /// </summary>
    public static class ApplicationWait
    {
        public static readonly WaitCursor Cursor = new WaitCursor();

        public class WaitCursor
        {
            private int _depth;

            public void Begin()
            {
                if (_depth++ > 0) return;
                Application.UseWaitCursor = true;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            }

            public void End()
            {
                if (_depth == 0 || --_depth > 0) return;
                Application.UseWaitCursor = false;
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
    }
}
