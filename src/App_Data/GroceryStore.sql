-- GroceryStore schema (T-SQL). The SQL Server stand-in (stubs/SqlServer) runs it once, batch by batch (GO), on first start.

-- ==== section A: catalog (categories, product master, variants, vendor products, pincodes) ====

CREATE TABLE Product_Category (
    Pro_CatId INT IDENTITY(1,1) PRIMARY KEY,
    Pro_CategorytName NVARCHAR(100) NOT NULL,
    Pro_Cat_Type NVARCHAR(100) NULL,
    Pro_Image NVARCHAR(300) NULL,
    Pro_Cat_Comment NVARCHAR(500) NULL,
    Pro_Status BIT NOT NULL DEFAULT 1,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE Sub_Product_Category (
    Sub_Pro_CatId INT IDENTITY(1,1) PRIMARY KEY,
    Pro_CatId INT NOT NULL,
    Sub_Pro_CategorytName NVARCHAR(100) NOT NULL,
    Sub_Pro_Type NVARCHAR(100) NULL,
    Sub_Pro_Image NVARCHAR(300) NULL DEFAULT 'SubCategory.aspx',
    Sub_Pro_Status BIT NOT NULL DEFAULT 1,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE SubSub_Product_Category (
    SubSub_Pro_CatId INT IDENTITY(1,1) PRIMARY KEY,
    Pro_CatId INT NOT NULL,
    Sub_Pro_CatId INT NOT NULL,
    SubSub_Pro_CategorytName NVARCHAR(100) NOT NULL,
    SubSub_Pro_Type NVARCHAR(100) NULL,
    SubSub_Pro_Image NVARCHAR(300) NULL DEFAULT 'Categories.aspx',
    SubSub_Pro_Status BIT NOT NULL DEFAULT 1,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE tbl_Variant (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Variant NVARCHAR(100) NOT NULL
)
GO
CREATE TABLE tbl_Variant_Unit (
    UId INT IDENTITY(1,1) PRIMARY KEY,
    Id INT NOT NULL,
    Unitname NVARCHAR(50) NOT NULL
)
GO
-- The variants and units the admin's product form offers (Admin/AddProduct); no page keeps them.
INSERT INTO tbl_Variant (Variant) VALUES ('Weight');
INSERT INTO tbl_Variant (Variant) VALUES ('Volume');
INSERT INTO tbl_Variant (Variant) VALUES ('Count');
INSERT INTO tbl_Variant_Unit (Id, Unitname) VALUES (1, 'g');
INSERT INTO tbl_Variant_Unit (Id, Unitname) VALUES (1, 'kg');
INSERT INTO tbl_Variant_Unit (Id, Unitname) VALUES (2, 'ml');
INSERT INTO tbl_Variant_Unit (Id, Unitname) VALUES (2, 'L');
INSERT INTO tbl_Variant_Unit (Id, Unitname) VALUES (3, 'piece');
INSERT INTO tbl_Variant_Unit (Id, Unitname) VALUES (3, 'pack');
GO
CREATE TABLE tbl_ProductDetail_Master_Test (
    ProductId INT IDENTITY(1,1) PRIMARY KEY,
    Pro_CatId INT NULL,
    Sub_Pro_CatId INT NULL,
    SubSub_Pro_CatId INT NULL,
    Pro_CategorytName NVARCHAR(100) NULL,
    Sub_Pro_CategorytName NVARCHAR(100) NULL,
    SubSub_Pro_CategorytName NVARCHAR(100) NULL,
    ProductName NVARCHAR(200) NOT NULL,
    Description NVARCHAR(4000) NULL,
    Manufacturer NVARCHAR(100) NULL,
    ModelNo NVARCHAR(100) NULL,
    Price_MRP DECIMAL(18,2) NULL,
    Comment NVARCHAR(500) NULL,
    txtFeatures_Title1 NVARCHAR(200) NULL,
    txtFeatures_Desc1 NVARCHAR(4000) NULL,
    SKU NVARCHAR(50) NULL,
    txtVariant_Name NVARCHAR(100) NULL,
    txtVariant_Value NVARCHAR(100) NULL,
    txtVariant_Unit NVARCHAR(50) NULL,
    txtImage1_Url NVARCHAR(1000) NULL,
    txtImage2_Url NVARCHAR(1000) NULL,
    Product_Status BIT NOT NULL DEFAULT 1,
    AdminId INT NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE Vendor_Product_Master (
    Vendor_Product_Id INT IDENTITY(1,1) PRIMARY KEY,
    ProductId INT NOT NULL,
    VendorId INT NOT NULL,
    ProductName NVARCHAR(200) NULL,
    Pro_CategorytName NVARCHAR(100) NULL,
    Sub_Pro_CategorytName NVARCHAR(100) NULL,
    SubSub_Pro_CategorytName NVARCHAR(100) NULL,
    txtVariant_Name NVARCHAR(100) NULL,
    txtVariant_Unit NVARCHAR(50) NULL,
    txtVariant_Value NVARCHAR(100) NULL,
    Manufacturer NVARCHAR(100) NULL,
    MRP DECIMAL(18,2) NULL,
    Product_Discount DECIMAL(18,2) NOT NULL DEFAULT 0,
    selling_Price DECIMAL(18,2) NOT NULL DEFAULT 0,
    Stock_Qty NVARCHAR(50) NULL,
    Unit_Key NVARCHAR(50) NULL,
    Unit_ValuesCost NVARCHAR(50) NULL,
    Comment NVARCHAR(500) NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE PincodeDetails (
    Pincode NVARCHAR(10) NOT NULL,
    Area NVARCHAR(100) NULL,
    City NVARCHAR(100) NULL,
    State NVARCHAR(100) NULL
)
GO
CREATE TABLE tbl_Coupon (
    CouponId INT IDENTITY(1,1) PRIMARY KEY,
    AdminId INT NOT NULL,
    CouponCode NVARCHAR(100) NOT NULL,
    Comment NVARCHAR(500) NULL,
    Amount INT NOT NULL,
    Use_Count INT NOT NULL,
    Coupon_Type NVARCHAR(50) NULL,
    Start_Date DATETIME NOT NULL,
    End_Date DATETIME NOT NULL,
    Coupon_Status NVARCHAR(50) NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE tbl_Invite_Friend (
    InviteId INT IDENTITY(1,1) PRIMARY KEY,
    FullName NVARCHAR(100) NOT NULL,
    Email NVARCHAR(200) NOT NULL,
    FriendName NVARCHAR(100) NOT NULL,
    FriendEmail NVARCHAR(200) NOT NULL,
    Personal_Message NVARCHAR(4000) NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE tbl_Admin (
    AdminId INT IDENTITY(1,1) PRIMARY KEY,
    FullName NVARCHAR(100) NOT NULL,
    LoginId NVARCHAR(100) NOT NULL,
    Email NVARCHAR(200) NULL,
    Password NVARCHAR(100) NOT NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
INSERT INTO tbl_Admin (FullName, LoginId, Email, Password) VALUES ('Administrator', 'admin', 'admin@grocerystore.local', 'admin123')
GO

-- ==== end of section A ====

-- ==== section B: people, plans, offers, orders, payments, logging ====

-- Customers. Cust_Password is stored as the pages pass it; Cust_UserId is the e-mail.
CREATE TABLE tbl_Customer_Profile (
    Cust_Id INT IDENTITY(1,1) PRIMARY KEY,
    Cust_UserId NVARCHAR(200) NOT NULL,
    Cust_First_Name NVARCHAR(100) NULL,
    Cust_Last_Name NVARCHAR(100) NULL,
    Cust_Email NVARCHAR(200) NOT NULL,
    Cust_Password NVARCHAR(100) NOT NULL,
    Cust_Phone_Number NVARCHAR(20) NULL,
    Cust_Alternate_Mobile NVARCHAR(20) NULL,
    Cust_City NVARCHAR(100) NULL,
    Cust_Pincode NVARCHAR(10) NULL,
    Cust_Token NVARCHAR(100) NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
-- The customers' phones, as the order pages' given SQL reads them (dbo.tbl_phone).
CREATE VIEW tbl_phone AS SELECT Cust_Id, Cust_Phone_Number, Cust_Alternate_Mobile FROM tbl_Customer_Profile
GO
CREATE TABLE tbl_Address (
    Cust_Add_ID INT IDENTITY(1,1) PRIMARY KEY,
    Cust_Id INT NOT NULL,
    Cust_Address_1 NVARCHAR(200) NULL,
    Cust_Address_2 NVARCHAR(200) NULL,
    Cust_Address_3 NVARCHAR(200) NULL,
    Cust_Add_Type NVARCHAR(100) NULL,
    Cust_City NVARCHAR(100) NULL,
    Cust_State NVARCHAR(100) NULL,
    Cust_Country NVARCHAR(100) NULL,
    Cust_Zip NVARCHAR(10) NULL,
    Last_Updated_Date DATETIME DEFAULT GETDATE()
)
GO
-- Vendors. Ven_Active turns 1 when the mailed activation code (Ven_Activation_Code) comes back.
CREATE TABLE tbl_Vendor_Profile (
    VendorId INT IDENTITY(1,1) PRIMARY KEY,
    Ven_First_Name NVARCHAR(100) NULL,
    Ven_Last_Name NVARCHAR(100) NULL,
    Ven_Email NVARCHAR(200) NOT NULL,
    Ven_Password NVARCHAR(100) NOT NULL,
    Ven_Mobile_1 NVARCHAR(20) NULL,
    Ven_Mobile_2 NVARCHAR(20) NULL,
    Ven_Fax NVARCHAR(20) NULL,
    Ven_Website NVARCHAR(200) NULL,
    Ven_Logo NVARCHAR(500) NULL,
    Ven_City NVARCHAR(100) NULL,
    Ven_State NVARCHAR(100) NULL,
    Ven_Business_Type NVARCHAR(100) NULL,
    Ven_Activation_Code NVARCHAR(100) NULL,
    Ven_Active BIT NOT NULL DEFAULT 0,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
-- One address per vendor; Ven_Pincode is where the vendor delivers (vendor matching, WebApplication3/bl.cs).
CREATE TABLE tbl_Vendor_Address (
    VendorId INT NOT NULL PRIMARY KEY,
    Ven_Address_1 NVARCHAR(200) NULL,
    Ven_Address_2 NVARCHAR(200) NULL,
    Ven_Address_3 NVARCHAR(200) NULL,
    Ven_City NVARCHAR(100) NULL,
    Ven_Pincode INT NULL,
    Ven_State NVARCHAR(100) NULL,
    Ven_Country NVARCHAR(100) NULL,
    Last_Updated_Date DATETIME DEFAULT GETDATE()
)
GO
-- Vendor plans kept by the admin (Admin/CreatePlans).
CREATE TABLE tbl_Plans (
    Plan_ID INT IDENTITY(1,1) PRIMARY KEY,
    Plan_Name NVARCHAR(100) NOT NULL,
    Plan_Price DECIMAL(18,2) NOT NULL,
    Plan_Commission DECIMAL(18,2) NULL,
    Plan_Validity NVARCHAR(50) NULL,
    Subscription_Type NVARCHAR(50) NULL,
    Created_By INT NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
-- A vendor's plan purchases; the newest row (highest Sub_Id) holds the current balance.
CREATE TABLE tbl_Vendor_Subscription (
    Sub_Id INT IDENTITY(1,1) PRIMARY KEY,
    VendorId INT NOT NULL,
    Plan_ID INT NOT NULL,
    Plan_Name NVARCHAR(100) NULL,
    Plan_Amount DECIMAL(18,2) NULL,
    Plan_Commission DECIMAL(18,2) NULL,
    Start_Date DATETIME DEFAULT GETDATE(),
    Balance_Amount DECIMAL(18,2) NOT NULL DEFAULT 0
)
GO
-- Payment gateway results, for plans (Payer_Id = VendorId, Ref_Id = Plan_ID) and orders (Payer_Id = Cust_Id, Ref_Id = Cust_Add_ID).
CREATE TABLE tbl_Payment_Transaction (
    Trans_Id INT IDENTITY(1,1) PRIMARY KEY,
    Mer_Txn NVARCHAR(50) NULL,
    Mmp_Txn NVARCHAR(50) NULL,
    Amount DECIMAL(18,2) NULL,
    Bank_Name NVARCHAR(100) NULL,
    Bank_Txn NVARCHAR(100) NULL,
    Card_Number NVARCHAR(50) NULL,
    Txn_Date NVARCHAR(50) NULL,
    Payer_Id INT NULL,
    First_Name NVARCHAR(100) NULL,
    Payer_Name NVARCHAR(200) NULL,
    Mobile NVARCHAR(20) NULL,
    Ref_Id INT NULL,
    Txn_Status NVARCHAR(20) NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
-- Vendors' basket offers: Offer_Price = Basket_Total - Basket_Discount.
CREATE TABLE tbl_Basket_Offer (
    BasketId INT IDENTITY(1,1) PRIMARY KEY,
    VendorId INT NOT NULL,
    BasketName NVARCHAR(200) NOT NULL,
    Basket_Total DECIMAL(18,2) NOT NULL,
    Basket_Discount DECIMAL(18,2) NOT NULL DEFAULT 0,
    Discount_Percent DECIMAL(18,2) NOT NULL DEFAULT 0,
    Offer_Price DECIMAL(18,2) NOT NULL,
    Created_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE tbl_Basket_Offer_Product (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    BasketId INT NOT NULL,
    ProductId INT NOT NULL,
    Quantity INT NOT NULL,
    Unit_Price DECIMAL(18,2) NULL,
    Selling_Price DECIMAL(18,2) NULL
)
GO
-- Orders, one per vendor: Basket_Product is 'Products' (cart lines) or 'Basket' (basket offers); VendorId is set on the
-- master and on each detail line. Selling_Price is the line total.
CREATE TABLE tbl_Order_Master (
    OrderId INT IDENTITY(1,1) PRIMARY KEY,
    Cust_ID INT NOT NULL,
    Cust_Add_ID INT NULL,
    VendorId INT NULL,
    Basket_Product NVARCHAR(20) NOT NULL,
    Order_Total DECIMAL(18,2) NOT NULL DEFAULT 0,
    Order_Status NVARCHAR(50) NULL,
    Order_Date DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE tbl_OrderProduct_Details (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    OrderId INT NOT NULL,
    ProductId INT NOT NULL,
    ProductName NVARCHAR(200) NULL,
    VendorId INT NULL,
    Quantity INT NOT NULL,
    MRP DECIMAL(18,2) NULL,
    Discount DECIMAL(18,2) NULL,
    Selling_Price DECIMAL(18,2) NULL,
    Cust_Add_ID INT NULL
)
GO
CREATE TABLE tbl_BasketOrderProduct_Details (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    OrderId INT NOT NULL,
    BasketId INT NOT NULL,
    BasketName NVARCHAR(200) NULL,
    VendorId INT NULL,
    Quantity INT NOT NULL,
    Selling_Price DECIMAL(18,2) NULL,
    Cust_Add_ID INT NULL
)
GO
CREATE TABLE tbl_ExceptionLogging (
    Logid INT IDENTITY(1,1) PRIMARY KEY,
    ExceptionMsg NVARCHAR(4000) NULL,
    ErrorPage NVARCHAR(1000) NULL,
    ErrorMethod NVARCHAR(200) NULL,
    ExceptionType NVARCHAR(200) NULL,
    ExceptionURL NVARCHAR(1000) NULL,
    ExceptionSource NVARCHAR(4000) NULL,
    CustId INT NULL,
    VendorId INT NULL,
    AdminId INT NULL,
    Logdate DATETIME NULL
)
GO
CREATE PROCEDURE sp_ExceptionLogging @ErrorDesc NVARCHAR(MAX), @ErrorPage VARCHAR(1000), @ErrorMethod VARCHAR(200), @ExceptionType NVARCHAR(200), @ExceptionURL NVARCHAR(1000), @ExceptionSource NVARCHAR(MAX), @CustId INT, @VendorId INT, @adminId INT
AS
INSERT INTO tbl_ExceptionLogging (ExceptionMsg, ErrorPage, ErrorMethod, ExceptionType, ExceptionURL, ExceptionSource, CustId, VendorId, AdminId, Logdate)
VALUES (@ErrorDesc, @ErrorPage, @ErrorMethod, @ExceptionType, @ExceptionURL, @ExceptionSource, @CustId, @VendorId, @adminId, GETDATE())
GO

-- ==== end of section B ====
