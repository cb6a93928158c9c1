-- Stand-in for the invoices that the accounting system issues: one unpaid, one for 1500 of which
-- 1000 is paid, so the program has something to find when started.
INSERT INTO invoice (invoice_number, store_task_number, account_name, amount, overhead_cost_amount) VALUES
    ('24-0101', '1001', 'ООО "Ромашка"', 2400, 120),
    ('24-0102', '1002', 'ИП Петров А. В.', 1500, 75);

INSERT INTO payment (invoice_id, amount)
SELECT invoice_id, 1000 FROM invoice WHERE invoice_number = '24-0102';
