using System.Reflection;
using System.Windows.Forms;

namespace Plugin.Tests
{
    /// <summary>
    /// Shows controls in a window and reaches their parts as the user would.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static Form Show(Control control)
        {
            Form form = new Form();
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] arguments)
        {
            try
            {
                return owner.GetType().GetMethod(method, Any).Invoke(owner, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static void PressF1(Control control)
        {
            Call(control, "OnHelpRequested", new HelpEventArgs(System.Drawing.Point.Empty));
        }
    }
}
