-- Masters: the twelve master pages (location, block, floor, room, cubical, department, brand,
-- category, sub category, class, vendor, employee) and sp_LoadDataforAsset mode LoadData.
-- MariaDB. Every sp_GetDataForLoad<X>Master takes (Mode, Searchtxt, PageNum, PageSize):
--   Mode '1'      : table 0 = one page of the list (PageNum from 1), every row with totcount
--                   (all matches of Searchtxt); further tables = the page's dropdown lists.
--   Mode 'Edit'   : table 0 = the row whose key is Searchtxt (the Floor, Room, Cubical and
--                   Employee pages' edit path).
--   Mode 'Delete' : marks the row whose key (code; the cubical's Id) is Searchtxt as deleted
--                   (IsActive = 0). A later save of the same code brings it back.
-- Every sp_Save<X> inserts a new code and updates an existing one.

DELIMITER //

-- Fixed lookup rows (no pages of their own).
INSERT IGNORE INTO tbl_M_AssetStatus (Id, StatusName) VALUES
  (1, 'In Use'), (2, 'In Stock'), (3, 'Under Repair'), (4, 'Disposed') //
INSERT INTO tbl_M_Printer (PrintCode, PrinterName)
  SELECT 'PRN1', 'Label Printer' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbl_M_Printer) //
INSERT INTO tbl_M_Template (TemplateCode)
  SELECT 'AssetLabel' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbl_M_Template) //

-- sp_LoadDataforAsset mode LoadData (called through sp_LoadDataforAsset, Data unused).
-- Result sets, by table position (callers bind them by position; keep the order):
--   0  departments      Id, Name, Code              (active, by name)
--   1  categories       Id, Name, Code
--   2  locations        Id, Name, Code
--   3  sub categories   Id, Name, Code, CategoryId
--   4  classes          Id, Name, Code, SubCategoryId
--   5  employees        Id, EmpName, Code
--   6  brands           Id, Name, Code
--   7  vendors          Id, Name, Code              (also the AMC vendor list)
--   8  asset statuses   Id, StatusName              (tbl_M_AssetStatus; 4 = Disposed)
--   9  users            Id, UserName                (tbl_M_User, "assigned by" lists)
--   10 blocks           Id, Name, Code, LocationId
--   11 floors           Id, Name, Code, LocationId, BlockId
--   12 rooms            Id, Name, Code, LocationId, BlockId, FloorId
--   13 cubicals         Id, Name, LocationId, BlockId, FloorId, RoomId
--   14 assets           Id, AssetCode, Asset        (Asset = 'code - name'; active assets)
--   15 next asset code  NextAssetCode               (one row: 'AST' + 6 digits, max Id + 1)
--   16 audits           Id, Name                    (the audit codes: AssetAuditId of
--                                                    tbl_T_AssetAudit, both columns)
--   17 printers         PrintCode, PrinterName      (tbl_M_Printer)
--   18 label templates  TemplateCode                (tbl_M_Template)
--   19 asset codes      AssetCode                   (active assets, by code)
--   20 asset codes      AssetCode                   (same list again: barcode from / to)
CREATE OR REPLACE PROCEDURE sp_LoadDataforAsset_LoadData(IN Data VARCHAR(500))
BEGIN
  SELECT Id, DepartmentName AS Name, DepartmentCode AS Code FROM tbl_M_Department WHERE IsActive = 1 ORDER BY DepartmentName;
  SELECT Id, CategoryName AS Name, CategoryCode AS Code FROM tbl_M_Category WHERE IsActive = 1 ORDER BY CategoryName;
  SELECT Id, LocationName AS Name, LocationCode AS Code FROM tbl_M_Location WHERE IsActive = 1 ORDER BY LocationName;
  SELECT Id, SubCategoryName AS Name, SubCategoryCode AS Code, CategoryId FROM tbl_M_SubCategory WHERE IsActive = 1 ORDER BY SubCategoryName;
  SELECT Id, ClassName AS Name, ClassCode AS Code, SubCategoryId FROM tbl_M_Class WHERE IsActive = 1 ORDER BY ClassName;
  SELECT Id, COALESCE(NULLIF(EmployeeName, ''), TRIM(CONCAT(IFNULL(FirstName, ''), ' ', IFNULL(LastName, '')))) AS EmpName, EmployeeCode AS Code
    FROM tbl_M_Employee WHERE IsActive = 1 ORDER BY EmpName;
  SELECT Id, BrandName AS Name, BrandCode AS Code FROM tbl_M_Brand WHERE IsActive = 1 ORDER BY BrandName;
  SELECT Id, VendorName AS Name, VendorCode AS Code FROM tbl_M_Vendor WHERE IsActive = 1 ORDER BY VendorName;
  SELECT Id, StatusName FROM tbl_M_AssetStatus WHERE IsActive = 1 ORDER BY Id;
  SELECT Id, UserName FROM tbl_M_User WHERE IsActive = 1 ORDER BY UserName;
  SELECT Id, BlockName AS Name, BlockCode AS Code, LocationId FROM tbl_M_Block WHERE IsActive = 1 ORDER BY BlockName;
  SELECT Id, FloorName AS Name, FloorCode AS Code, LocationId, BlockId FROM tbl_M_Floor WHERE IsActive = 1 ORDER BY FloorName;
  SELECT Id, RoomName AS Name, RoomCode AS Code, LocationId, BlockId, FloorId FROM tbl_M_Room WHERE IsActive = 1 ORDER BY RoomName;
  SELECT Id, CubicalName AS Name, LocationId, BlockId, FloorId, RoomId FROM tbl_M_Cubical WHERE IsActive = 1 ORDER BY CubicalName;
  SELECT Id, AssetCode, CONCAT(AssetCode, ' - ', IFNULL(AssetName, '')) AS Asset FROM tbl_M_Asset WHERE IsActive = 1 ORDER BY AssetCode;
  SELECT CONCAT('AST', LPAD(IFNULL(MAX(Id), 0) + 1, 6, '0')) AS NextAssetCode FROM tbl_M_Asset;
  SELECT DISTINCT AssetAuditId AS Id, AssetAuditId AS Name FROM tbl_T_AssetAudit ORDER BY AssetAuditId;
  SELECT PrintCode, PrinterName FROM tbl_M_Printer WHERE IsActive = 1 ORDER BY PrinterName;
  SELECT TemplateCode FROM tbl_M_Template WHERE IsActive = 1 ORDER BY TemplateCode;
  SELECT AssetCode FROM tbl_M_Asset WHERE IsActive = 1 ORDER BY AssetCode;
  SELECT AssetCode FROM tbl_M_Asset WHERE IsActive = 1 ORDER BY AssetCode;
END //

DELIMITER ;

DELIMITER //

-- ---------- Department ----------
-- Mode '1': 0 = list (Id, DepartmentCode, DepartmentName, totcount).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadDepartmentMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Department SET IsActive = 0, ModifiedDate = NOW() WHERE DepartmentCode = vSearch;
  ELSE
    SELECT Id, DepartmentCode, DepartmentName, COUNT(*) OVER () AS totcount
      FROM tbl_M_Department
     WHERE IsActive = 1 AND (vSearch = '' OR DepartmentCode LIKE CONCAT('%', vSearch, '%') OR DepartmentName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY DepartmentCode LIMIT vSize OFFSET vOff;
  END IF;
END //

CREATE OR REPLACE PROCEDURE sp_SaveDepartment(IN DepartmentCode VARCHAR(50), IN DepartmentName VARCHAR(200), IN UserName VARCHAR(100))
BEGIN
  IF EXISTS (SELECT 1 FROM tbl_M_Department d WHERE d.DepartmentCode = DepartmentCode) THEN
    UPDATE tbl_M_Department d SET d.DepartmentName = DepartmentName, d.IsActive = 1, d.ModifiedBy = UserName, d.ModifiedDate = NOW()
     WHERE d.DepartmentCode = DepartmentCode;
  ELSE
    INSERT INTO tbl_M_Department (DepartmentCode, DepartmentName, CreatedBy) VALUES (DepartmentCode, DepartmentName, UserName);
  END IF;
END //

-- ---------- Brand ----------
-- Mode '1': 0 = list (Id, BrandCode, BrandName, totcount).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadBrandMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Brand SET IsActive = 0, ModifiedDate = NOW() WHERE BrandCode = vSearch;
  ELSE
    SELECT Id, BrandCode, BrandName, COUNT(*) OVER () AS totcount
      FROM tbl_M_Brand
     WHERE IsActive = 1 AND (vSearch = '' OR BrandCode LIKE CONCAT('%', vSearch, '%') OR BrandName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY BrandCode LIMIT vSize OFFSET vOff;
  END IF;
END //

CREATE OR REPLACE PROCEDURE sp_SaveBrand(IN BrandCode VARCHAR(50), IN BrandName VARCHAR(200), IN UserName VARCHAR(100))
BEGIN
  IF EXISTS (SELECT 1 FROM tbl_M_Brand b WHERE b.BrandCode = BrandCode) THEN
    UPDATE tbl_M_Brand b SET b.BrandName = BrandName, b.IsActive = 1, b.ModifiedBy = UserName, b.ModifiedDate = NOW()
     WHERE b.BrandCode = BrandCode;
  ELSE
    INSERT INTO tbl_M_Brand (BrandCode, BrandName, CreatedBy) VALUES (BrandCode, BrandName, UserName);
  END IF;
END //

-- ---------- Location ----------
-- Mode '1': 0 = list (Id, LocationCode, LocationName, totcount).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadLocationMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Location SET IsActive = 0, ModifiedDate = NOW() WHERE LocationCode = vSearch;
  ELSE
    SELECT Id, LocationCode, LocationName, COUNT(*) OVER () AS totcount
      FROM tbl_M_Location
     WHERE IsActive = 1 AND (vSearch = '' OR LocationCode LIKE CONCAT('%', vSearch, '%') OR LocationName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY LocationCode LIMIT vSize OFFSET vOff;
  END IF;
END //

CREATE OR REPLACE PROCEDURE sp_SaveLocation(IN LocationCode VARCHAR(50), IN LocationName VARCHAR(200), IN UserName VARCHAR(100))
BEGIN
  IF EXISTS (SELECT 1 FROM tbl_M_Location l WHERE l.LocationCode = LocationCode) THEN
    UPDATE tbl_M_Location l SET l.LocationName = LocationName, l.IsActive = 1, l.ModifiedBy = UserName, l.ModifiedDate = NOW()
     WHERE l.LocationCode = LocationCode;
  ELSE
    INSERT INTO tbl_M_Location (LocationCode, LocationName, CreatedBy) VALUES (LocationCode, LocationName, UserName);
  END IF;
END //

-- ---------- Category ----------
-- Mode '1': 0 = list (Id, CategoryCode, CategoryName, ShortCode, totcount);
--           1 = departments (DepartmentCode, DepartmentName).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadCategoryMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Category SET IsActive = 0, ModifiedDate = NOW() WHERE CategoryCode = vSearch;
  ELSE
    SELECT Id, CategoryCode, CategoryName, ShortCode, COUNT(*) OVER () AS totcount
      FROM tbl_M_Category
     WHERE IsActive = 1 AND (vSearch = '' OR CategoryCode LIKE CONCAT('%', vSearch, '%') OR CategoryName LIKE CONCAT('%', vSearch, '%')
                             OR ShortCode LIKE CONCAT('%', vSearch, '%'))
     ORDER BY CategoryCode LIMIT vSize OFFSET vOff;
    SELECT DepartmentCode, DepartmentName FROM tbl_M_Department WHERE IsActive = 1 ORDER BY DepartmentName;
  END IF;
END //

CREATE OR REPLACE PROCEDURE sp_SaveCategory(IN CategoryCode VARCHAR(50), IN CategoryName VARCHAR(200), IN ShortCode VARCHAR(50), IN UserName VARCHAR(100))
BEGIN
  IF EXISTS (SELECT 1 FROM tbl_M_Category c WHERE c.CategoryCode = CategoryCode) THEN
    UPDATE tbl_M_Category c SET c.CategoryName = CategoryName, c.ShortCode = ShortCode, c.IsActive = 1, c.ModifiedBy = UserName, c.ModifiedDate = NOW()
     WHERE c.CategoryCode = CategoryCode;
  ELSE
    INSERT INTO tbl_M_Category (CategoryCode, CategoryName, ShortCode, CreatedBy) VALUES (CategoryCode, CategoryName, ShortCode, UserName);
  END IF;
END //

-- ---------- Sub category ----------
-- Mode '1': 0 = list (Id, SubCategoryCode, SubCategoryName, CategoryId, CategoryCode,
--           CategoryName, totcount); 1 = categories (CategoryCode, CategoryName).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadSubCategoryMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_SubCategory SET IsActive = 0, ModifiedDate = NOW() WHERE SubCategoryCode = vSearch;
  ELSE
    SELECT s.Id, s.SubCategoryCode, s.SubCategoryName, s.CategoryId, c.CategoryCode, c.CategoryName, COUNT(*) OVER () AS totcount
      FROM tbl_M_SubCategory s LEFT JOIN tbl_M_Category c ON c.Id = s.CategoryId
     WHERE s.IsActive = 1 AND (vSearch = '' OR s.SubCategoryCode LIKE CONCAT('%', vSearch, '%') OR s.SubCategoryName LIKE CONCAT('%', vSearch, '%')
                               OR c.CategoryName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY s.SubCategoryCode LIMIT vSize OFFSET vOff;
    SELECT CategoryCode, CategoryName FROM tbl_M_Category WHERE IsActive = 1 ORDER BY CategoryName;
  END IF;
END //

-- The category is found by its code, else by its name.
CREATE OR REPLACE PROCEDURE sp_SaveSubCategory(IN SubCategoryCode VARCHAR(50), IN SubCategoryName VARCHAR(200), IN CategoryCode VARCHAR(50), IN UserName VARCHAR(100), IN CategoryName VARCHAR(200))
BEGIN
  DECLARE vCat INT DEFAULT (SELECT c.Id FROM tbl_M_Category c WHERE c.IsActive = 1 AND (c.CategoryCode = CategoryCode OR c.CategoryName = CategoryName)
                             ORDER BY (c.CategoryCode = CategoryCode) DESC, c.Id LIMIT 1);
  IF EXISTS (SELECT 1 FROM tbl_M_SubCategory s WHERE s.SubCategoryCode = SubCategoryCode) THEN
    UPDATE tbl_M_SubCategory s SET s.SubCategoryName = SubCategoryName, s.CategoryId = vCat, s.IsActive = 1, s.ModifiedBy = UserName, s.ModifiedDate = NOW()
     WHERE s.SubCategoryCode = SubCategoryCode;
  ELSE
    INSERT INTO tbl_M_SubCategory (SubCategoryCode, SubCategoryName, CategoryId, CreatedBy) VALUES (SubCategoryCode, SubCategoryName, vCat, UserName);
  END IF;
END //

-- ---------- Class ----------
-- Mode '1': 0 = list (Id, ClassCode, ClassName, SubCategoryId, SubCategoryCode,
--           SubCategoryName, totcount); 1 = sub categories (SubCategoryCode, SubCategoryName).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadClassMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Class SET IsActive = 0, ModifiedDate = NOW() WHERE ClassCode = vSearch;
  ELSE
    SELECT k.Id, k.ClassCode, k.ClassName, k.SubCategoryId, s.SubCategoryCode, s.SubCategoryName, COUNT(*) OVER () AS totcount
      FROM tbl_M_Class k LEFT JOIN tbl_M_SubCategory s ON s.Id = k.SubCategoryId
     WHERE k.IsActive = 1 AND (vSearch = '' OR k.ClassCode LIKE CONCAT('%', vSearch, '%') OR k.ClassName LIKE CONCAT('%', vSearch, '%')
                               OR s.SubCategoryName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY k.ClassCode LIMIT vSize OFFSET vOff;
    SELECT SubCategoryCode, SubCategoryName FROM tbl_M_SubCategory WHERE IsActive = 1 ORDER BY SubCategoryName;
  END IF;
END //

-- RefSubCategoryId is the sub category's code (the page's list value).
CREATE OR REPLACE PROCEDURE sp_SaveClass(IN ClassCode VARCHAR(50), IN ClassName VARCHAR(200), IN RefSubCategoryId VARCHAR(50), IN UserName VARCHAR(100))
BEGIN
  DECLARE vSub INT DEFAULT (SELECT s.Id FROM tbl_M_SubCategory s WHERE s.IsActive = 1 AND s.SubCategoryCode = RefSubCategoryId ORDER BY s.Id LIMIT 1);
  IF EXISTS (SELECT 1 FROM tbl_M_Class k WHERE k.ClassCode = ClassCode) THEN
    UPDATE tbl_M_Class k SET k.ClassName = ClassName, k.SubCategoryId = vSub, k.IsActive = 1, k.ModifiedBy = UserName, k.ModifiedDate = NOW()
     WHERE k.ClassCode = ClassCode;
  ELSE
    INSERT INTO tbl_M_Class (ClassCode, ClassName, SubCategoryId, CreatedBy) VALUES (ClassCode, ClassName, vSub, UserName);
  END IF;
END //

-- ---------- Vendor ----------
-- Mode '1': 0 = list (Id, VendorCode, VendorName, Address, City, State, Country, PostalCode,
--           Email, MobileNo, GSTIN, totcount).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadVendorMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Vendor SET IsActive = 0, ModifiedDate = NOW() WHERE VendorCode = vSearch;
  ELSE
    SELECT Id, VendorCode, VendorName, Address, City, State, Country, PostalCode, Email, MobileNo, GSTIN, COUNT(*) OVER () AS totcount
      FROM tbl_M_Vendor
     WHERE IsActive = 1 AND (vSearch = '' OR VendorCode LIKE CONCAT('%', vSearch, '%') OR VendorName LIKE CONCAT('%', vSearch, '%')
                             OR City LIKE CONCAT('%', vSearch, '%') OR GSTIN LIKE CONCAT('%', vSearch, '%'))
     ORDER BY VendorCode LIMIT vSize OFFSET vOff;
  END IF;
END //

-- An empty VendorCode is a new vendor: it gets the next code V00001, V00002 ...
CREATE OR REPLACE PROCEDURE sp_SaveVendor(IN VendorCode VARCHAR(50), IN VendorName VARCHAR(200), IN Address VARCHAR(500), IN City VARCHAR(100),
  IN State VARCHAR(100), IN Country VARCHAR(100), IN PostalCode VARCHAR(20), IN Email VARCHAR(200), IN MobileNo VARCHAR(50), IN GSTIN VARCHAR(50),
  IN UserName VARCHAR(100))
BEGIN
  IF IFNULL(VendorCode, '') <> '' AND EXISTS (SELECT 1 FROM tbl_M_Vendor v WHERE v.VendorCode = VendorCode) THEN
    UPDATE tbl_M_Vendor v SET v.VendorName = VendorName, v.Address = Address, v.City = City, v.State = State, v.Country = Country,
           v.PostalCode = PostalCode, v.Email = Email, v.MobileNo = MobileNo, v.GSTIN = GSTIN, v.IsActive = 1,
           v.ModifiedBy = UserName, v.ModifiedDate = NOW()
     WHERE v.VendorCode = VendorCode;
  ELSE
    INSERT INTO tbl_M_Vendor (VendorCode, VendorName, Address, City, State, Country, PostalCode, Email, MobileNo, GSTIN, CreatedBy)
    VALUES (IF(IFNULL(VendorCode, '') <> '', VendorCode,
               CONCAT('V', LPAD(IFNULL((SELECT MAX(x.Id) FROM tbl_M_Vendor x), 0) + 1, 5, '0'))),
            VendorName, Address, City, State, Country, PostalCode, Email, MobileNo, GSTIN, UserName);
  END IF;
END //

DELIMITER ;

DELIMITER //

-- ---------- Block ----------
-- Mode '1': 0 = list (Id, BlockCode, BlockName, LocationId, LocationCode, LocationName,
--           totcount); 1 = locations (LocationCode, LocationName).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadBlockMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Block SET IsActive = 0, ModifiedDate = NOW() WHERE BlockCode = vSearch;
  ELSE
    SELECT b.Id, b.BlockCode, b.BlockName, b.LocationId, l.LocationCode, l.LocationName, COUNT(*) OVER () AS totcount
      FROM tbl_M_Block b LEFT JOIN tbl_M_Location l ON l.Id = b.LocationId
     WHERE b.IsActive = 1 AND (vSearch = '' OR b.BlockCode LIKE CONCAT('%', vSearch, '%') OR b.BlockName LIKE CONCAT('%', vSearch, '%')
                               OR l.LocationName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY b.BlockCode LIMIT vSize OFFSET vOff;
    SELECT LocationCode, LocationName FROM tbl_M_Location WHERE IsActive = 1 ORDER BY LocationName;
  END IF;
END //

-- The location is found by its code, else by its name.
CREATE OR REPLACE PROCEDURE sp_SaveBlock(IN BlockCode VARCHAR(50), IN BlockName VARCHAR(200), IN LocationCode VARCHAR(50), IN UserName VARCHAR(100), IN LocationName VARCHAR(200))
BEGIN
  DECLARE vLoc INT DEFAULT (SELECT l.Id FROM tbl_M_Location l WHERE l.IsActive = 1 AND (l.LocationCode = LocationCode OR l.LocationName = LocationName)
                             ORDER BY (l.LocationCode = LocationCode) DESC, l.Id LIMIT 1);
  IF EXISTS (SELECT 1 FROM tbl_M_Block b WHERE b.BlockCode = BlockCode) THEN
    UPDATE tbl_M_Block b SET b.BlockName = BlockName, b.LocationId = vLoc, b.IsActive = 1, b.ModifiedBy = UserName, b.ModifiedDate = NOW()
     WHERE b.BlockCode = BlockCode;
  ELSE
    INSERT INTO tbl_M_Block (BlockCode, BlockName, LocationId, CreatedBy) VALUES (BlockCode, BlockName, vLoc, UserName);
  END IF;
END //

-- ---------- Floor (and the location > block > floor > room > cubical lists) ----------
-- Mode '1'            : 0 = floor list (Id, FloorCode, FloorName, LocationCode, LocationName,
--                       BlockCode, BlockName, totcount); 1 = locations (LocationCode,
--                       LocationName); 2 = blocks (BlockCode, BlockName).
-- Mode 'Edit'         : Searchtxt = a floor code: 0 = (Id, FloorCode, FloorName, LocationCode,
--                       LocationName, BlockCode, BlockName).
-- Mode 'LocationBlock': Searchtxt = a location name: 0 = its blocks (BlockCode, BlockName).
-- Mode 'LoadLocation' : Searchtxt = a location name: 0 = its blocks (Id, Name).
-- Mode 'LoadFloor'    : Searchtxt = a block name: 0 = its floors (Id, Name).
-- Mode 'LoadRoom'     : Searchtxt = a floor name: 0 = its rooms (Id, Name).
-- Mode 'LoadCubical'  : Searchtxt = a room name: 0 = its cubicals (Id, Name).
-- Mode 'Delete'       : Searchtxt = a floor code.
-- (Callers: the Floor, Room, Cubical and Employee master pages.)
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadFloorMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Floor SET IsActive = 0, ModifiedDate = NOW() WHERE FloorCode = vSearch;
  ELSEIF Mode = 'Edit' THEN
    SELECT f.Id, f.FloorCode, f.FloorName, l.LocationCode, l.LocationName, b.BlockCode, b.BlockName
      FROM tbl_M_Floor f LEFT JOIN tbl_M_Location l ON l.Id = f.LocationId LEFT JOIN tbl_M_Block b ON b.Id = f.BlockId
     WHERE f.FloorCode = vSearch;
  ELSEIF Mode = 'LocationBlock' THEN
    SELECT b.BlockCode, b.BlockName FROM tbl_M_Block b JOIN tbl_M_Location l ON l.Id = b.LocationId
     WHERE b.IsActive = 1 AND l.IsActive = 1 AND l.LocationName = vSearch ORDER BY b.BlockName;
  ELSEIF Mode = 'LoadLocation' THEN
    SELECT b.Id, b.BlockName AS Name FROM tbl_M_Block b JOIN tbl_M_Location l ON l.Id = b.LocationId
     WHERE b.IsActive = 1 AND l.IsActive = 1 AND l.LocationName = vSearch ORDER BY b.BlockName;
  ELSEIF Mode = 'LoadFloor' THEN
    SELECT f.Id, f.FloorName AS Name FROM tbl_M_Floor f JOIN tbl_M_Block b ON b.Id = f.BlockId
     WHERE f.IsActive = 1 AND b.IsActive = 1 AND b.BlockName = vSearch ORDER BY f.FloorName;
  ELSEIF Mode = 'LoadRoom' THEN
    SELECT r.Id, r.RoomName AS Name FROM tbl_M_Room r JOIN tbl_M_Floor f ON f.Id = r.FloorId
     WHERE r.IsActive = 1 AND f.IsActive = 1 AND f.FloorName = vSearch ORDER BY r.RoomName;
  ELSEIF Mode = 'LoadCubical' THEN
    SELECT c.Id, c.CubicalName AS Name FROM tbl_M_Cubical c JOIN tbl_M_Room r ON r.Id = c.RoomId
     WHERE c.IsActive = 1 AND r.IsActive = 1 AND r.RoomName = vSearch ORDER BY c.CubicalName;
  ELSE
    SELECT f.Id, f.FloorCode, f.FloorName, l.LocationCode, l.LocationName, b.BlockCode, b.BlockName, COUNT(*) OVER () AS totcount
      FROM tbl_M_Floor f LEFT JOIN tbl_M_Location l ON l.Id = f.LocationId LEFT JOIN tbl_M_Block b ON b.Id = f.BlockId
     WHERE f.IsActive = 1 AND (vSearch = '' OR f.FloorCode LIKE CONCAT('%', vSearch, '%') OR f.FloorName LIKE CONCAT('%', vSearch, '%')
                               OR l.LocationName LIKE CONCAT('%', vSearch, '%') OR b.BlockName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY f.FloorCode LIMIT vSize OFFSET vOff;
    SELECT LocationCode, LocationName FROM tbl_M_Location WHERE IsActive = 1 ORDER BY LocationName;
    SELECT BlockCode, BlockName FROM tbl_M_Block WHERE IsActive = 1 ORDER BY BlockName;
  END IF;
END //

-- The page's lists give a location code with the location's name,
-- and a block code or Id with the block's name: the location is found by code, else name; the
-- block by name within that location, else by code or Id.
CREATE OR REPLACE PROCEDURE sp_SaveFloor(IN FloorCode VARCHAR(50), IN FloorName VARCHAR(200), IN LocationCode VARCHAR(50), IN BlockCode VARCHAR(50),
  IN UserName VARCHAR(100), IN LocationName VARCHAR(200), IN BlockName VARCHAR(200))
BEGIN
  DECLARE vLoc INT DEFAULT (SELECT l.Id FROM tbl_M_Location l WHERE l.IsActive = 1 AND (l.LocationCode = LocationCode OR l.LocationName = LocationName)
                             ORDER BY (l.LocationCode = LocationCode) DESC, l.Id LIMIT 1);
  DECLARE vBlock INT DEFAULT (SELECT b.Id FROM tbl_M_Block b WHERE b.IsActive = 1
                                 AND ((b.BlockName = BlockName AND b.LocationId = vLoc) OR b.BlockCode = BlockCode OR CAST(b.Id AS CHAR) = BlockCode)
                               ORDER BY (b.BlockName = BlockName AND b.LocationId = vLoc) DESC, b.Id LIMIT 1);
  IF EXISTS (SELECT 1 FROM tbl_M_Floor f WHERE f.FloorCode = FloorCode) THEN
    UPDATE tbl_M_Floor f SET f.FloorName = FloorName, f.LocationId = vLoc, f.BlockId = vBlock, f.IsActive = 1, f.ModifiedBy = UserName, f.ModifiedDate = NOW()
     WHERE f.FloorCode = FloorCode;
  ELSE
    INSERT INTO tbl_M_Floor (FloorCode, FloorName, LocationId, BlockId, CreatedBy) VALUES (FloorCode, FloorName, vLoc, vBlock, UserName);
  END IF;
END //

-- ---------- Room ----------
-- Mode '1'   : 0 = list (Id, RoomCode, RoomName, LocationName, BlockName, FloorName, totcount);
--              1 = locations (LocationCode, LocationName).
-- Mode 'Edit': Searchtxt = a room code: 0 = (Id, RoomCode, RoomName, LocationName, BlockName, FloorName).
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadRoomMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Room SET IsActive = 0, ModifiedDate = NOW() WHERE RoomCode = vSearch;
  ELSEIF Mode = 'Edit' THEN
    SELECT r.Id, r.RoomCode, r.RoomName, l.LocationName, b.BlockName, f.FloorName
      FROM tbl_M_Room r LEFT JOIN tbl_M_Location l ON l.Id = r.LocationId LEFT JOIN tbl_M_Block b ON b.Id = r.BlockId
      LEFT JOIN tbl_M_Floor f ON f.Id = r.FloorId
     WHERE r.RoomCode = vSearch;
  ELSE
    SELECT r.Id, r.RoomCode, r.RoomName, l.LocationName, b.BlockName, f.FloorName, COUNT(*) OVER () AS totcount
      FROM tbl_M_Room r LEFT JOIN tbl_M_Location l ON l.Id = r.LocationId LEFT JOIN tbl_M_Block b ON b.Id = r.BlockId
      LEFT JOIN tbl_M_Floor f ON f.Id = r.FloorId
     WHERE r.IsActive = 1 AND (vSearch = '' OR r.RoomCode LIKE CONCAT('%', vSearch, '%') OR r.RoomName LIKE CONCAT('%', vSearch, '%')
                               OR l.LocationName LIKE CONCAT('%', vSearch, '%') OR b.BlockName LIKE CONCAT('%', vSearch, '%')
                               OR f.FloorName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY r.RoomCode LIMIT vSize OFFSET vOff;
    SELECT LocationCode, LocationName FROM tbl_M_Location WHERE IsActive = 1 ORDER BY LocationName;
  END IF;
END //

-- BlockCode and FloorCode carry the lists' Ids; each level is found by name under its parent,
-- else by Id, as in sp_SaveFloor.
CREATE OR REPLACE PROCEDURE sp_SaveRoom(IN RoomCode VARCHAR(50), IN RoomName VARCHAR(200), IN LocationCode VARCHAR(50), IN BlockCode VARCHAR(50),
  IN FloorCode VARCHAR(50), IN UserName VARCHAR(100), IN LocationName VARCHAR(200), IN BlockName VARCHAR(200), IN FloorName VARCHAR(200))
BEGIN
  DECLARE vLoc INT DEFAULT (SELECT l.Id FROM tbl_M_Location l WHERE l.IsActive = 1 AND (l.LocationCode = LocationCode OR l.LocationName = LocationName)
                             ORDER BY (l.LocationCode = LocationCode) DESC, l.Id LIMIT 1);
  DECLARE vBlock INT DEFAULT (SELECT b.Id FROM tbl_M_Block b WHERE b.IsActive = 1
                                 AND ((b.BlockName = BlockName AND b.LocationId = vLoc) OR CAST(b.Id AS CHAR) = BlockCode OR b.BlockCode = BlockCode)
                               ORDER BY (b.BlockName = BlockName AND b.LocationId = vLoc) DESC, b.Id LIMIT 1);
  DECLARE vFloor INT DEFAULT (SELECT f.Id FROM tbl_M_Floor f WHERE f.IsActive = 1
                                 AND ((f.FloorName = FloorName AND f.BlockId = vBlock) OR CAST(f.Id AS CHAR) = FloorCode OR f.FloorCode = FloorCode)
                               ORDER BY (f.FloorName = FloorName AND f.BlockId = vBlock) DESC, f.Id LIMIT 1);
  IF EXISTS (SELECT 1 FROM tbl_M_Room r WHERE r.RoomCode = RoomCode) THEN
    UPDATE tbl_M_Room r SET r.RoomName = RoomName, r.LocationId = vLoc, r.BlockId = vBlock, r.FloorId = vFloor, r.IsActive = 1,
           r.ModifiedBy = UserName, r.ModifiedDate = NOW()
     WHERE r.RoomCode = RoomCode;
  ELSE
    INSERT INTO tbl_M_Room (RoomCode, RoomName, LocationId, BlockId, FloorId, CreatedBy) VALUES (RoomCode, RoomName, vLoc, vBlock, vFloor, UserName);
  END IF;
END //

-- ---------- Cubical ----------
-- Mode '1'   : 0 = list (Id, CubicalName, Remarks, LocationName, BlockName, FloorName, RoomName,
--              totcount); 1 = locations (LocationCode, LocationName).
-- Mode 'Edit': Searchtxt = a cubical Id: 0 = (Id, CubicalName, CubicalCode, LocationName,
--              BlockName, FloorName, RoomName); CubicalCode is the remarks, which the page puts
--              back into its remarks box.
-- Mode 'Delete': Searchtxt = a cubical Id.
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadCubicalMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Cubical SET IsActive = 0, ModifiedDate = NOW() WHERE CAST(Id AS CHAR) = vSearch;
  ELSEIF Mode = 'Edit' THEN
    SELECT c.Id, c.CubicalName, c.Remarks AS CubicalCode, l.LocationName, b.BlockName, f.FloorName, r.RoomName
      FROM tbl_M_Cubical c LEFT JOIN tbl_M_Location l ON l.Id = c.LocationId LEFT JOIN tbl_M_Block b ON b.Id = c.BlockId
      LEFT JOIN tbl_M_Floor f ON f.Id = c.FloorId LEFT JOIN tbl_M_Room r ON r.Id = c.RoomId
     WHERE CAST(c.Id AS CHAR) = vSearch;
  ELSE
    SELECT c.Id, c.CubicalName, c.Remarks, l.LocationName, b.BlockName, f.FloorName, r.RoomName, COUNT(*) OVER () AS totcount
      FROM tbl_M_Cubical c LEFT JOIN tbl_M_Location l ON l.Id = c.LocationId LEFT JOIN tbl_M_Block b ON b.Id = c.BlockId
      LEFT JOIN tbl_M_Floor f ON f.Id = c.FloorId LEFT JOIN tbl_M_Room r ON r.Id = c.RoomId
     WHERE c.IsActive = 1 AND (vSearch = '' OR c.CubicalName LIKE CONCAT('%', vSearch, '%') OR c.Remarks LIKE CONCAT('%', vSearch, '%')
                               OR l.LocationName LIKE CONCAT('%', vSearch, '%') OR r.RoomName LIKE CONCAT('%', vSearch, '%'))
     ORDER BY c.Id LIMIT vSize OFFSET vOff;
    SELECT LocationCode, LocationName FROM tbl_M_Location WHERE IsActive = 1 ORDER BY LocationName;
  END IF;
END //

-- An empty Id is a new cubical; any other Id updates that cubical. The Ref* values are the lists'
-- values (location code, block / floor / room Ids); each level is found as in sp_SaveRoom.
CREATE OR REPLACE PROCEDURE sp_SaveCubicalMaster(IN Id VARCHAR(50), IN Name VARCHAR(200), IN RefRoomId VARCHAR(50), IN RefFloorId VARCHAR(50),
  IN RefBlockId VARCHAR(50), IN RefLocationId VARCHAR(50), IN Remarks VARCHAR(500), IN UserName VARCHAR(100),
  IN RoomName VARCHAR(200), IN FloorName VARCHAR(200), IN BlockName VARCHAR(200), IN LocationName VARCHAR(200))
BEGIN
  DECLARE vLoc INT DEFAULT (SELECT l.Id FROM tbl_M_Location l WHERE l.IsActive = 1 AND (l.LocationCode = RefLocationId OR l.LocationName = LocationName)
                             ORDER BY (l.LocationCode = RefLocationId) DESC, l.Id LIMIT 1);
  DECLARE vBlock INT DEFAULT (SELECT b.Id FROM tbl_M_Block b WHERE b.IsActive = 1
                                 AND ((b.BlockName = BlockName AND b.LocationId = vLoc) OR CAST(b.Id AS CHAR) = RefBlockId)
                               ORDER BY (b.BlockName = BlockName AND b.LocationId = vLoc) DESC, b.Id LIMIT 1);
  DECLARE vFloor INT DEFAULT (SELECT f.Id FROM tbl_M_Floor f WHERE f.IsActive = 1
                                 AND ((f.FloorName = FloorName AND f.BlockId = vBlock) OR CAST(f.Id AS CHAR) = RefFloorId)
                               ORDER BY (f.FloorName = FloorName AND f.BlockId = vBlock) DESC, f.Id LIMIT 1);
  DECLARE vRoom INT DEFAULT (SELECT r.Id FROM tbl_M_Room r WHERE r.IsActive = 1
                                 AND ((r.RoomName = RoomName AND r.FloorId = vFloor) OR CAST(r.Id AS CHAR) = RefRoomId)
                               ORDER BY (r.RoomName = RoomName AND r.FloorId = vFloor) DESC, r.Id LIMIT 1);
  IF IFNULL(Id, '') <> '' AND EXISTS (SELECT 1 FROM tbl_M_Cubical c WHERE CAST(c.Id AS CHAR) = Id) THEN
    UPDATE tbl_M_Cubical c SET c.CubicalName = Name, c.Remarks = Remarks, c.LocationId = vLoc, c.BlockId = vBlock, c.FloorId = vFloor,
           c.RoomId = vRoom, c.IsActive = 1, c.ModifiedBy = UserName, c.ModifiedDate = NOW()
     WHERE CAST(c.Id AS CHAR) = Id;
  ELSE
    INSERT INTO tbl_M_Cubical (CubicalName, Remarks, LocationId, BlockId, FloorId, RoomId, CreatedBy)
    VALUES (Name, Remarks, vLoc, vBlock, vFloor, vRoom, UserName);
  END IF;
END //

-- ---------- Employee ----------
-- Mode '1'   : 0 = list (Id, EmployeeCode, EmployeeName, FirstName, LastName, DepartmentName,
--              Designation, Email, ContactNumber, LocationName, BlockName, FloorName, RoomName,
--              CubicalName, LicenseNo, totcount); 1 = departments (DepartmentCode,
--              DepartmentName); 2 = locations (LocationCode, LocationName).
-- Mode 'Edit': Searchtxt = an employee code: 0 = (EmployeeCode, FirstName, LastName, Department,
--              Designation, Email, ContactNumber, Location, BlockName, FloorName, RoomNo,
--              CubicalNo, LicenseNo), the names of each level.
CREATE OR REPLACE PROCEDURE sp_GetDataForLoadEmployeeMaster(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(200), IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE vSize INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000);
  DECLARE vOff INT DEFAULT (GREATEST(IFNULL(PageNum, 1), 1) - 1) * vSize;
  DECLARE vSearch VARCHAR(200) DEFAULT TRIM(IFNULL(Searchtxt, ''));
  IF Mode = 'Delete' THEN
    UPDATE tbl_M_Employee SET IsActive = 0, ModifiedDate = NOW() WHERE EmployeeCode = vSearch;
  ELSEIF Mode = 'Edit' THEN
    SELECT e.Id, e.EmployeeCode, e.FirstName, e.LastName, d.DepartmentName AS Department, e.Designation, e.Email, e.ContactNumber,
           l.LocationName AS Location, b.BlockName, f.FloorName, r.RoomName AS RoomNo, c.CubicalName AS CubicalNo, e.LicenseNo
      FROM tbl_M_Employee e LEFT JOIN tbl_M_Department d ON d.Id = e.DepartmentId LEFT JOIN tbl_M_Location l ON l.Id = e.LocationId
      LEFT JOIN tbl_M_Block b ON b.Id = e.BlockId LEFT JOIN tbl_M_Floor f ON f.Id = e.FloorId
      LEFT JOIN tbl_M_Room r ON r.Id = e.RoomId LEFT JOIN tbl_M_Cubical c ON c.Id = e.CubicalId
     WHERE e.EmployeeCode = vSearch;
  ELSE
    SELECT e.Id, e.EmployeeCode, e.EmployeeName, e.FirstName, e.LastName, d.DepartmentName, e.Designation, e.Email, e.ContactNumber,
           l.LocationName, b.BlockName, f.FloorName, r.RoomName, c.CubicalName, e.LicenseNo, COUNT(*) OVER () AS totcount
      FROM tbl_M_Employee e LEFT JOIN tbl_M_Department d ON d.Id = e.DepartmentId LEFT JOIN tbl_M_Location l ON l.Id = e.LocationId
      LEFT JOIN tbl_M_Block b ON b.Id = e.BlockId LEFT JOIN tbl_M_Floor f ON f.Id = e.FloorId
      LEFT JOIN tbl_M_Room r ON r.Id = e.RoomId LEFT JOIN tbl_M_Cubical c ON c.Id = e.CubicalId
     WHERE e.IsActive = 1 AND (vSearch = '' OR e.EmployeeCode LIKE CONCAT('%', vSearch, '%') OR e.EmployeeName LIKE CONCAT('%', vSearch, '%')
                               OR d.DepartmentName LIKE CONCAT('%', vSearch, '%') OR e.Designation LIKE CONCAT('%', vSearch, '%'))
     ORDER BY e.EmployeeCode LIMIT vSize OFFSET vOff;
    SELECT DepartmentCode, DepartmentName FROM tbl_M_Department WHERE IsActive = 1 ORDER BY DepartmentName;
    SELECT LocationCode, LocationName FROM tbl_M_Location WHERE IsActive = 1 ORDER BY LocationName;
  END IF;
END //

-- Department and Location are codes, Block / Floor / Room / Cubical the lists' Ids. On an update
-- a list left on its placeholder ('') keeps the stored value.
CREATE OR REPLACE PROCEDURE sp_SaveEmployee(IN EmployeeCode VARCHAR(50), IN FirstName VARCHAR(100), IN LastName VARCHAR(100), IN Department VARCHAR(50),
  IN Designation VARCHAR(100), IN Email VARCHAR(200), IN ContactNumber VARCHAR(50), IN Location VARCHAR(50), IN Block VARCHAR(50),
  IN Floor VARCHAR(50), IN Room VARCHAR(50), IN UserName VARCHAR(100), IN Cubical VARCHAR(50), IN LicenseNo VARCHAR(100), IN LicenseImage LONGBLOB)
BEGIN
  DECLARE vDep INT DEFAULT (SELECT d.Id FROM tbl_M_Department d WHERE d.IsActive = 1 AND d.DepartmentCode = Department ORDER BY d.Id LIMIT 1);
  DECLARE vLoc INT DEFAULT (SELECT l.Id FROM tbl_M_Location l WHERE l.IsActive = 1 AND l.LocationCode = Location ORDER BY l.Id LIMIT 1);
  DECLARE vBlock INT DEFAULT (SELECT b.Id FROM tbl_M_Block b WHERE CAST(b.Id AS CHAR) = Block);
  DECLARE vFloor INT DEFAULT (SELECT f.Id FROM tbl_M_Floor f WHERE CAST(f.Id AS CHAR) = Floor);
  DECLARE vRoom INT DEFAULT (SELECT r.Id FROM tbl_M_Room r WHERE CAST(r.Id AS CHAR) = Room);
  DECLARE vCub INT DEFAULT (SELECT c.Id FROM tbl_M_Cubical c WHERE CAST(c.Id AS CHAR) = Cubical);
  DECLARE vName VARCHAR(200) DEFAULT TRIM(CONCAT(IFNULL(FirstName, ''), ' ', IFNULL(LastName, '')));
  IF EXISTS (SELECT 1 FROM tbl_M_Employee e WHERE e.EmployeeCode = EmployeeCode) THEN
    UPDATE tbl_M_Employee e SET e.FirstName = FirstName, e.LastName = LastName, e.EmployeeName = vName,
           e.DepartmentId = IFNULL(vDep, e.DepartmentId), e.Designation = Designation, e.Email = Email, e.ContactNumber = ContactNumber,
           e.LocationId = IFNULL(vLoc, e.LocationId), e.BlockId = IFNULL(vBlock, e.BlockId), e.FloorId = IFNULL(vFloor, e.FloorId),
           e.RoomId = IFNULL(vRoom, e.RoomId), e.CubicalId = IFNULL(vCub, e.CubicalId),
           e.LicenseNo = LicenseNo, e.LicenseImage = IFNULL(LicenseImage, e.LicenseImage),
           e.IsActive = 1, e.ModifiedBy = UserName, e.ModifiedDate = NOW()
     WHERE e.EmployeeCode = EmployeeCode;
  ELSE
    INSERT INTO tbl_M_Employee (EmployeeCode, EmployeeName, FirstName, LastName, DepartmentId, Designation, Email, ContactNumber,
                                LocationId, BlockId, FloorId, RoomId, CubicalId, LicenseNo, LicenseImage, CreatedBy)
    VALUES (EmployeeCode, vName, FirstName, LastName, vDep, Designation, Email, ContactNumber,
            vLoc, vBlock, vFloor, vRoom, vCub, LicenseNo, LicenseImage, UserName);
  END IF;
END //

DELIMITER ;
