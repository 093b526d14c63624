// Stand-in for Microsoft.Xna.Framework.GamerServices (the phone's Guide), which MonoGame lacks:
// only the members the game calls. The message box is MonoGame's own (an SDL message box), shown
// off the game thread so that, as on the phone, Begin returns at once and the game goes on.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }

    public static class Guide
    {
        public static bool IsVisible
        {
            get { return Input.MessageBox.IsVisible; }
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Task<int?> shown = Task.Run(() => Input.MessageBox.Show(title, text, buttons));
            shown.ContinueWith(t => callback(t));
            return shown;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }
    }
}
