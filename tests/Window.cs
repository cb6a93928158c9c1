/*
 * Wraps the payment form for tests. It shows the form on the test thread, reaches private fields
 * and the key handler by reflection, feeds scanner lines through a replaced standard input, and
 * answers message boxes from a timer. A test acts through Type, Key, Click or Scan and then reads
 * fields or waits with WaitFor, which pumps messages. The timer ticks only while messages are
 * pumped, including inside a modal box's loop. Db writes invoices and payments directly, and
 * Dispose closes the form and ends the scanner input.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cashflow;
using KTCommon.v2;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cashflow.Tests
{
    /// <summary>
    /// The payment window, shown on the test's thread, driven through its own key and click
    /// handlers; every message box it shows is recorded and answered with Answer.
    /// </summary>
    public sealed class Window : IDisposable
    {
        public readonly CashflowForm Form;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        /// <summary>
        /// With a 50 ms interval, a box is found soon after it appears, as long as messages are
        /// pumped.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        /// <summary>
        /// Remembers boxes already handled, so a box seen on several ticks before it closes is
        /// recorded and answered once.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();

        private readonly ScannerInput scanner = new ScannerInput();

        public Window()
        {
            // Set before the form is built, so every later Console.In.ReadLine by the Scanner
            // reads from ScannerInput.
            Console.SetIn(scanner);
            // Mono lets any thread reach a control unless told to check.
            Control.CheckForIllegalCrossThreadCalls = true;
            // Exceptions from other threads are appended to a file so that their text is kept.
            AppDomain.CurrentDomain.UnhandledException += (s, e) => File.AppendAllText("/tmp/unhandled.txt", e.ExceptionObject + "\n");
            Form = new CashflowForm();
            timer.Tick += (sender, e) => AnswerMessageBoxes();
            timer.Start();
            Form.Show();
            // DoEvents lets the form handle its show messages before the test reads its controls.
            Application.DoEvents();
        }

        public CashflowProcessor Processor { get { return Field<CashflowProcessor>("processor"); } }

        public T Field<T>(string name)
        {
            // Throws NullReferenceException when no private instance field has that name, and
            // InvalidCastException when its value does not fit T.
            return (T)typeof(CashflowForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public string Text(string control)
        {
            return Field<Control>(control).Text;
        }

        /// <summary>
        /// Types the text into the box and presses the key there.
        /// </summary>
        public void Type(string box, string text, Keys key = Keys.Return)
        {
            Field<TextBox>(box).Text = text;
            Key(box, key);
        }

        public void Key(string control, Keys key)
        {
            // Calls control_KeyDown directly, with the control as sender, instead of sending a
            // real key. DoEvents then runs anything the handler queued.
            typeof(CashflowForm).GetMethod("control_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Form, new object[] { Field<Control>(control), new KeyEventArgs(key) });
            Application.DoEvents();
        }

        public void Click(string button)
        {
            Field<Button>(button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// A line on the scanner's input; null ends it, and an exception is thrown by the read.
        /// </summary>
        public void Scan(object line)
        {
            // The BlockingCollection keeps the scanner's background thread waiting in ReadLine
            // until the test adds an item.
            scanner.Lines.Add(line);
        }

        public void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Gives up after 10 seconds. Pumping with DoEvents keeps the form, cross-thread
            // invokes and the answering timer running meanwhile.
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // The final check fails the test when time ran out.
            Assert.True(condition());
        }

        private void AnswerMessageBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
            {
                // Boxes are matched by type name. IsHandleCreated skips one not yet shown, and
                // answered.Add returns false for one already recorded.
                if (box.GetType().Name == "MessageBoxForm" && box.IsHandleCreated && answered.Add(box))
                {
                    lock (Messages)
                    {
                        // The text comes from the box's private msgbox_text field.
                        Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    }
                    DialogResult answer = Answer;
                    // Answer is copied, so a later change by the test cannot alter this box.
                    // BeginInvoke sets DialogResult on the box's own thread, which closes the
                    // modal box.
                    box.BeginInvoke(new Action(() => box.DialogResult = answer));
                }
            }
        }

        public void Dispose()
        {
            // Yes lets any box shown during closing, such as the exit question, close the form.
            Answer = DialogResult.Yes;
            if (!Form.IsDisposed)
            {
                Form.Close();
            }
            timer.Dispose();
            Form.Dispose();
            // A null item makes ReadLine return null, which ends the Scanner's read loop and its
            // thread.
            Scan(null);
        }

        private sealed class ScannerInput : TextReader
        {
            public readonly BlockingCollection<object> Lines = new BlockingCollection<object>();

            public override string ReadLine()
            {
                // Take blocks until Scan adds an item.
                object line = Lines.Take();
                if (line is Exception)
                {
                    // The exception is thrown out of ReadLine, so the Scanner's catch reports its
                    // message through OnError while running.
                    throw (Exception)line;
                }
                return (string)line;
            }
        }
    }

    /// <summary>
    /// Invoices made for one test in the accounting database of App.config.
    /// </summary>
    public static class Db
    {
        public static object Scalar(string sql, params NpgsqlParameter[] parameters)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Cashflow"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// A new invoice with the payments; returns its number, the task number being "T" + it.
        /// </summary>
        public static string Invoice(double amount, double overhead, params double[] payments)
        {
            // Ten hex characters of a new GUID keep each test's invoice numbers apart.
            string number = Guid.NewGuid().ToString("N").Substring(0, 10);
            // Task and account names are built in SQL from the same number, as "T" + number and
            // "Account " + number, which the form tests compare against.
            object id = Scalar("INSERT INTO invoice (invoice_number, store_task_number, account_name, amount, overhead_cost_amount) " +
                "VALUES (@number, 'T' || @number, 'Account ' || @number, @amount, @overhead) RETURNING invoice_id",
                new NpgsqlParameter("number", number), new NpgsqlParameter("amount", (decimal)amount),
                new NpgsqlParameter("overhead", (decimal)overhead));
            foreach (double payment in payments)
            {
                Scalar("INSERT INTO payment (invoice_id, amount) VALUES (@id, @amount)",
                    new NpgsqlParameter("id", id), new NpgsqlParameter("amount", (decimal)payment));
            }
            return number;
        }

        public static double Paid(string number)
        {
            // COALESCE makes an invoice without payments read as 0 rather than NULL.
            return Convert.ToDouble(Scalar("SELECT COALESCE(SUM(p.amount), 0) FROM payment p JOIN invoice i USING (invoice_id) WHERE i.invoice_number = @number",
                new NpgsqlParameter("number", number)));
        }
    }
}
