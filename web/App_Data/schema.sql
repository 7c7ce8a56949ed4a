-- One table per component class, named after the class; a column per property. A column that
-- refers to another component holds its key (for a code, the code itself).

CREATE TABLE ComponentCode (Kind TEXT NOT NULL, Code TEXT NOT NULL, Description TEXT, PRIMARY KEY (Kind, Code));

CREATE TABLE AgencyPageExtension (Module TEXT NOT NULL, Applet TEXT NOT NULL, Page TEXT NOT NULL, ChildMoniker TEXT NOT NULL, ParentProperty TEXT NOT NULL);

CREATE TABLE Parcel (
	ParcelKey INTEGER PRIMARY KEY AUTOINCREMENT, ParcelID TEXT NOT NULL, Version INTEGER NOT NULL, IsCurrent BOOLEAN NOT NULL, ExpireDate DATETIME,
	ParcelName TEXT, ParcelType TEXT, ParcelStatus TEXT, Area TEXT, SubDivisionCode TEXT, Section TEXT, County TEXT, Lot TEXT, Block TEXT,
	Township TEXT, MapNumber TEXT, Range TEXT, AtlasPage TEXT, LotSize TEXT, LotUnitOfMeasure TEXT, LotShape TEXT, LotDepth TEXT,
	LotFrontage TEXT, PlanMedia TEXT, LandPriceType TEXT, CommonElement TEXT, SubDivision TEXT, PropertyNotes TEXT,
	UNIQUE (ParcelID, Version));

CREATE TABLE Address (
	AddressKey INTEGER PRIMARY KEY AUTOINCREMENT, StreetNumber TEXT, StreetNumberHigh TEXT, StreetDirection TEXT, StreetName TEXT,
	StreetType TEXT, City TEXT, State TEXT, Zip TEXT);

CREATE TABLE AddressParcelLink (Address INTEGER NOT NULL, Parcel INTEGER NOT NULL, PRIMARY KEY (Address, Parcel));

CREATE TABLE Identity (IdentityKey INTEGER PRIMARY KEY AUTOINCREMENT, LastName TEXT, FirstName TEXT);

CREATE TABLE Contact (
	ContactKey INTEGER PRIMARY KEY AUTOINCREMENT, Identity INTEGER, City TEXT, State TEXT, Zip TEXT, DayPhone TEXT, EveningPhone TEXT, Email TEXT);

CREATE TABLE Employee (EmployeeID TEXT PRIMARY KEY, FirstName TEXT, LastName TEXT);

CREATE TABLE ParcelContactLink (
	LinkKey INTEGER PRIMARY KEY AUTOINCREMENT, ParcelKey INTEGER NOT NULL, ContactKey INTEGER NOT NULL, IsPrimaryOwner BOOLEAN NOT NULL,
	OwnFromDate DATETIME, OwnToDate DATETIME, OwnPercent REAL, ContactCapacity TEXT);

CREATE TABLE ParcelHierarchy (ParcelHierarchyKey INTEGER PRIMARY KEY AUTOINCREMENT, ParentParcel INTEGER NOT NULL, ChildParcel INTEGER NOT NULL);

CREATE TABLE ParcelLien (
	LienKey INTEGER PRIMARY KEY AUTOINCREMENT, Parcel INTEGER NOT NULL, FilingNumber TEXT, FilingStatus TEXT, FilingType TEXT,
	FiledLocation TEXT, FiledBy TEXT, FiledDateTime DATETIME, Amount NUMERIC, Grantee TEXT, Grantor TEXT, Resolution TEXT,
	ResolvedBy TEXT, ResolvedDateTime DATETIME, UpdatedDateTime DATETIME, HoldNumber TEXT, ServiceAuthorizedBy TEXT, Comments TEXT);

CREATE TABLE ParcelImperviousArea (
	ParcelImperviousAreaKey INTEGER PRIMARY KEY AUTOINCREMENT, Parcel INTEGER NOT NULL, EffectiveDate DATETIME, ImperviousAreaValue INTEGER);

CREATE TABLE ParcelDistrict (ParcelDistrictKey INTEGER PRIMARY KEY AUTOINCREMENT, Parcel INTEGER NOT NULL, District TEXT);
CREATE TABLE ParcelZone (ParcelZoneKey INTEGER PRIMARY KEY AUTOINCREMENT, Parcel INTEGER NOT NULL, Zoning TEXT);
CREATE TABLE ParcelNotice (ParcelNoticeKey INTEGER PRIMARY KEY AUTOINCREMENT, Parcel INTEGER NOT NULL, Type TEXT, Comments TEXT);
CREATE TABLE ParcelLandUse (ParcelLandUseKey INTEGER PRIMARY KEY AUTOINCREMENT, Parcel INTEGER NOT NULL, LandUseType TEXT);
CREATE TABLE ParcelEasement (ParcelEasementKey INTEGER PRIMARY KEY AUTOINCREMENT, Parcel INTEGER NOT NULL, Type TEXT, Description TEXT);
CREATE TABLE ParcelLog (ParcelLogKey INTEGER PRIMARY KEY AUTOINCREMENT, ParcelKey INTEGER NOT NULL, Type TEXT, LogDate DATETIME, Comments TEXT);

CREATE TABLE Attachment (AttachmentKey INTEGER PRIMARY KEY AUTOINCREMENT, FileName TEXT, Description TEXT);
CREATE TABLE ParcelAttachment (ParcelAttachmentKey INTEGER PRIMARY KEY AUTOINCREMENT, Parcel INTEGER NOT NULL, Attachment INTEGER);

CREATE TABLE RealProperty (PropertyKey INTEGER PRIMARY KEY AUTOINCREMENT, PropertyID TEXT NOT NULL UNIQUE, PropertyName TEXT, PropertyType TEXT);
CREATE TABLE Property_Parcel (Parcel INTEGER NOT NULL, PropertyKey INTEGER NOT NULL, PRIMARY KEY (Parcel, PropertyKey));

-- Keys start at 100: the screens take a key of 1 or less for "nothing selected" or "not saved".
INSERT INTO sqlite_sequence (name, seq) SELECT name, 99 FROM sqlite_master WHERE type = 'table' AND sql LIKE '%AUTOINCREMENT%';
