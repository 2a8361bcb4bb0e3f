-- Tables of the site, for MariaDB (standing in for SQL Server). One section an area; loaded
-- first by scripts/start.sh, before the procedure files. IF NOT EXISTS keeps the data of an
-- existing database when the site is started again without --fresh.

-- ===== Foundation: users, groups, forms, rights, error log =====
CREATE TABLE IF NOT EXISTS tbl_M_UserGroup (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserGroupName VARCHAR(100) NOT NULL,
  Remarks VARCHAR(500),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_User (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(100) NOT NULL,
  Password VARCHAR(100) NOT NULL,
  UserGroupId INT,
  UserImage VARCHAR(500) NOT NULL DEFAULT '',
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_Forms (
  FormID INT AUTO_INCREMENT PRIMARY KEY,
  FormName VARCHAR(100) NOT NULL,
  Category VARCHAR(50) NOT NULL,
  URL VARCHAR(200) NOT NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1
);
-- One row a form that rights are given for (id is the form's FormID), as the given query of
-- clsMasters.fncGetUserPermissionRights lists them; each group's rights: tbl_T_UserGroupRights.
CREATE TABLE IF NOT EXISTS tbl_T_UserRights (
  SNo INT AUTO_INCREMENT PRIMARY KEY,
  id INT NOT NULL,
  FormName VARCHAR(100),
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY ux_rights (id)
);
CREATE TABLE IF NOT EXISTS tbl_ErrorLog (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  FormName VARCHAR(200), MethodName VARCHAR(200), Error TEXT,
  LogDate DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- ===== Masters =====
-- Master lists. Every column but Id may be left out on insert (other areas' tests insert
-- minimal rows). Children point at their parents by Id. IsActive = 0 is a deleted row
-- (the dashboard counts IsActive = 1).
CREATE TABLE IF NOT EXISTS tbl_M_Department (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DepartmentCode VARCHAR(50), DepartmentName VARCHAR(200),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_Location (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  LocationCode VARCHAR(50), LocationName VARCHAR(200),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_Block (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BlockCode VARCHAR(50), BlockName VARCHAR(200), LocationId INT,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_Floor (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  FloorCode VARCHAR(50), FloorName VARCHAR(200), LocationId INT, BlockId INT,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_Room (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RoomCode VARCHAR(50), RoomName VARCHAR(200), LocationId INT, BlockId INT, FloorId INT,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
-- A cubical has no code of its own: the page keys it by Id.
CREATE TABLE IF NOT EXISTS tbl_M_Cubical (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CubicalName VARCHAR(200), Remarks VARCHAR(500),
  LocationId INT, BlockId INT, FloorId INT, RoomId INT,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_Brand (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BrandCode VARCHAR(50), BrandName VARCHAR(200),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
-- Name mirrors CategoryName (frmSubCategoryMaster selects Name FROM tbl_M_Category).
CREATE TABLE IF NOT EXISTS tbl_M_Category (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CategoryCode VARCHAR(50), CategoryName VARCHAR(200), ShortCode VARCHAR(50),
  Name VARCHAR(200) AS (CategoryName) VIRTUAL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_SubCategory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SubCategoryCode VARCHAR(50), SubCategoryName VARCHAR(200), CategoryId INT,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_Class (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ClassCode VARCHAR(50), ClassName VARCHAR(200), SubCategoryId INT,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
CREATE TABLE IF NOT EXISTS tbl_M_Vendor (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  VendorCode VARCHAR(50), VendorName VARCHAR(200),
  Address VARCHAR(500), City VARCHAR(100), State VARCHAR(100), Country VARCHAR(100),
  PostalCode VARCHAR(20), Email VARCHAR(200), MobileNo VARCHAR(50), GSTIN VARCHAR(50),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
-- EmployeeName is FirstName + ' ' + LastName (sp_SaveEmployee keeps it so).
CREATE TABLE IF NOT EXISTS tbl_M_Employee (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  EmployeeCode VARCHAR(50), EmployeeName VARCHAR(200),
  FirstName VARCHAR(100), LastName VARCHAR(100), DepartmentId INT, Designation VARCHAR(100),
  Email VARCHAR(200), ContactNumber VARCHAR(50),
  LocationId INT, BlockId INT, FloorId INT, RoomId INT, CubicalId INT,
  LicenseNo VARCHAR(100), LicenseImage LONGBLOB,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME
);
-- Lookup lists of sp_LoadDataforAsset_LoadData without pages of their own (rows in 10_Masters.sql).
CREATE TABLE IF NOT EXISTS tbl_M_AssetStatus (
  Id INT PRIMARY KEY,
  StatusName VARCHAR(100) NOT NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS tbl_M_Printer (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PrintCode VARCHAR(50), PrinterName VARCHAR(200),
  IsActive TINYINT(1) NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS tbl_M_Template (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  TemplateCode VARCHAR(100),
  IsActive TINYINT(1) NOT NULL DEFAULT 1
);

-- ===== Assets =====
-- One row an asset. Every column but AssetCode is NULL-able or defaulted. The *Id columns hold
-- the Id of the master row (tbl_M_Department, tbl_M_Category, ...). AssetName is the asset's
-- name; Description (the name the given SQL reads) always equals it. isAssigned is 1/0 (the
-- dashboard counts it); procedures that hand it to code comparing with "Y" return
-- IF(isAssigned = 1, 'Y', 'N'). Flags Warranty, WarrantyCaution, AMC, ComprehensiveAMC are 1/0.
CREATE TABLE IF NOT EXISTS tbl_M_Asset (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50) NOT NULL,
  AssetName VARCHAR(500),
  Description VARCHAR(500) AS (AssetName) VIRTUAL,
  ClassId INT, CategoryId INT, SubCategoryId INT, DepartmentId INT, EmployeeId INT,
  LocationId INT, BlockId INT, FloorId INT, RoomId INT, CubicalId INT,
  BrandId INT, VendorId INT, StatusId INT,
  Model VARCHAR(200), SerialNo VARCHAR(200), DateAcquired DATE,
  Unit VARCHAR(50), UnitPrice DECIMAL(18,2) DEFAULT 0, PurchasePrice DECIMAL(18,2) DEFAULT 0,
  Warranty TINYINT(1) NOT NULL DEFAULT 0, WarrantyStartDate DATE, WarrantyEndDate DATE,
  WarrantyCaution TINYINT(1) NOT NULL DEFAULT 0,
  AMC TINYINT(1) NOT NULL DEFAULT 0, AMCVendorId INT, AMCStartDate DATE, AMCEndDate DATE,
  AMCAmount DECIMAL(18,2) DEFAULT 0, ComprehensiveAMC TINYINT(1) NOT NULL DEFAULT 0,
  DepreciationMethod VARCHAR(100), TotalCost DECIMAL(18,2) DEFAULT 0, UsefulLife INT DEFAULT 0,
  SalvageValue DECIMAL(18,2) DEFAULT 0, DepreciationRate DECIMAL(18,4) DEFAULT 0,
  AssetImage LONGBLOB,
  isAssigned TINYINT(1) NOT NULL DEFAULT 0,
  AssetVerification CHAR(1) NOT NULL DEFAULT 'N',
  Task VARCHAR(100),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME,
  UNIQUE KEY ux_asset_code (AssetCode)
);
-- Up to five documents an asset: FileContent is the saved file's full path.
CREATE TABLE IF NOT EXISTS tbl_M_AssetDocument (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50) NOT NULL,
  DocumentName VARCHAR(200),
  FileContent VARCHAR(1000),
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Images uploaded on frmAssetImage: ImageUrl is the site-relative path of the file.
CREATE TABLE IF NOT EXISTS tbl_M_AssetImage (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50) NOT NULL,
  ImageUrl VARCHAR(1000),
  Remarks VARCHAR(500),
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Label print jobs: a row waits (PrintStatus 'N') for the printing side to pick it up.
CREATE TABLE IF NOT EXISTS tbl_T_PRNPrint (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PRN TEXT,
  PrinterName VARCHAR(200),
  PrintStatus CHAR(1) NOT NULL DEFAULT 'N',
  CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Service history of an asset (frmServiceHistory).
CREATE TABLE IF NOT EXISTS tbl_T_ServiceHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50), Description VARCHAR(500), MachineName VARCHAR(200), MachineNo VARCHAR(100),
  Category VARCHAR(200), DateOfBreakdown VARCHAR(50), DetailsOfBreakdown VARCHAR(1000),
  CorrectiveAction VARCHAR(1000), DateOnCompletion VARCHAR(50), PartsReplaced VARCHAR(1000),
  StopHrs VARCHAR(50), Signature VARCHAR(200), Remarks VARCHAR(1000),
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- ===== Asset tasks, transfer, requests =====
-- Assets verified on frmAssetVerification (the asset's AssetVerification becomes 'Y').
CREATE TABLE IF NOT EXISTS tbl_T_AssetVerification (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Task VARCHAR(100), LocationId INT, AssetCode VARCHAR(50), Description VARCHAR(500),
  VerifiedBy VARCHAR(100), VerifiedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Transfers of frmAssetTransfer: the place an asset was moved to (the asset row is updated too).
CREATE TABLE IF NOT EXISTS tbl_T_AssetTransfer (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50), DepartmentId INT, EmployeeId INT,
  LocationId INT, BlockId INT, FloorId INT, RoomId INT, CubicalId INT,
  FromLocationId INT, AssignedDate DATE, AssignedBy INT, Comments VARCHAR(1000),
  Status INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Requests of frmAssetRequest. RequestStatus: Pending, Accepted or Rejected (AssetRequestApproval).
-- EmailStatus 'N' until the request mail is sent; ApproveStatus 'N' once accepted, until the
-- approval mail is sent ('Y'); NULL while pending or rejected.
CREATE TABLE IF NOT EXISTS tblAssetRequest (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RequestId VARCHAR(50) NOT NULL,
  AssetName VARCHAR(500), AssetBrand VARCHAR(200), RequestBy VARCHAR(200),
  RequestDepartment VARCHAR(200), RequestQty INT DEFAULT 0, Remarks VARCHAR(1000),
  RequestDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  RequestStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  ApproveStatus CHAR(1), ApprovedDate DATETIME,
  EmailStatus CHAR(1) NOT NULL DEFAULT 'N',
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- ===== Asset management =====
-- Assignments of frmAssetAssign (and the audit's moves). Ids of the master rows. Status 1 is the
-- asset's current assignment; 0 once handed over or replaced by a move. EmailStatus 'N' until the
-- assignment mail is sent.
CREATE TABLE IF NOT EXISTS tbl_T_AssetAssigning (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50) NOT NULL,
  Department INT, Employee INT, Location INT, Block INT, Floor INT, Room INT, Cubical INT,
  AssignedDate DATE, AssignedBy INT, AssignedDueDate DATE, Comments VARCHAR(1000), SerialNo VARCHAR(200),
  Status TINYINT(1) NOT NULL DEFAULT 1,
  EmailStatus CHAR(1) NOT NULL DEFAULT 'N',
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME,
  KEY ix_assigning_asset (AssetCode)
);
-- An assigned asset moved elsewhere from frmAssetAudit: AssignId is the assignment it moved to.
CREATE TABLE IF NOT EXISTS tbl_T_AssetMovement (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50) NOT NULL, AssignId INT, FromAssignId INT,
  FromLocation INT, ToLocation INT,
  Status TINYINT(1) NOT NULL DEFAULT 1,
  MovedBy VARCHAR(100), MovedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- One row an asset handed back on frmAssetHandOver; Status is the tbl_M_AssetStatus Id chosen
-- (0: none). FileContent is the saved document's path.
CREATE TABLE IF NOT EXISTS tbl_T_AssetHandOver (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee INT, ApprovedBy INT, AssetCode VARCHAR(50), isReturned TINYINT(1) NOT NULL DEFAULT 1,
  Status INT NOT NULL DEFAULT 0, HandOverDate DATE, Remarks VARCHAR(1000), FileContent VARCHAR(1000),
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Disposals of frmAssetDisposal. Saving one sets the asset's StatusId to 4 (Disposed) and keeps
-- the former one in PrevStatusId; ApprovalStatus: Pending, then Approved or Reverted
-- (frmAssetDisposalAprovalList; a revert gives the asset its former status back). Name is the
-- asset's name, Description the remarks, DisposedBy a tbl_M_User Id. EmailStatus 'N' until mailed.
CREATE TABLE IF NOT EXISTS tbl_T_AssetDisposal (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50) NOT NULL, Name VARCHAR(500),
  DisposedBy INT, DisposedDate DATE, DisposedPrice DECIMAL(18,2) DEFAULT 0,
  Description VARCHAR(1000), FileContent VARCHAR(1000), PrevStatusId INT,
  ApprovalStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  ApprovedBy VARCHAR(100), ApprovedDate DATETIME, Action VARCHAR(500),
  EmailStatus CHAR(1) NOT NULL DEFAULT 'N',
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Audits of frmAssetAudit: one row an asset of the list, Scan 'Y' when it was found.
-- AssetAuditId is the audit's code (AUD + 6 digits), shared by the rows of one save.
CREATE TABLE IF NOT EXISTS tbl_T_AssetAudit (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetAuditId VARCHAR(50) NOT NULL, Method VARCHAR(20),
  AssetCode VARCHAR(50), Scan CHAR(1) NOT NULL DEFAULT 'N',
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- ===== Purchase =====
-- Goods receipts (frmGRN, frmGRNNew, frmGRNAssetCreation). A GRN is 'Pending' while its lines are
-- added and 'Completed' once its assets are made (one asset a unit, code GRNNo-nnn). Source 'Web':
-- started on the GRN pages (which continue it); 'Api': sent from outside (the mobile side), for
-- frmGRNAssetCreation.
CREATE TABLE IF NOT EXISTS tbl_T_GRNHeader (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  GRNNo VARCHAR(50) NOT NULL,
  GRNStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  Source VARCHAR(10) NOT NULL DEFAULT 'Api',
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  CompletedDate DATETIME,
  UNIQUE KEY ux_grn_no (GRNNo)
);
-- One row a line: the *Id columns hold master Ids (NULL when not chosen); PurchaseDate is the
-- text the page sent.
CREATE TABLE IF NOT EXISTS tbl_T_GRNDetail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  GRNNo VARCHAR(50) NOT NULL,
  RequestId VARCHAR(50), AssetName VARCHAR(500),
  BrandId INT, VendorId INT, Qty INT NOT NULL DEFAULT 0, Price DECIMAL(18,2) DEFAULT 0,
  PurchaseDate VARCHAR(50),
  DepartmentId INT, LocationId INT, CategoryId INT, SubCategoryId INT, StatusId INT,
  ClassId INT, BlockId INT, FloorId INT, RoomId INT,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_grn_detail_no (GRNNo)
);

-- ===== Delivery challan =====
-- A DC's header: DCType is what the entry page sends as @Status (Returnable / Non Returnable);
-- Status is the approval (N pending, Y approved, C rejected).
CREATE TABLE IF NOT EXISTS tblDispatchHeader (
  DispatchNo VARCHAR(50) NOT NULL PRIMARY KEY,
  DispatchDate DATE, DispatchBy VARCHAR(100), TruckNo VARCHAR(50), DCType VARCHAR(50),
  BillTo VARCHAR(500), DeliveryAt VARCHAR(500), ReturnDate DATE, RequestedDepartment VARCHAR(200),
  BillGSTIN VARCHAR(50), DeliveryGSTIN VARCHAR(50), Currency VARCHAR(20), ElectronicReference VARCHAR(200),
  RemarksRPT VARCHAR(500), VendorNo VARCHAR(50), FileContent VARCHAR(500),
  Status CHAR(1) NOT NULL DEFAULT 'N', ApprovedDate DATETIME,
  PrintStatus CHAR(1) NOT NULL DEFAULT 'N', PrintDate DATETIME,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Its lines: one asset a line, with what has come back of it.
CREATE TABLE IF NOT EXISTS tblDispatchDetails (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DispatchNo VARCHAR(50) NOT NULL, AssetCode VARCHAR(50), AssetName VARCHAR(200), HSNCode VARCHAR(50),
  Quantity DECIMAL(18,2) DEFAULT 0, UnitPrice DECIMAL(18,2) DEFAULT 0, Value DECIMAL(18,2) DEFAULT 0,
  Remarks VARCHAR(500), VendorId VARCHAR(50),
  ReturnQty DECIMAL(18,2) NOT NULL DEFAULT 0, BalanceQty DECIMAL(18,2) NOT NULL DEFAULT 0,
  KEY ixDispatchDetails (DispatchNo)
);
-- Each return received, with its attachment.
CREATE TABLE IF NOT EXISTS tblDispatchReturn (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DispatchNo VARCHAR(50) NOT NULL, AssetCode VARCHAR(50), ReturnQty DECIMAL(18,2) DEFAULT 0,
  FileContent VARCHAR(500), ReturnedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
-- Lines waiting for their mail (Mail N -> Y once sent); RemainderDate: the DC's return date.
CREATE TABLE IF NOT EXISTS tblDCEntryMail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DispatchNo VARCHAR(50), PartNo VARCHAR(50), PartName VARCHAR(200), HSNCode VARCHAR(50),
  Quantity DECIMAL(18,2) DEFAULT 0, Value DECIMAL(18,2) DEFAULT 0,
  Mail CHAR(1) NOT NULL DEFAULT 'N', Type VARCHAR(20) DEFAULT 'DC', RemainderDate DATE
);

-- ===== User access =====
-- The view right of one user group on one form (FormID is tbl_M_Forms.FormID); read by
-- USP_GetForms for the menu and by dbo.fncGetUserRightsPermission for frmUserRights.
CREATE TABLE IF NOT EXISTS tbl_T_UserGroupRights (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserGroupId INT NOT NULL,
  FormID INT NOT NULL,
  ViewStatus TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy VARCHAR(100), ModifiedDate DATETIME,
  UNIQUE KEY ux_group_rights (UserGroupId, FormID)
);
