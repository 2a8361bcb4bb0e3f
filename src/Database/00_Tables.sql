-- Tables of the site, for MariaDB (standing in for SQL Server). One section an area; loaded
-- first by scripts/start.sh, before the procedure files. IF NOT EXISTS keeps the data of an
-- existing database when the site is started again without --fresh.

-- ===== Foundation: users, groups, forms, rights, error log =====
CREATE TABLE IF NOT EXISTS tbl_M_UserGroup (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserGroupName VARCHAR(100) NOT NULL,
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
-- One row a form and group: id is the form's FormID.
CREATE TABLE IF NOT EXISTS tbl_T_UserRights (
  SNo INT AUTO_INCREMENT PRIMARY KEY,
  id INT NOT NULL,
  FormName VARCHAR(100),
  UserGroupId INT NOT NULL,
  ViewStatus TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY ux_rights (UserGroupId, id)
);
CREATE TABLE IF NOT EXISTS tbl_ErrorLog (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  FormName VARCHAR(200), MethodName VARCHAR(200), Error TEXT,
  LogDate DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- ===== Masters =====
-- Counted by the dashboard; the Masters area gives them their full columns.
CREATE TABLE IF NOT EXISTS tbl_M_Location (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  LocationCode VARCHAR(50), LocationName VARCHAR(200),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS tbl_M_Vendor (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  VendorCode VARCHAR(50), VendorName VARCHAR(200),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS tbl_M_Employee (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  EmployeeCode VARCHAR(50), EmployeeName VARCHAR(200),
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS tbl_M_SubCategory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SubCategoryCode VARCHAR(50), SubCategoryName VARCHAR(200), CategoryId INT,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- ===== Assets =====
-- Counted by the dashboard; the Assets area gives it its full columns.
CREATE TABLE IF NOT EXISTS tbl_M_Asset (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssetCode VARCHAR(50) NOT NULL,
  AssetName VARCHAR(200),
  SubCategoryId INT,
  TotalCost DECIMAL(18,2) DEFAULT 0,
  isAssigned TINYINT(1) NOT NULL DEFAULT 0,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(100), CreatedDate DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- ===== Asset tasks, transfer, requests =====

-- ===== Asset management =====

-- ===== Purchase =====

-- ===== Delivery challan =====

-- ===== User access =====
