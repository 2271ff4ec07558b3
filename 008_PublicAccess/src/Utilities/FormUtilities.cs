using System;
using System.Windows.Forms;

namespace CatalogueBasedPricing.Utilities
{
    public static class FormUtilities
    {
        /// <summary>
        /// Runs the action on the form's user interface thread.
        /// </summary>
        public static void ThreadSafe(this Form form, Action action)
        {
            ControlUtilities.ThreadSafe(form, action);
        }
    }

    public static class ControlUtilities
    {
        /// <summary>
        /// Runs the action on the control's user interface thread.
        /// </summary>
        public static void ThreadSafe(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(new MethodInvoker(action));
            else
                action();
        }
    }
}
