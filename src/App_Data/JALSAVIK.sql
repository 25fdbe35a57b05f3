-- Schema of the JALSAVIK database, as SQL Server takes it. The SQLite stand-in in stubs/SqlClient
-- creates a new database from this file.
CREATE TABLE Customers (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    CustomerName NVARCHAR(200),
    CustomerAbbrevation NVARCHAR(50),
    VendorNo NVARCHAR(50),
    TaxId NVARCHAR(50),
    BillToStreet NVARCHAR(200),
    BillToSuburb NVARCHAR(100),
    BillToMunicipality NVARCHAR(100),
    BillToZipCode NVARCHAR(20),
    BillToState NVARCHAR(100),
    BillToCountry NVARCHAR(100),
    ShipToStreet NVARCHAR(200),
    ShipToSuburb NVARCHAR(100),
    ShipToMunicipality NVARCHAR(100),
    ShipToZipCode NVARCHAR(20),
    ShipToState NVARCHAR(100),
    ShipToCountry NVARCHAR(100),
    TermsPayment NVARCHAR(100),
    Currency NVARCHAR(10),
    CreationDate DATETIME,
    ModifiedDate DATETIME
);

CREATE TABLE CustomersBuyers (
    IdBuyer INT IDENTITY(1,1) PRIMARY KEY,
    BuyerName NVARCHAR(200),
    BuyerEmail NVARCHAR(200),
    BuyerPhone NVARCHAR(50),
    IdCustomer INT
);

CREATE TABLE Suppliers (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    SupplierName NVARCHAR(200),
    SupplierAbbrevation NVARCHAR(50),
    TaxId NVARCHAR(50),
    Street NVARCHAR(200),
    Suburb NVARCHAR(100),
    Municipality NVARCHAR(100),
    ZipCode NVARCHAR(20),
    State NVARCHAR(100),
    Country NVARCHAR(100),
    TermsPayment NVARCHAR(100),
    Currency NVARCHAR(10),
    CreationDate DATETIME,
    ModifiedDate DATETIME
);

CREATE TABLE SuppliersSellers (
    IdSeller INT IDENTITY(1,1) PRIMARY KEY,
    SellerName NVARCHAR(200),
    SellerEmail NVARCHAR(200),
    SellerPhone NVARCHAR(50),
    IdSupplier INT
);

CREATE TABLE Materials (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    PartNumber NVARCHAR(100),
    Description NVARCHAR(500),
    Quantity INT,
    Price NVARCHAR(50),
    CreationDate DATETIME,
    ModifiedDate DATETIME
);

CREATE TABLE MaterialsCustomersPrices (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Price NVARCHAR(50),
    IdMaterial INT,
    IdCustomer INT
);

CREATE TABLE MaterialsCustomersPartNumbers (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    PartNumber NVARCHAR(100),
    IdMaterial INT,
    IdCustomer INT
);

CREATE TABLE MaterialsIncome (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    IdMaterial INT,
    PartNumber NVARCHAR(100),
    Description NVARCHAR(500),
    ImportDocType NVARCHAR(100),
    Quantity INT,
    ConditionOfGoods NVARCHAR(100),
    BrandUsed NVARCHAR(100),
    SerialNumber NVARCHAR(100),
    ImportNo NVARCHAR(100),
    LocalNo NVARCHAR(100),
    DateIncomming NVARCHAR(20),
    IdSupplier INT,
    ImportCarrier NVARCHAR(100),
    LocalCarrier NVARCHAR(100),
    AWBTrackingNo NVARCHAR(100),
    BillLadingNo NVARCHAR(100),
    RackLocation NVARCHAR(100),
    CreationDate DATETIME,
    ModifiedDate DATETIME
);

CREATE TABLE MaterialsIncomeRequests (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    RequestNumber NVARCHAR(100),
    IdMaterial INT
);

CREATE TABLE SalesHeader (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    PaymentStatus NVARCHAR(20),
    IdCustomer INT,
    CustomerName NVARCHAR(200),
    DateOfDelivery NVARCHAR(20),
    NetDaysCredit NVARCHAR(10),
    DaysPassed INT,
    RemainingDays INT,
    DatePaymentDue NVARCHAR(20),
    TotalQuoted NVARCHAR(50),
    Tax NVARCHAR(50),
    TotalInvoiced NVARCHAR(50),
    DateBilling NVARCHAR(20),
    TaxIdInvoiced NVARCHAR(50),
    InternalFolioNo NVARCHAR(50),
    PaymentDate NVARCHAR(20),
    MonthDeclarationPeriod NVARCHAR(20),
    InvoicePaymentReceptionFolioID NVARCHAR(50),
    CreationDate DATETIME,
    ModifiedDate DATETIME
);

CREATE TABLE Sales (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    IdSalesHeader INT,
    ImportNo NVARCHAR(100),
    QuotationNo NVARCHAR(100),
    IdMaterial INT,
    PartNumber NVARCHAR(100),
    Quantity INT,
    IdPurchaseOrder INT,
    PurchaseOrder NVARCHAR(100),
    Company NVARCHAR(100),
    RequiredBy NVARCHAR(100),
    UnitaryPrice NVARCHAR(50),
    TotalQuoted NVARCHAR(50),
    Tax FLOAT,
    TotalInvoiced FLOAT,
    ExpensesRecordedForAccounting NVARCHAR(100),
    AmountOfCommissionsToPay NVARCHAR(50),
    SalesmanSalesCommission NVARCHAR(50),
    AdditionalComments NVARCHAR(500),
    IdSupplier INT,
    SupplierName NVARCHAR(200),
    TaxID NVARCHAR(50),
    ConditionOfGoods NVARCHAR(100),
    FractionTariff NVARCHAR(100),
    ImportDocType NVARCHAR(100),
    CommonDescription NVARCHAR(500),
    BrandUsed NVARCHAR(100),
    IdCustomsEntryDocument INT,
    CarrierImport NVARCHAR(100),
    CarrierLocal NVARCHAR(100),
    SerialNo NVARCHAR(100),
    CreationDate DATETIME,
    ModifiedDate DATETIME
);
