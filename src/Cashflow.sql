-- The accounting database: invoices and their payments. An invoice's paid amount is the sum of
-- its payments.
CREATE TABLE invoice (
    invoice_id serial PRIMARY KEY,
    invoice_number varchar(50) NOT NULL UNIQUE,
    store_task_number varchar(50) NOT NULL UNIQUE,
    account_name varchar(200) NOT NULL,
    amount numeric(14, 2) NOT NULL,
    overhead_cost_amount numeric(14, 2) NOT NULL DEFAULT 0
);

CREATE TABLE payment (
    payment_id serial PRIMARY KEY,
    invoice_id integer NOT NULL REFERENCES invoice,
    amount numeric(14, 2) NOT NULL,
    paid_at timestamp NOT NULL DEFAULT now()
);
