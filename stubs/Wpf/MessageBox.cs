// Stand-in for WPF's System.Windows.MessageBox (PresentationFramework), which Mono does not have:
// shows the message in a Windows Forms message box.
namespace System.Windows
{
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return (MessageBoxResult)System.Windows.Forms.MessageBox.Show(messageBoxText);
        }
    }
}
