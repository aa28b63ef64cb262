using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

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

        /// <summary>
        /// Runs the action, closing each message box it shows, and returns the boxes' texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add(Get<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// Runs the action and answers the file dialog it opens (Mono's) with the files.
        /// </summary>
        public static void AnswerFileDialog(Action action, params string[] files)
        {
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (form != null)
                {
                    timer.Stop();
                    FileDialog dialog = Get<FileDialog>(form, "owner");
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = string.Join(" ", files.Select(file => "\"" + file + "\""));
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// Lets the window handle its messages until the condition holds, for ten seconds at most.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Shows a dialog and closes it, as the host shows its pages: then no control has the keyboard focus.
        /// </summary>
        public static void ShowDialog()
        {
            using (Form dialog = new Form())
            {
                dialog.Shown += (sender, e) => dialog.BeginInvoke((Action)dialog.Close);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Clicks the row of the view with the left button: the mouse messages go to the view's grid.
        /// </summary>
        public static void Click(GridView view, int row)
        {
            DataGridView grid = view.GridControl.Controls.OfType<DataGridView>().Single(g => g.Tag == view);
            System.Drawing.Point point = view.GetRowPoint(row);
            IntPtr at = (IntPtr)(((point.Y - grid.Top) << 16) | (point.X - grid.Left));
            Call(grid, "WndProc", Message.Create(grid.Handle, 0x201, (IntPtr)1, at));
            Call(grid, "WndProc", Message.Create(grid.Handle, 0x202, IntPtr.Zero, at));
        }

        /// <summary>
        /// Releases the keys in the control that has the keyboard focus, where a user's key arrives.
        /// </summary>
        public static void Press(Keys keys)
        {
            Control focused = Application.OpenForms.Cast<Control>().Select(Focused).FirstOrDefault(c => c != null);
            if (focused == null)
            {
                throw new InvalidOperationException("No control has the keyboard focus.");
            }
            Call(focused, "OnKeyUp", new KeyEventArgs(keys));
        }

        private static Control Focused(Control control)
        {
            return control.Focused ? control : control.Controls.Cast<Control>().Select(Focused).FirstOrDefault(c => c != null);
        }

        public static void PressF1(Control control)
        {
            Call(control, "OnHelpRequested", new HelpEventArgs(System.Drawing.Point.Empty));
        }
    }
}
