/*
 * Looks up a single invoice, by store task number or by invoice number, and records payments
 * against an invoice. Each outcome goes both to the caller's callback and into the return value.
 * Both lookups share one SELECT prefix and differ only in the WHERE condition appended to it.
 * GetCashflowInfo runs the query through the inherited DataFetcher and maps the first row. The
 * paid amount is summed in SQL from payment rows, so a payment inserted here appears in the next
 * lookup.
 */
using System;
using System.Data;
using KTCommon.v2.Models;
using KTCommon.v2.Models.Cashflow;
using Npgsql;

namespace KTCommon.v2
{
    /// <summary>
    /// Invoice lookups and payments for the payment screen.
    /// </summary>
    public class CashflowProcessor : CommonDataProcessor
    {
        private const string SelectInvoice =
            "SELECT i.invoice_id, i.invoice_number, i.store_task_number, i.account_name, i.amount, i.overhead_cost_amount, " +
            "COALESCE((SELECT SUM(p.amount) FROM payment p WHERE p.invoice_id = i.invoice_id), 0) AS paid_amount " +
            "FROM invoice i WHERE ";

        public CashflowInitialData GetCashflowInfoByTaskNumber(string taskNumber, Action<ResultInfo> callback)
        {
            // The not-found text names the scanned or typed value and becomes the Warning message.
            return GetCashflowInfo(SelectInvoice + "i.store_task_number = @number", taskNumber,
                string.Format("Счёт по заданию {0} не найден", taskNumber), callback);
        }

        public CashflowInitialData GetCashflowInfoByInvoiceNumber(string number, Action<ResultInfo> callback)
        {
            return GetCashflowInfo(SelectInvoice + "i.invoice_number = @number", number,
                string.Format("Счёт {0} не найден", number), callback);
        }

        /// <summary>
        /// Records a payment of the amount on the invoice; false, with Error in the callback, when
        /// it could not be recorded.
        /// </summary>
        public bool CreateCashflowByInvoiceID(int invoiceID, double amount, Action<ResultInfo> callback)
        {
            try
            {
                // Any exception from the insert, such as a failed connection or a rejected row, is
                // reported as Error with the exception's message.
                DataFetcher.Fetch("INSERT INTO payment (invoice_id, amount) VALUES (@invoice_id, @amount)",
                    new NpgsqlParameter("invoice_id", invoiceID),
                    new NpgsqlParameter("amount", Convert.ToDecimal(amount)));
            }
            catch (Exception exc)
            {
                callback(new ResultInfo(OperationResult.Error, exc.Message));
                return false;
            }
            // Success is reported only after the insert returned without throwing.
            callback(new ResultInfo(OperationResult.Success, null));
            return true;
        }

        private CashflowInitialData GetCashflowInfo(string sql, string number, string notFound, Action<ResultInfo> callback)
        {
            DataTable table;
            try
            {
                table = DataFetcher.Fetch(sql, new NpgsqlParameter("number", number));
            }
            catch (Exception exc)
            {
                callback(new ResultInfo(OperationResult.Error, exc.Message));
                return null;
            }
            if (table.Rows.Count == 0)
            {
                callback(new ResultInfo(OperationResult.Warning, notFound));
                return null;
            }
            // Only the first row is used, and the query has no ORDER BY, so if several invoices
            // share the number, which one comes first is not fixed.
            DataRow row = table.Rows[0];
            callback(new ResultInfo(OperationResult.Success, null));
            // Success has already been sent at this point, and this mapping is outside the try.
            // Numeric columns go through Convert because the driver returns decimals for them.
            return new CashflowInitialData
            {
                InvoiceID = Convert.ToInt32(row["invoice_id"]),
                InvoiceNumber = (string)row["invoice_number"],
                StoreTaskNumber = (string)row["store_task_number"],
                AccountName = (string)row["account_name"],
                Amount = Convert.ToDouble(row["amount"]),
                OverheadCostAmount = Convert.ToDouble(row["overhead_cost_amount"]),
                PaidAmount = Convert.ToDouble(row["paid_amount"])
            };
        }
    }
}
