using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace KTCommon
{
    /// <summary>
    /// Helpers for the form's controls; each reaches the control on the thread that owns it, so
    /// the scanner's and other worker threads may call them.
    /// </summary>
    public static class Utils
    {
        public static void SetText(Control control)
        {
            SetText(control, string.Empty);
        }

        public static void SetText(Control control, object value)
        {
            OnOwnerThread(control, () => control.Text = Convert.ToString(value));
        }

        public static string GetText(TextBox textBox)
        {
            string text = null;
            OnOwnerThread(textBox, () => text = textBox.Text);
            return text;
        }

        public static void Focus(Control control)
        {
            OnOwnerThread(control, () => control.Select());
        }

        /// <summary>
        /// Focuses the box and, with selectAll, selects its text so that typing replaces it.
        /// </summary>
        public static void Focus(TextBox textBox, bool selectAll)
        {
            OnOwnerThread(textBox, () =>
            {
                textBox.Select();
                if (selectAll)
                {
                    textBox.SelectAll();
                }
            });
        }

        public static void Enable(Control control)
        {
            OnOwnerThread(control, () => control.Enabled = true);
        }

        public static void SetBackColor(Control control, Color color)
        {
            OnOwnerThread(control, () => control.BackColor = color);
        }

        /// <summary>
        /// Sounds the type's tone and, like the terminal's beeper, returns when it has ended.
        /// </summary>
        public static void Beep(BeepType type)
        {
            int frequency = 1500, duration = 100;
            switch (type)
            {
                case BeepType.Good:
                    frequency = 2000;
                    break;
                case BeepType.Warning:
                    frequency = 1000;
                    duration = 200;
                    break;
                case BeepType.Error:
                    frequency = 500;
                    duration = 300;
                    break;
            }
            Stopwatch watch = Stopwatch.StartNew();
            Console.Beep(frequency, duration);
            // Mono only rings the terminal's bell and returns at once; the beep still lasts its time.
            int left = duration - (int)watch.ElapsedMilliseconds;
            if (left > 0)
            {
                Thread.Sleep(left);
            }
        }

        /// <summary>
        /// The number in the text, or the fallback when the text is empty or holds no number.
        /// </summary>
        public static double StrToDouble(string text, double fallback)
        {
            double value;
            if (double.TryParse(text, out value) && !double.IsNaN(value) && !double.IsInfinity(value))
            {
                return value;
            }
            return fallback;
        }

        private static void OnOwnerThread(Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
