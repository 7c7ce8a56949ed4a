-- The rows needed to try every screen: code values, addresses, contacts, employees and a real
-- estate property. No parcels: they are made on the screens.

INSERT INTO ComponentCode (Kind, Code, Description) VALUES
	('ParcelType', 'RES', 'Residential'), ('ParcelType', 'COM', 'Commercial'), ('ParcelType', 'AGR', 'Agricultural'),
	('ParcelStatus', 'ACT', 'Active'), ('ParcelStatus', 'PND', 'Pending'), ('ParcelStatus', 'RET', 'Retired'),
	('Area', 'N', 'North'), ('Area', 'S', 'South'),
	('County', 'SANG', 'Sangamon'), ('County', 'MENA', 'Menard'),
	('SubDivisionCode', 'OAK', 'Oak Hills'), ('SubDivisionCode', 'LAKE', 'Lakeside'),
	('District', 'D1', 'Fire District 1'), ('District', 'D2', 'Fire District 2'), ('District', 'SCH', 'School District'),
	('Zoning', 'R1', 'Single Family'), ('Zoning', 'R2', 'Two Family'), ('Zoning', 'C1', 'Local Business'),
	('LandUseType', 'HOME', 'Dwelling'), ('LandUseType', 'SHOP', 'Retail'), ('LandUseType', 'FARM', 'Farming'),
	('EasementType', 'UTIL', 'Utility'), ('EasementType', 'ACC', 'Access'),
	('NoticeType', 'VIOL', 'Violation'), ('NoticeType', 'HEAR', 'Hearing'),
	('LogType', 'NOTE', 'Note'), ('LogType', 'CHG', 'Change'),
	('FilingType', 'TAX', 'Tax Lien'), ('FilingType', 'MECH', 'Mechanic''s Lien'),
	('FilingStatus', 'FILED', 'Filed'), ('FilingStatus', 'REL', 'Released'),
	('Resolution', 'PAID', 'Paid'), ('Resolution', 'WAIV', 'Waived'),
	('ContactCapacity', 'OWNER', 'Owner'), ('ContactCapacity', 'AGENT', 'Agent'), ('ContactCapacity', 'TENANT', 'Tenant'),
	('PropertyType', 'HOUSE', 'House'), ('PropertyType', 'FARM', 'Farm'), ('PropertyType', 'STORE', 'Store');

INSERT INTO Address (StreetNumber, StreetNumberHigh, StreetDirection, StreetName, StreetType, City, State, Zip) VALUES
	('12', NULL, 'N', 'Main', 'St', 'Springfield', 'IL', '62701'),
	('14', NULL, 'N', 'Main', 'St', 'Springfield', 'IL', '62701'),
	('30', NULL, 'N', 'Main', 'St', 'Springfield', 'IL', '62701'),
	('205', NULL, 'E', 'Oak', 'Ave', 'Springfield', 'IL', '62702'),
	('211', NULL, 'E', 'Oak', 'Ave', 'Springfield', 'IL', '62702');

INSERT INTO Identity (LastName, FirstName) VALUES ('Smith', 'Anna'), ('Jones', 'Robert'), ('Garcia', 'Maria');

INSERT INTO Contact (Identity, City, State, Zip, DayPhone, EveningPhone, Email) VALUES
	(100, 'Springfield', 'IL', '62701', '217-555-0101', '217-555-0201', 'anna.smith@example.com'),
	(101, 'Springfield', 'IL', '62702', '217-555-0102', '217-555-0202', 'robert.jones@example.com'),
	(102, 'Chatham', 'IL', '62629', '217-555-0103', '217-555-0203', 'maria.garcia@example.com');

INSERT INTO Employee (EmployeeID, FirstName, LastName) VALUES ('E100', 'Laura', 'Clerk'), ('E101', 'Peter', 'Assessor');

INSERT INTO RealProperty (PropertyID, PropertyName, PropertyType) VALUES
	('P-1000', 'Main Street Homes', 'HOUSE'), ('P-2000', 'Oak Avenue Shops', 'STORE');
