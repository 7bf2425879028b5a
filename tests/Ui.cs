using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the forms as a user would under Xvfb: private handlers and fields by reflection, the
/// message loop pumped while waiting, and modal dialogs answered by a timer.
/// </summary>
static class Ui
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, Any).GetValue(target);
    }

    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, Any).Invoke(target, args);
    }

    /// <summary>
    /// Pumps the message loop until the condition holds; false when it never did.
    /// </summary>
    public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!condition())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return true;
    }

    [DllImport("libX11")]
    static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

    public static T Show<T>(T form) where T : Form
    {
        form.Show();
        Activate(form);
        return form;
    }

    /// <summary>
    /// Gives the form the input focus, as a window manager would on a click; Xvfb has none.
    /// </summary>
    public static void Activate(Form form)
    {
        Type x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
        XSetInputFocus((IntPtr)x11.GetField("DisplayHandle", Any).GetValue(null), form.Handle, 2, IntPtr.Zero);
        WaitFor(() => Form.ActiveForm == form, 2000);
    }

    /// <summary>
    /// Runs the action, which opens a modal dialog, and answers each dialog it opens in turn: a
    /// file dialog by typing the file name and pressing its button ("path|Open"), any other by
    /// its button. Returns "title: text" of every other dialog seen.
    /// </summary>
    public static List<string> Answer(Action action, params string[] answers)
    {
        List<string> seen = new List<string>();
        Queue<string> queue = new Queue<string>(answers);
        Timer timer = new Timer();
        timer.Interval = 200;
        timer.Tick += delegate
        {
            foreach (Form dialog in Application.OpenForms)
            {
                if (queue.Count == 0 || !dialog.Visible || !dialog.Modal)
                {
                    continue;
                }
                string answer = queue.Dequeue();
                if (dialog.GetType().Name == "DialogForm")
                {
                    // "path|button" for a file dialog.
                    string[] parts = answer.Split('|');
                    Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = parts[0];
                    answer = parts[1];
                }
                else if (dialog.GetType().Name == "MessageBoxForm")
                {
                    seen.Add(dialog.Text + ": " + Get<string>(dialog, "msgbox_text"));
                }
                else
                {
                    seen.Add(dialog.Text + ": " + Find<Label>(dialog, l => true).Text);
                }
                Click(dialog, answer);
                break;
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
        }
        return seen;
    }

    static void Click(Control parent, string text)
    {
        Find<Button>(parent, b => b.Text.Replace("&", "") == text && b.Visible).PerformClick();
    }

    public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            T found = (child as T) != null && match((T)child) ? (T)child : Find(child, match);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
