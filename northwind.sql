DROP TABLE IF EXISTS "Customer", "Product";
CREATE TABLE "Customer" (
  "CustomerID" varchar(5) PRIMARY KEY DEFAULT upper(substr(md5(random()::text), 1, 5)),
  "CompanyName" varchar(40) NOT NULL,
  "ContactName" varchar(30),
  "ContactTitle" varchar(30),
  "Country" varchar(15)
);
CREATE TABLE "Product" (
  "ProductID" serial PRIMARY KEY,
  "ProductName" varchar(40) NOT NULL,
  "QuantityPerUnit" varchar(20),
  "UnitPrice" numeric(10, 2),
  "UnitsInStock" integer,
  "UnitsOnOrder" integer
);
INSERT INTO "Customer" VALUES
  ('ALFKI', 'Alfreds Futterkiste', 'Maria Anders', 'Sales Representative', 'Germany'),
  ('ANATR', 'Ana Trujillo Emparedados y helados', 'Ana Trujillo', 'Owner', 'Mexico'),
  ('AROUT', 'Around the Horn', 'Thomas Hardy', 'Sales Representative', 'UK');
INSERT INTO "Product" ("ProductName", "QuantityPerUnit", "UnitPrice", "UnitsInStock", "UnitsOnOrder") VALUES
  ('Chai', '10 boxes x 20 bags', 18.00, 39, 0),
  ('Chang', '24 - 12 oz bottles', 19.00, 17, 40),
  ('Aniseed Syrup', '12 - 550 ml bottles', 10.00, 13, 70);
