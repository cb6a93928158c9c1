namespace KTCommon.v2.Models.Cashflow
{
    /// <summary>
    /// An invoice as the payment screen shows it; PaidAmount is the sum of its payments.
    /// </summary>
    public class CashflowInitialData
    {
        public int InvoiceID { get; set; }

        public string InvoiceNumber { get; set; }

        public string StoreTaskNumber { get; set; }

        public string AccountName { get; set; }

        public double Amount { get; set; }

        public double OverheadCostAmount { get; set; }

        public double PaidAmount { get; set; }
    }
}
