/*
 * Looks up an invoice's payment data from a scanned or typed task number, or from a typed invoice
 * number, shows its amounts, and posts a payment for the amount in the payment box. A scan starts
 * a task lookup on a new thread, while Enter in the task or invoice box runs the lookup on the UI
 * thread. Each lookup stores its result in cashflowInitialData. Further lookups run only while
 * that field is null, and CreateCashflow takes its InvoiceID from it. A successful payment or an
 * Escape resets it to null. While the processor reports DataProcessing, scans and keys are
 * ignored, and its OnProcessing event turns the form red.
 */
using System;
using System.Windows.Forms;
using KTCommon;
using KTCommon.v2;
using KTCommon.v2.Models;
using KTCommon.v2.Models.Cashflow;

namespace Cashflow
{
    public partial class CashflowForm : Form
    {
        /// <summary>
        /// Currently loaded invoice data, where null means nothing is loaded; scan and Enter
        /// lookups run only while it is null.
        /// </summary>
        private CashflowInitialData cashflowInitialData;
        private readonly CashflowProcessor processor = new CashflowProcessor();
        /// <summary>
        /// Background colour captured at construction, so the idle colour can be restored after the
        /// red busy colour.
        /// </summary>
        private readonly System.Drawing.Color backColor;

        #region Construction
        public CashflowForm()
        {
            backColor = this.BackColor;

            InitializeComponent();

            // Handlers are attached here, but the scanner itself is only started in Form_Load, so
            // scan events come after the controls exist.
            processor.OnError += new CommonDataProcessor.OnErrorEventHandler(processor_OnError);
            processor.Scanner.OnScanCode += new Scanner.OnScanCodeHandler(scanner_OnScanCode);
            processor.DataFetcher.OnProcessing += new DataFetcher.OnProcessingHandler(processor_OnDataProcessing);
        }
        #endregion

        #region EventHandlers
        private void processor_OnError(string message)
        {
            // Err beeps and shows a modal message box, so the processor's error path waits until
            // the user dismisses it.
            this.Err(message);
        }

        private void processor_OnDataProcessing(bool processing)
        {
            // The colour change is queued on the UI thread so the fetcher's busy callback returns at
            // once, and busy and idle are applied in the order they were raised.
            this.BeginInvoke(new System.Threading.ThreadStart(() =>
            {
                Utils.SetBackColor(this, processing ? System.Drawing.Color.Red : backColor);
            }));
        }

        private void scanner_OnScanCode(string barcode)
        {
            // A scan that arrives while a fetch is running only gives a warning beep and is
            // dropped, not queued.
            if (processor.DataProcessing)
            {
                Utils.Beep(BeepType.Warning);
                return;
            }
            try
            {
                // Scans are acted on only when no invoice is loaded; otherwise the barcode is
                // ignored without any signal.
                if (cashflowInitialData == null)
                {
                    // The raw barcode is shown first; on a match it is replaced by
                    // StoreTaskNumber. The lookup runs on a new thread so the scanner handler
                    // returns at once.
                    Utils.SetText(this.textBoxTaskNumber, barcode);
                    (new System.Threading.Thread(() => this.GetCashflowInfoByTaskNumber(barcode))).Start();
                    return;
                }
            }
            catch (Exception exc)
            {
                this.Err(exc.Message);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Вызов процедуры расчета с заданием
        /// </summary>
        private void GetCashflowInfoByTaskNumber(string taskNumber)
        {
            // The callback only reports problems, and the returned object decides the rest: null
            // clears the form, and non-null fills it below.
            this.cashflowInitialData = processor.GetCashflowInfoByTaskNumber(taskNumber, (resultInfo) =>
            {
                switch (resultInfo.OperationResult)
                {
                    case OperationResult.Success:
                        break;
                    case OperationResult.Warning:
                        // On Warning or Error the unresolved task number is cleared. Warning also
                        // empties the status bar, while Error writes "Ошибка!" there.
                        Utils.SetText(this.textBoxTaskNumber);
                        Warn(resultInfo.Message);
                        Stat();
                        break;
                    case OperationResult.Error:
                        Utils.SetText(this.textBoxTaskNumber);
                        Err(resultInfo.Message);
                        Stat("Ошибка!");
                        break;
                    default:
                        break;
                }
            });
            // No data loaded: InitTextFields clears every field, including the number just
            // entered, and shows the scan prompt.
            if (this.cashflowInitialData == null)
            {
                this.InitTextFields();
                return;
            }

            Utils.SetText(this.textBoxTaskNumber, this.cashflowInitialData.StoreTaskNumber);
            Utils.SetText(this.labelAccount, this.cashflowInitialData.AccountName);

            Utils.SetText(this.textBoxInvoiceNumber, this.cashflowInitialData.InvoiceNumber);
            Utils.SetText(this.labelAmount, this.cashflowInitialData.Amount);
            Utils.SetText(this.labelOverheadCostAmount, this.cashflowInitialData.OverheadCostAmount);
            // The payment box is prefilled with the outstanding balance, e.g. Amount 1000 and
            // PaidAmount 400 give 600; the user may edit it before creating.
            Utils.SetText(this.textBoxPaymentAmount, this.cashflowInitialData.Amount - this.cashflowInitialData.PaidAmount);

            Utils.SetText(this, string.Format("Оплата по счёту: {0}", this.cashflowInitialData.InvoiceNumber));
            this.Descr("Сумма счета: \t" + this.cashflowInitialData.Amount
                + "\r\nОплачено: \t" + this.cashflowInitialData.PaidAmount);

            // Focus moves to the payment box so that Enter there goes straight to CreateCashflow.
            Utils.Focus(this.textBoxPaymentAmount, true);
        }

        /// <summary>
        /// Вызов процедуры расчета по номеру счета
        /// </summary>
        private void GetCashflowInfoByInvoiceNumber(string number)
        {
            // Same flow as the task lookup, but the callback leaves the invoice box alone; when
            // nothing is loaded, InitTextFields below still clears every field.
            this.cashflowInitialData = processor.GetCashflowInfoByInvoiceNumber(number, (resultInfo) =>
            {
                switch (resultInfo.OperationResult)
                {
                    case OperationResult.Success:
                        break;
                    case OperationResult.Warning:
                        Warn(resultInfo.Message);
                        Stat();
                        break;
                    case OperationResult.Error:
                        Err(resultInfo.Message);
                        Stat("Ошибка!");
                        break;
                    default:
                        break;
                }
            });
            if (this.cashflowInitialData == null)
            {
                this.InitTextFields();
                return;
            }
            // These lines fill the same controls in the same way as GetCashflowInfoByTaskNumber.
            Utils.SetText(this.textBoxTaskNumber, this.cashflowInitialData.StoreTaskNumber);
            Utils.SetText(this.labelAccount, this.cashflowInitialData.AccountName);

            Utils.SetText(this.textBoxInvoiceNumber, this.cashflowInitialData.InvoiceNumber);
            Utils.SetText(this.labelAmount, this.cashflowInitialData.Amount);
            Utils.SetText(this.labelOverheadCostAmount, this.cashflowInitialData.OverheadCostAmount);
            Utils.SetText(this.textBoxPaymentAmount, this.cashflowInitialData.Amount - this.cashflowInitialData.PaidAmount);

            Utils.SetText(this, string.Format("Оплата по счёту: {0}", this.cashflowInitialData.InvoiceNumber));
            this.Descr("Сумма счета: \t" + this.cashflowInitialData.Amount
                + "\r\nОплачено: \t" + this.cashflowInitialData.PaidAmount);

            Utils.Focus(this.textBoxPaymentAmount, true);
        }

        public void CreateCashflow()
        {
            try
            {
                // The good beep sounds on entry, before the amount is validated.
                Utils.Beep(BeepType.Good);
                // The text is parsed with 0d as the fallback. Any result at or below zero, such as
                // an empty box, is refused before the dialog.
                double amount = Utils.StrToDouble(Utils.GetText(this.textBoxPaymentAmount), 0d);
                if (amount <= 0)
                {
                    this.Err("Сумма должна быть больше 0");
                    return;
                }
                // The confirmation dialog defaults to Yes; any other answer leaves the form
                // unchanged.
                if (DialogResult.Yes == MessageBox.Show(
                                                string.Format("Создать оплату\nна сумму: {0} ?", amount),
                                                "Подтверждение",
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    Utils.SetText(this.statusBar, "Создание оплаты...");
                    // The payment is posted against the loaded InvoiceID. Only a true return
                    // clears the form and drops the loaded data, so the next scan starts a fresh
                    // lookup. On false the fields stay as they were for another try.
                    if (processor.CreateCashflowByInvoiceID(
                                    this.cashflowInitialData.InvoiceID, amount,
                                    (resultInfo) =>
                                    {
                                        switch (resultInfo.OperationResult)
                                        {
                                            case OperationResult.Success:
                                                break;
                                            case OperationResult.Warning:
                                                this.Warn(resultInfo.Message);
                                                this.Stat();
                                                break;
                                            case OperationResult.Error:
                                                this.Err(resultInfo.Message);
                                                this.Stat("Ошибка!");
                                                break;
                                            default:
                                                break;
                                        }
                                    }))
                    {
                        Utils.SetText(this.statusBar, "Оплата создана");
                        this.InitTextFields();
                        Utils.Focus(this.textBoxTaskNumber);
                        cashflowInitialData = null;
                    }
                }
            }
            catch (Exception exc)
            {
                // Exceptions go to Warn, which writes into the description box instead of opening
                // a dialog.
                Warn("Ошибка в:\n CreatePayment\n" + exc.Message);
            }
        }

        /// <summary>
        /// Resets every display field and the window title, re-enables the task box and shows the
        /// scan prompt. It leaves cashflowInitialData alone, so each caller nulls it itself.
        /// </summary>
        private void InitTextFields()
        {
            Utils.SetText(this.textBoxTaskNumber);
            Utils.SetText(this.labelAccount);
            Utils.SetText(this.textBoxInvoiceNumber);
            Utils.SetText(this.textBoxPaymentAmount);
            Utils.SetText(this.labelAmount);
            Utils.SetText(this.labelOverheadCostAmount);
            Utils.SetText(this);
            Utils.Enable(this.textBoxTaskNumber);
            this.Descr("Отсканируйте задание для оплаты");
        }

        #region Message Methods
        private void Warn(object msg)
        {
            // The beep and the text run on a new thread so the caller does not wait. Unlike Info
            // and Err, no dialog is shown.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                Utils.Beep(BeepType.Warning);
                this.Descr(msg);
            })).Start();
        }

        private void Info(object msg)
        {
            Utils.Beep(BeepType.Information);
            MessageBox.Show(msg.ToString());
        }

        private void Err(object msg)
        {
            Utils.Beep(BeepType.Error);
            MessageBox.Show(msg.ToString());
        }

        private void Descr()
        {
            Utils.SetText(this.textBoxDescription);
        }

        private void Descr(object msg)
        {
            Utils.SetText(this.textBoxDescription, msg.ToString());
        }

        private void Stat()
        {
            Utils.SetText(this.statusBar);
        }

        private void Stat(object msg)
        {
            Utils.SetText(this.statusBar, msg.ToString());
        }
        #endregion
        #endregion

        #region Event Handlers
        /// <summary>
        /// Same action as Enter in the payment box, except that Enter also requires non-empty text.
        /// </summary>
        private void buttonCashflowCreate_Click(object sender, EventArgs e)
        {
            CreateCashflow();
        }

        private void Form_Load(object sender, EventArgs e)
        {
            this.Descr("Отсканируйте задание");
            this.Stat("F1- Справка");
            Utils.Focus(this.textBoxTaskNumber);
            // The scanner is started only once the form has loaded and the task box has focus.
            processor.Scanner.Start();
        }

        private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The default button is No. Any answer other than Yes cancels the close, and the
                // scanner keeps running.
                if (DialogResult.Yes != MessageBox.Show("Вы действительно желаете выйти?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    e.Cancel = true;
                    return;
                }
                // The scanner is stopped only after the user confirms the exit.
                processor.Scanner.Terminate();
            }
            catch (Exception exc)
            {
                // An exception here is shown, but the close is not cancelled.
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Shared KeyDown handler for the task, invoice and payment boxes. No key has any effect
        /// while a fetch is running.
        /// </summary>
        private void control_KeyDown(object sender, KeyEventArgs e)
        {
            if (processor.DataProcessing)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Escape in an empty box closes the form, which still asks for confirmation in
                    // Form_Closing.
                    if (this.Equals(sender) || string.IsNullOrEmpty(Utils.GetText((TextBox)sender)))
                    {
                        this.Close();
                        return;
                    }
                    // Escape in the task or invoice box with text clears the whole form, forgets
                    // the loaded invoice, and refocuses the same box.
                    if (textBoxTaskNumber.Equals(sender))
                    {
                        this.InitTextFields();
                        cashflowInitialData = null;
                        Utils.Focus(textBoxTaskNumber);
                    }
                    
                    if (textBoxInvoiceNumber.Equals(sender))
                    {
                        this.InitTextFields();
                        cashflowInitialData = null;
                        Utils.Focus(textBoxInvoiceNumber);
                    }

                    // For the task and invoice boxes this repeats the clearing above. In the
                    // payment box it is the only effect of Escape.
                    Utils.SetText((TextBox)sender, "");
                    break;
                case Keys.Return:
                    // Enter on the task box looks up synchronously on the UI thread, unlike the
                    // scanner path. It does so only when nothing is loaded.
                    if (textBoxTaskNumber.Equals(sender) && cashflowInitialData == null)
                    {
                        string taskNumber = Utils.GetText(this.textBoxTaskNumber);
                        if (!string.IsNullOrEmpty(taskNumber))
                        {
                            this.GetCashflowInfoByTaskNumber(taskNumber);
                        }
                        break;
                    }

                    // Enter on the invoice box works the same way, using the invoice-number
                    // lookup.
                    if (textBoxInvoiceNumber.Equals(sender) && cashflowInitialData == null)
                    {
                        string invoiceNumber = Utils.GetText(this.textBoxInvoiceNumber);
                        if (!string.IsNullOrEmpty(invoiceNumber))
                        {
                            this.GetCashflowInfoByInvoiceNumber(invoiceNumber);
                        }
                        break;
                    }
                    
                    // Enter in a non-empty payment box goes through the same validation and
                    // confirmation as the Create button.
                    if (textBoxPaymentAmount.Equals(sender) && !string.IsNullOrEmpty(Utils.GetText(this.textBoxPaymentAmount)))
                    {
                        this.CreateCashflow();
                        break;
                    }
                    break;
                case Keys.F1:
                    // F1 shows the key help as a plain message box.
                    MessageBox.Show("F1 - Справка \nF7 - ss");
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
