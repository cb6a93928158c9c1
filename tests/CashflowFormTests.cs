/*
 * Drives the payment form through the Window helper against a real database. Tests that need
 * invoices create their own with Db, so numbers never clash. The tests cover the startup prompts
 * and exit question, lookup by task and by invoice number, unknown numbers, confirmed and refused
 * payments, database errors, scanner input, and the busy state during a call. Box texts are read
 * from Window.Messages, and Window.Answer must be set before the key or click that opens a box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using KTCommon.v2.Models.Cashflow;
using Xunit;

namespace Cashflow.Tests
{
    public class CashflowFormTests
    {
        [Fact]
        public void StartShowsPromptsAndHelp_EscapeOnEmptyTaskBoxAsksBeforeClosing()
        {
            using (var window = new Window())
            {
                Assert.Equal("Оплата", window.Form.Text);
                Assert.Equal("Отсканируйте задание", window.Text("textBoxDescription"));
                Assert.Equal("F1- Справка", window.Text("statusBar"));
                Assert.Same(window.Field<TextBox>("textBoxTaskNumber"), window.Form.ActiveControl);

                window.Key("textBoxTaskNumber", Keys.F1);
                window.WaitFor(() => window.Messages.Count == 1);
                Assert.Equal("F1 - Справка \nF7 - ss", window.Messages[0]);

                // With No the exit is refused, so the form stays visible. The question is the
                // second recorded box, after the help text.
                window.Answer = DialogResult.No;
                window.Key("textBoxTaskNumber", Keys.Escape);
                Assert.Equal("Вы действительно желаете выйти?", window.Messages[1]);
                Assert.True(window.Form.Visible);

                // Yes closes the window, and a count of 3 shows that no other box appeared on the
                // way.
                window.Answer = DialogResult.Yes;
                window.Key("textBoxTaskNumber", Keys.Escape);
                Assert.Equal(3, window.Messages.Count);
                Assert.False(window.Form.Visible);
            }
        }

        [Fact]
        public void TaskNumberShowsInvoiceWithPaymentsSummedAndBalanceSelected()
        {
            // The invoice is 1500 with payments of 600 and 400, so the paid sum is 1000 and the
            // expected balance is 1500 − 1000 = 500.
            string number = Db.Invoice(1500, 75, 600, 400);
            using (var window = new Window())
            {
                // Task numbers are "T" + the invoice number, as Db.Invoice stores them.
                window.Type("textBoxTaskNumber", "T" + number);

                Assert.Equal("Account " + number, window.Text("labelAccount"));
                Assert.Equal(number, window.Text("textBoxInvoiceNumber"));
                Assert.Equal("1500", window.Text("labelAmount"));
                Assert.Equal("75", window.Text("labelOverheadCostAmount"));
                Assert.Equal("Оплата по счёту: " + number, window.Form.Text);
                Assert.Equal("Сумма счета: \t1500\r\nОплачено: \t1000", window.Text("textBoxDescription"));
                TextBox amount = window.Field<TextBox>("textBoxPaymentAmount");
                Assert.Equal("500", amount.Text);
                Assert.Same(amount, window.Form.ActiveControl);
                // A SelectionLength of 3 covers all of "500", so typing replaces the suggested
                // balance.
                Assert.Equal(3, amount.SelectionLength);
            }
        }

        [Fact]
        public void InvoiceNumberShowsInvoice()
        {
            // With no payments, the full 2400 is expected as the balance.
            string number = Db.Invoice(2400, 120);
            using (var window = new Window())
            {
                window.Type("textBoxInvoiceNumber", number);

                // Looking up by invoice number also fills the task box from the same row.
                Assert.Equal("T" + number, window.Text("textBoxTaskNumber"));
                Assert.Equal("Account " + number, window.Text("labelAccount"));
                Assert.Equal("2400", window.Text("textBoxPaymentAmount"));
            }
        }

        [Fact]
        public void UnknownNumbersWarnAndLoadNothing()
        {
            using (var window = new Window())
            {
                window.Type("textBoxTaskNumber", "no-such-task");
                window.WaitFor(() => window.Text("textBoxDescription") == "Счёт по заданию no-such-task не найден");
                // The unknown task number is expected to be cleared from its box.
                Assert.Equal("", window.Text("textBoxTaskNumber"));

                window.Type("textBoxInvoiceNumber", "no-such-invoice");
                window.WaitFor(() => window.Text("textBoxDescription") == "Счёт no-such-invoice не найден");
                // The form's private field, read by reflection, stays null after a failed lookup.
                Assert.Null(window.Field<CashflowInitialData>("cashflowInitialData"));
                Assert.Equal("", window.Text("labelAccount"));
                // A not-found result is shown only in the description text, with no message box.
                Assert.Empty(window.Messages);
            }
        }

        [Fact]
        public void PaymentIsRecordedOnYesOnly()
        {
            // 1000 paid of 1500 leaves 500 as the suggested amount.
            string number = Db.Invoice(1500, 0, 1000);
            using (var window = new Window())
            {
                window.Type("textBoxInvoiceNumber", number);
                // Answering No must leave the paid sum at 1000 and the invoice still loaded.
                window.Answer = DialogResult.No;
                window.Key("textBoxPaymentAmount", Keys.Return);
                Assert.Equal("Создать оплату\nна сумму: 500 ?", window.Messages[0]);
                Assert.Equal(1000, Db.Paid(number));
                Assert.Equal(number, window.Text("textBoxInvoiceNumber"));

                window.Answer = DialogResult.Yes;
                // The button is used this time and answered Yes, so 1000 + 200.5 = 1200.5 is paid
                // and the form clears for the next invoice.
                window.Field<TextBox>("textBoxPaymentAmount").Text = "200.5";
                window.Click("buttonCashflowCreate");
                Assert.Equal(1200.5, Db.Paid(number));
                Assert.Equal("Оплата создана", window.Text("statusBar"));
                Assert.Equal("", window.Text("textBoxInvoiceNumber"));
                Assert.Equal("", window.Text("textBoxPaymentAmount"));

                // Reloading shows the new balance: 1500 − 1200.5 = 299.5.
                window.Type("textBoxInvoiceNumber", number);
                Assert.Equal("299.5", window.Text("textBoxPaymentAmount"));
            }
        }

        [Fact]
        public void AmountNotAboveZeroIsRefused()
        {
            // A fully paid invoice suggests a balance of 0.
            string number = Db.Invoice(1500, 0, 1500);
            using (var window = new Window())
            {
                window.Type("textBoxInvoiceNumber", number);
                Assert.Equal("0", window.Text("textBoxPaymentAmount"));
                // Both 0 and text holding no number are refused with the same message, and nothing
                // is inserted.
                window.Click("buttonCashflowCreate");
                window.Field<TextBox>("textBoxPaymentAmount").Text = "abc";
                window.Click("buttonCashflowCreate");

                Assert.Equal(new[] { "Сумма должна быть больше 0", "Сумма должна быть больше 0" }, window.Messages);
                Assert.Equal(1500, Db.Paid(number));
            }
        }

        [Fact]
        public void FailedPaymentShowsDatabaseErrorAndKeepsInvoice()
        {
            string number = Db.Invoice(100, 0);
            using (var window = new Window())
            {
                window.Type("textBoxInvoiceNumber", number);
                // The invoice is deleted after loading, so the payment insert for its ID fails in
                // the database while the form still holds the loaded data.
                Db.Scalar("DELETE FROM invoice WHERE invoice_number = @number", new Npgsql.NpgsqlParameter("number", number));
                window.Key("textBoxPaymentAmount", Keys.Return);

                // Messages[0] is the confirmation, and Messages[1] is the database error, expected
                // to mention the payment table.
                Assert.Contains("payment", window.Messages[1]);
                Assert.Equal("Ошибка!", window.Text("statusBar"));
                Assert.NotNull(window.Field<CashflowInitialData>("cashflowInitialData"));
            }
        }

        [Fact]
        public void ScansLoadInvoiceOnlyWhileNoneIsLoaded()
        {
            // Two invoices exist, so the second scan has an invoice it could load if it were not
            // ignored.
            string first = Db.Invoice(300, 0), second = Db.Invoice(400, 0);
            using (var window = new Window())
            {
                // Mono's message box, shown here on a worker thread, disables the window from there.
                Control.CheckForIllegalCrossThreadCalls = false;
                // Scans arrive through the scanner's standard input, and an unknown scanned number
                // is treated like a typed one.
                window.Scan("no-such-scan");
                window.WaitFor(() => window.Text("textBoxDescription") == "Счёт по заданию no-such-scan не найден");
                Assert.Equal("", window.Text("textBoxTaskNumber"));

                window.Scan("T" + first);
                window.WaitFor(() => window.Text("labelAccount") == "Account " + first);
                // A scan while an invoice is loaded is expected to be ignored: at the end the task
                // box still holds the first number.
                window.Scan("T" + second);
                // A read failure travels through Scanner.OnError and CommonDataProcessor.OnError
                // and is shown in a message box.
                window.Scan(new IOException("scanner unplugged"));
                window.WaitFor(() => window.Messages.Count == 1);
                Assert.Equal("scanner unplugged", window.Messages[0]);
                Assert.Equal("T" + first, window.Text("textBoxTaskNumber"));
            }
        }

        [Fact]
        public void FailedScanLookupShowsDatabaseError()
        {
            using (var window = new Window())
            {
                // Mono's message box, shown here on a worker thread, disables the window from there.
                Control.CheckForIllegalCrossThreadCalls = false;
                // Renaming the payment table makes the lookup's paid-sum subquery fail. The
                // finally block renames it back, so later tests have the table even if the wait
                // fails.
                Db.Scalar("ALTER TABLE payment RENAME TO payment_away");
                try
                {
                    // "T1" needs no invoice, because the query fails before any row is checked.
                    window.Scan("T1");
                    window.WaitFor(() => window.Text("statusBar") == "Ошибка!");
                }
                finally
                {
                    Db.Scalar("ALTER TABLE payment_away RENAME TO payment");
                }
                Assert.Contains("payment", window.Messages[0]);
                Assert.Equal("", window.Text("textBoxTaskNumber"));
            }
        }

        [Fact]
        public void WindowIsRedAndIgnoresKeysWhileCallRuns()
        {
            string number = Db.Invoice(500, 0);
            using (var window = new Window())
            using (var release = new ManualResetEventSlim())
            {
                Color normal = window.Form.BackColor;
                // Holds the scanner thread inside OnProcessing(true), before the connection opens,
                // for up to 10 seconds, so the busy state can be observed.
                window.Processor.DataFetcher.OnProcessing += busy => { if (busy) release.Wait(10000); };
                window.Scan("T" + number);
                // The form is expected to turn red while DataProcessing is true.
                window.WaitFor(() => window.Form.BackColor == Color.Red);

                Assert.True(window.Processor.DataProcessing);
                // The key is expected to be ignored while busy, so the typed text stays.
                window.Type("textBoxInvoiceNumber", "typed", Keys.Escape);
                Assert.Equal("typed", window.Text("textBoxInvoiceNumber"));

                // Releasing lets the lookup finish: the colour returns to normal and the invoice
                // loads.
                release.Set();
                window.WaitFor(() => window.Form.BackColor == normal && window.Text("labelAccount") == "Account " + number);
                Assert.False(window.Processor.DataProcessing);
            }
        }
    }
}
