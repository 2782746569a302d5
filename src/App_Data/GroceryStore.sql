-- GroceryStore schema (T-SQL). The SQL Server stand-in (stubs/SqlServer) runs it once, batch by batch (GO), on first start.

-- ==== section A: catalog (categories, product master, variants, vendor products, pincodes) ====

-- ==== end of section A ====

-- ==== section B: people, plans, offers, orders, payments, logging ====

-- ==== end of section B ====
