using System;
using System.Windows.Forms;

namespace Cashflow
{
    public partial class CashflowForm : Form
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Конструктор формы.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAccount = new System.Windows.Forms.Label();
            this.labelTaskNumber = new System.Windows.Forms.Label();
            this.textBoxTaskNumber = new System.Windows.Forms.TextBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelInvoiceNumber = new System.Windows.Forms.Label();
            this.labelPaymentAmount = new System.Windows.Forms.Label();
            this.textBoxPaymentAmount = new System.Windows.Forms.TextBox();
            this.buttonCashflowCreate = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.textBoxInvoiceNumber = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelAmount = new System.Windows.Forms.Label();
            this.labelOverheadCostAmount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelAccount
            // 
            this.labelAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAccount.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.labelAccount.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelAccount.ForeColor = System.Drawing.Color.Maroon;
            this.labelAccount.Location = new System.Drawing.Point(3, 30);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.Size = new System.Drawing.Size(631, 39);
            // 
            // labelTaskNumber
            // 
            this.labelTaskNumber.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelTaskNumber.Location = new System.Drawing.Point(4, 6);
            this.labelTaskNumber.Name = "labelTaskNumber";
            this.labelTaskNumber.Size = new System.Drawing.Size(71, 19);
            this.labelTaskNumber.Text = "Задание";
            // 
            // textBoxTaskNumber
            // 
            this.textBoxTaskNumber.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.textBoxTaskNumber.Location = new System.Drawing.Point(81, 4);
            this.textBoxTaskNumber.Name = "textBoxTaskNumber";
            this.textBoxTaskNumber.Size = new System.Drawing.Size(71, 24);
            this.textBoxTaskNumber.TabIndex = 52;
            this.textBoxTaskNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxDescription.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.textBoxDescription.Location = new System.Drawing.Point(4, 121);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(629, 304);
            this.textBoxDescription.TabIndex = 63;
            // 
            // labelInvoiceNumber
            // 
            this.labelInvoiceNumber.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelInvoiceNumber.Location = new System.Drawing.Point(163, 6);
            this.labelInvoiceNumber.Name = "labelInvoiceNumber";
            this.labelInvoiceNumber.Size = new System.Drawing.Size(43, 19);
            this.labelInvoiceNumber.Text = "Счет";
            // 
            // labelPaymentAmount
            // 
            this.labelPaymentAmount.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelPaymentAmount.Location = new System.Drawing.Point(145, 72);
            this.labelPaymentAmount.Name = "labelPaymentAmount";
            this.labelPaymentAmount.Size = new System.Drawing.Size(84, 19);
            this.labelPaymentAmount.Text = "Оплата";
            // 
            // textBoxPaymentAmount
            // 
            this.textBoxPaymentAmount.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.textBoxPaymentAmount.Location = new System.Drawing.Point(145, 92);
            this.textBoxPaymentAmount.Name = "textBoxPaymentAmount";
            this.textBoxPaymentAmount.Size = new System.Drawing.Size(85, 24);
            this.textBoxPaymentAmount.TabIndex = 68;
            this.textBoxPaymentAmount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // buttonCashflowCreate
            // 
            this.buttonCashflowCreate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCashflowCreate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonCashflowCreate.Location = new System.Drawing.Point(236, 72);
            this.buttonCashflowCreate.Name = "buttonCashflowCreate";
            this.buttonCashflowCreate.Size = new System.Drawing.Size(397, 43);
            this.buttonCashflowCreate.TabIndex = 70;
            this.buttonCashflowCreate.Text = "Создать";
            this.buttonCashflowCreate.Click += new System.EventHandler(this.buttonCashflowCreate_Click);
            // 
            // statusBar
            // 
            this.statusBar.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.statusBar.Location = new System.Drawing.Point(0, 433);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(638, 22);
            // 
            // textBoxInvoiceNumber
            // 
            this.textBoxInvoiceNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxInvoiceNumber.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.textBoxInvoiceNumber.Location = new System.Drawing.Point(212, 4);
            this.textBoxInvoiceNumber.Name = "textBoxInvoiceNumber";
            this.textBoxInvoiceNumber.Size = new System.Drawing.Size(421, 24);
            this.textBoxInvoiceNumber.TabIndex = 75;
            this.textBoxInvoiceNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 19);
            this.label1.Text = "Сумма";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(75, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 19);
            this.label2.Text = "Н/Р";
            // 
            // labelAmount
            // 
            this.labelAmount.BackColor = System.Drawing.SystemColors.Info;
            this.labelAmount.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelAmount.Location = new System.Drawing.Point(4, 92);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(65, 23);
            // 
            // labelOverheadCostAmount
            // 
            this.labelOverheadCostAmount.BackColor = System.Drawing.SystemColors.Info;
            this.labelOverheadCostAmount.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.labelOverheadCostAmount.Location = new System.Drawing.Point(75, 92);
            this.labelOverheadCostAmount.Name = "labelOverheadCostAmount";
            this.labelOverheadCostAmount.Size = new System.Drawing.Size(65, 23);
            // 
            // CashflowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.labelOverheadCostAmount);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxInvoiceNumber);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.buttonCashflowCreate);
            this.Controls.Add(this.labelPaymentAmount);
            this.Controls.Add(this.textBoxPaymentAmount);
            this.Controls.Add(this.labelInvoiceNumber);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelAccount);
            this.Controls.Add(this.labelTaskNumber);
            this.Controls.Add(this.textBoxTaskNumber);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CashflowForm";
            this.Text = "Оплата";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelAccount;
        private System.Windows.Forms.Label labelTaskNumber;
        private System.Windows.Forms.TextBox textBoxTaskNumber;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelInvoiceNumber;
        private System.Windows.Forms.Label labelPaymentAmount;
        private System.Windows.Forms.TextBox textBoxPaymentAmount;
        private System.Windows.Forms.Button buttonCashflowCreate;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.TextBox textBoxInvoiceNumber;
        private Label label1;
        private Label label2;
        private Label labelAmount;
        private Label labelOverheadCostAmount;
    }
}
