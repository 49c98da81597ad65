-- Schema and seed of the commerce runtime stand-in's database (profiles, baskets, resources) and of the
-- tables that the site reads through the SQL Server stand-in.
CREATE TABLE Resources (resource TEXT, property TEXT, value TEXT);
CREATE TABLE SiteResources (site TEXT PRIMARY KEY, global TEXT);
CREATE TABLE UserObject ("GeneralInfo.user_id" TEXT PRIMARY KEY, "GeneralInfo.logon_name" TEXT UNIQUE,
	"GeneralInfo.user_security_password" TEXT, "GeneralInfo.first_name" TEXT, "GeneralInfo.last_name" TEXT,
	"GeneralInfo.tel_number" TEXT, "GeneralInfo.email_address" TEXT, "GeneralInfo.address_list" TEXT, "AccountInfo.employee_id" TEXT);
CREATE TABLE Address ("GeneralInfo.address_id" TEXT PRIMARY KEY, "GeneralInfo.address_name" TEXT,
	"GeneralInfo.first_name" TEXT, "GeneralInfo.last_name" TEXT, "GeneralInfo.address_line1" TEXT,
	"GeneralInfo.city" TEXT, "GeneralInfo.region_code" TEXT, "GeneralInfo.postal_code" TEXT, "GeneralInfo.country_code" TEXT);
CREATE TABLE Baskets (user_id TEXT PRIMARY KEY, billing_address TEXT);
CREATE TABLE LineItems (user_id TEXT, idx INTEGER, product TEXT, shipping_address TEXT);
CREATE TABLE EncryptionKeys (EncryptionKey VARCHAR(50), ArchiveDate DATETIME);
CREATE TABLE ShippingRates (UpTo REAL, Charge REAL);

INSERT INTO Resources VALUES
	('Biz Data Service', 's_BizDataStoreConnectionString', 'Provider=SQLOLEDB;Data Source=127.0.0.1,14330;User ID=dranolix;Password=dranolix'),
	('CS Authentication(AuthSession)', 's_AuthManager_EncryptionKey', 'cDkJ3v2mQf8LxR1tZ0wYhA5sUe7bN4gK');
INSERT INTO SiteResources VALUES ('Site CS Authentication', 'CS Authentication(AuthSession)');
INSERT INTO UserObject VALUES
	('6f1c2a10-0d3e-4b8e-9a51-3c7d2e4f5a01', 'john', 'shopper-pw', 'John', 'Carter', '555-0101', 'john@example.com', NULL, NULL),
	('6f1c2a10-0d3e-4b8e-9a51-3c7d2e4f5a02', 'joanna', 'csr-pw', 'Joanna', 'Reyes', '555-0102', 'joanna@example.com', NULL, 'E100'),
	('6f1c2a10-0d3e-4b8e-9a51-3c7d2e4f5a03', 'darcy', 'darcy-pw', 'D''Arcy', 'Quinn', '555-0103', 'darcy@example.com', NULL, NULL);
INSERT INTO Baskets VALUES ('6f1c2a10-0d3e-4b8e-9a51-3c7d2e4f5a01', NULL);
INSERT INTO LineItems VALUES
	('6f1c2a10-0d3e-4b8e-9a51-3c7d2e4f5a01', 0, 'Drain opener', NULL),
	('6f1c2a10-0d3e-4b8e-9a51-3c7d2e4f5a01', 1, 'Plunger', NULL);
INSERT INTO EncryptionKeys VALUES ('Hq7Wm2Xc9Lp4Tz6Rb1Nv8Ks3Dj5Fg0Ye', '2026-01-15 09:30:00');
INSERT INTO ShippingRates VALUES (50, 5.95), (100, 9.95);
