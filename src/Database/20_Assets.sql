-- Assets: add, edit, view (frmAddAssets, frmEditAsset, frmMainPage), documents, images
-- (frmAssetImage), label prints (frmAssetBarcode and the print links), the Excel import
-- (frmUploadAssets) and service history (frmServiceHistory), for MariaDB.
-- Parameters are named as the callers send them; inside a procedure an unqualified name is the
-- parameter, so columns are always written with their table's alias.
DELIMITER //

-- A yes/no value of the import sheet or the pages: 1, Yes, True, Y (any case) are yes.
CREATE OR REPLACE FUNCTION fnAssetFlag(Val VARCHAR(50)) RETURNS TINYINT DETERMINISTIC
RETURN IF(UPPER(TRIM(IFNULL(Val, ''))) IN ('1', 'YES', 'TRUE', 'Y'), 1, 0) //

-- The next asset code, as sp_LoadDataforAsset_LoadData's NextAssetCode, skipping codes in use.
CREATE OR REPLACE FUNCTION fnAssetNextCode() RETURNS VARCHAR(50) NOT DETERMINISTIC READS SQL DATA
BEGIN
  DECLARE n INT;
  DECLARE c VARCHAR(50);
  SELECT IFNULL(MAX(a.Id), 0) + 1 INTO n FROM tbl_M_Asset a;
  SET c = CONCAT('AST', LPAD(n, 6, '0'));
  WHILE EXISTS (SELECT 1 FROM tbl_M_Asset a WHERE a.AssetCode = c) DO
    SET n = n + 1;
    SET c = CONCAT('AST', LPAD(n, 6, '0'));
  END WHILE;
  RETURN c;
END //

-- sp_LoadDataforAsset modes of this area (Data is a sub category name, a category name, an asset code).
CREATE OR REPLACE PROCEDURE sp_LoadDataforAsset_LoadCategory(IN Data VARCHAR(500))
BEGIN
  SELECT DISTINCT c.Id, c.Id AS Code, c.CategoryName AS Name
  FROM tbl_M_SubCategory s
  INNER JOIN tbl_M_Category c ON c.Id = s.CategoryId
  WHERE s.SubCategoryName = Data AND s.IsActive = 1 AND c.IsActive = 1
  ORDER BY c.CategoryName;
END //

CREATE OR REPLACE PROCEDURE sp_LoadDataforAsset_LoadSubCategory(IN Data VARCHAR(500))
BEGIN
  SELECT s.Id, s.SubCategoryName AS Name, s.SubCategoryCode AS Code
  FROM tbl_M_SubCategory s
  INNER JOIN tbl_M_Category c ON c.Id = s.CategoryId
  WHERE c.CategoryName = Data AND s.IsActive = 1 AND c.IsActive = 1
  ORDER BY s.SubCategoryName;
END //

CREATE OR REPLACE PROCEDURE sp_LoadDataforAsset_LoadAsset(IN Data VARCHAR(500))
BEGIN
  SELECT a.Id, a.AssetName AS Name FROM tbl_M_Asset a WHERE a.AssetCode = Data;
END //

-- Saves an asset (frmAddAssets) or changes it (frmEditAsset): one procedure for both, keyed by
-- AssetCode. A new image replaces the old one; no image keeps it, and so does a master id sent as
-- none on a change. typeSaveAsset is the JSON list
-- of documents (AssetCode, DocumentName, FileContent): when it has rows, they become the asset's
-- documents (rows without a name are left out).
CREATE OR REPLACE PROCEDURE sp_SaveAssetDetails(
  IN AssetCode VARCHAR(50), IN AssetName VARCHAR(500), IN Class VARCHAR(50), IN Category VARCHAR(50),
  IN SubCategoryCode VARCHAR(50), IN Department VARCHAR(50), IN Employee VARCHAR(50), IN Location VARCHAR(50),
  IN Brand VARCHAR(50), IN Model VARCHAR(200), IN SerialNo VARCHAR(200), IN Vendor VARCHAR(50),
  IN DateAcquired VARCHAR(50), IN Status VARCHAR(50), IN Warranty VARCHAR(10), IN WarrantyStartDate VARCHAR(50),
  IN WarrantyEndDate VARCHAR(50), IN WarrantyCaution VARCHAR(10), IN AMC VARCHAR(10), IN AMCVendor VARCHAR(50),
  IN AMCStartDate VARCHAR(50), IN AMCEndDate VARCHAR(50), IN AMCAmount DECIMAL(18,2), IN ComprehensiveAMC VARCHAR(10),
  IN DepreciationMethod VARCHAR(100), IN TotalCost DECIMAL(18,2), IN UsefulLife INT, IN SalvageValue DECIMAL(18,2),
  IN DepreciationRate DECIMAL(18,4), IN AssetImage LONGBLOB, IN UserId VARCHAR(100), IN Unit VARCHAR(50),
  IN UnitPrice DECIMAL(18,2), IN PurchasePrice DECIMAL(18,2), IN Block VARCHAR(50), IN Floor VARCHAR(50),
  IN Room VARCHAR(50), IN Cubical VARCHAR(50), IN typeSaveAsset LONGTEXT)
BEGIN
  DECLARE vCategory INT DEFAULT fnAssetId(Category);
  DECLARE vSubCategory INT DEFAULT fnAssetId(SubCategoryCode);
  IF vCategory IS NULL AND vSubCategory IS NOT NULL THEN
    SELECT s.CategoryId INTO vCategory FROM tbl_M_SubCategory s WHERE s.Id = vSubCategory;
  END IF;
  IF EXISTS (SELECT 1 FROM tbl_M_Asset a WHERE a.AssetCode = AssetCode) THEN
    UPDATE tbl_M_Asset a SET
      a.AssetName = AssetName, a.ClassId = IFNULL(fnAssetId(Class), a.ClassId), a.CategoryId = IFNULL(vCategory, a.CategoryId),
      a.SubCategoryId = IFNULL(vSubCategory, a.SubCategoryId), a.DepartmentId = IFNULL(fnAssetId(Department), a.DepartmentId), a.EmployeeId = IFNULL(fnAssetId(Employee), a.EmployeeId),
      a.LocationId = IFNULL(fnAssetId(Location), a.LocationId), a.BlockId = IFNULL(fnAssetId(Block), a.BlockId), a.FloorId = IFNULL(fnAssetId(Floor), a.FloorId),
      a.RoomId = IFNULL(fnAssetId(Room), a.RoomId), a.CubicalId = IFNULL(fnAssetId(Cubical), a.CubicalId), a.BrandId = IFNULL(fnAssetId(Brand), a.BrandId),
      a.VendorId = IFNULL(fnAssetId(Vendor), a.VendorId), a.StatusId = IFNULL(fnAssetId(Status), a.StatusId), a.Model = Model, a.SerialNo = SerialNo,
      a.DateAcquired = fnAssetDate(DateAcquired), a.Unit = Unit, a.UnitPrice = IFNULL(UnitPrice, 0),
      a.PurchasePrice = IFNULL(PurchasePrice, 0), a.Warranty = fnAssetFlag(Warranty),
      a.WarrantyStartDate = fnAssetDate(WarrantyStartDate), a.WarrantyEndDate = fnAssetDate(WarrantyEndDate),
      a.WarrantyCaution = fnAssetFlag(WarrantyCaution), a.AMC = fnAssetFlag(AMC), a.AMCVendorId = IFNULL(fnAssetId(AMCVendor), a.AMCVendorId),
      a.AMCStartDate = fnAssetDate(AMCStartDate), a.AMCEndDate = fnAssetDate(AMCEndDate),
      a.AMCAmount = IFNULL(AMCAmount, 0), a.ComprehensiveAMC = fnAssetFlag(ComprehensiveAMC),
      a.DepreciationMethod = DepreciationMethod, a.TotalCost = IFNULL(TotalCost, 0),
      a.UsefulLife = IFNULL(UsefulLife, 0), a.SalvageValue = IFNULL(SalvageValue, 0),
      a.DepreciationRate = IFNULL(DepreciationRate, 0), a.AssetImage = IFNULL(AssetImage, a.AssetImage),
      a.ModifiedBy = UserId, a.ModifiedDate = NOW()
    WHERE a.AssetCode = AssetCode;
  ELSE
    INSERT INTO tbl_M_Asset (AssetCode, AssetName, ClassId, CategoryId, SubCategoryId, DepartmentId, EmployeeId,
      LocationId, BlockId, FloorId, RoomId, CubicalId, BrandId, VendorId, StatusId, Model, SerialNo, DateAcquired,
      Unit, UnitPrice, PurchasePrice, Warranty, WarrantyStartDate, WarrantyEndDate, WarrantyCaution, AMC,
      AMCVendorId, AMCStartDate, AMCEndDate, AMCAmount, ComprehensiveAMC, DepreciationMethod, TotalCost,
      UsefulLife, SalvageValue, DepreciationRate, AssetImage, CreatedBy)
    VALUES (AssetCode, AssetName, fnAssetId(Class), vCategory, vSubCategory, fnAssetId(Department),
      fnAssetId(Employee), fnAssetId(Location), fnAssetId(Block), fnAssetId(Floor), fnAssetId(Room),
      fnAssetId(Cubical), fnAssetId(Brand), fnAssetId(Vendor), fnAssetId(Status), Model, SerialNo,
      fnAssetDate(DateAcquired), Unit, IFNULL(UnitPrice, 0), IFNULL(PurchasePrice, 0), fnAssetFlag(Warranty),
      fnAssetDate(WarrantyStartDate), fnAssetDate(WarrantyEndDate), fnAssetFlag(WarrantyCaution), fnAssetFlag(AMC),
      fnAssetId(AMCVendor), fnAssetDate(AMCStartDate), fnAssetDate(AMCEndDate), IFNULL(AMCAmount, 0),
      fnAssetFlag(ComprehensiveAMC), DepreciationMethod, IFNULL(TotalCost, 0), IFNULL(UsefulLife, 0),
      IFNULL(SalvageValue, 0), IFNULL(DepreciationRate, 0), AssetImage, UserId);
  END IF;
  IF IFNULL(JSON_LENGTH(typeSaveAsset), 0) > 0 THEN
    DELETE FROM tbl_M_AssetDocument WHERE tbl_M_AssetDocument.AssetCode = AssetCode;
    INSERT INTO tbl_M_AssetDocument (AssetCode, DocumentName, FileContent, CreatedBy)
    SELECT AssetCode, j.DocumentName, j.FileContent, UserId
    FROM JSON_TABLE(typeSaveAsset, '$[*]' COLUMNS (
      Seq FOR ORDINALITY,
      DocumentName VARCHAR(200) PATH '$.DocumentName',
      FileContent VARCHAR(1000) PATH '$.FileContent')) j
    WHERE TRIM(IFNULL(j.DocumentName, '')) <> ''
    ORDER BY j.Seq;
  END IF;
END //

-- Mode GetData: the asset with names (frmMainPage, the document links, frmAssetDisposal), one
-- row a document (row n = document n+1), one row when it has none.
-- Mode GetDataforEdit: the same rows with the Ids the edit page's lists select.
CREATE OR REPLACE PROCEDURE sp_GetDataforAssetDetails(IN Mode VARCHAR(50), IN Data VARCHAR(500))
BEGIN
  IF Mode = 'GetDataforEdit' THEN
    SELECT a.AssetCode, a.AssetName AS Description, IFNULL(a.DepartmentId, 0) AS Department,
      IFNULL(a.CategoryId, 0) AS Category, IFNULL(a.SubCategoryId, 0) AS SubCategory,
      IFNULL(a.LocationId, 0) AS Location, IFNULL(a.ClassId, 0) AS Class, IFNULL(a.BrandId, 0) AS Brand,
      IFNULL(a.VendorId, 0) AS VendorName, a.Unit, CAST(a.UnitPrice AS INT) AS UnitPrice,
      CAST(a.PurchasePrice AS INT) AS PurchasePrice, a.Model, a.SerialNo,
      DATE_FORMAT(a.DateAcquired, '%d/%m/%Y') AS DateAcquired, IFNULL(a.StatusId, 0) AS AssetStatus,
      a.DepreciationRate, d.DocumentName, d.FileContent, a.Warranty,
      DATE_FORMAT(a.WarrantyStartDate, '%d/%m/%Y') AS WarrantyStartDate,
      DATE_FORMAT(a.WarrantyEndDate, '%d/%m/%Y') AS WarrantyEndDate,
      DATE_FORMAT(a.AMCStartDate, '%d/%m/%Y') AS AMCStartDate,
      DATE_FORMAT(a.AMCEndDate, '%d/%m/%Y') AS AMCEndDate,
      a.WarrantyCaution, a.AMC, IFNULL(a.AMCVendorId, 0) AS AMCVendor, CAST(a.AMCAmount AS INT) AS AMCAmount,
      a.ComprehensiveAMC, a.DepreciationMethod, CAST(a.TotalCost AS INT) AS TotalCost, a.UsefulLife,
      CAST(a.SalvageValue AS INT) AS SalvageValue, a.AssetImage
    FROM tbl_M_Asset a
    LEFT JOIN tbl_M_AssetDocument d ON d.AssetCode = a.AssetCode
    WHERE a.AssetCode = Data
    ORDER BY d.Id;
  ELSE
    SELECT a.AssetCode, a.AssetName AS Description, dp.DepartmentName AS Department, c.CategoryName AS Category,
      s.SubCategoryName AS SubCategory, l.LocationName AS Location, b.BlockName AS Block, f.FloorName AS Floor,
      r.RoomName AS Room, cl.ClassName AS Class, e.EmployeeName AS Employee, br.BrandName AS Brand,
      cu.CubicalName AS Cubical, v.VendorName, a.Unit, a.UnitPrice, a.PurchasePrice, a.Model, a.SerialNo,
      DATE_FORMAT(a.DateAcquired, '%d/%m/%Y') AS DateAcquired, st.StatusName AS AssetStatus,
      DATE_FORMAT(a.WarrantyStartDate, '%d/%m/%Y') AS WarrantyStartDate,
      DATE_FORMAT(a.WarrantyEndDate, '%d/%m/%Y') AS WarrantyEndDate,
      IF(a.WarrantyCaution = 1, 'Yes', 'No') AS WarrantyCaution, a.DepreciationRate,
      d.DocumentName, d.FileContent, a.AMC, av.VendorName AS AMCVendor, a.AMCAmount,
      DATE_FORMAT(a.AMCStartDate, '%d/%m/%Y') AS AMCStartDate,
      DATE_FORMAT(a.AMCEndDate, '%d/%m/%Y') AS AMCEndDate,
      a.ComprehensiveAMC, a.DepreciationMethod, a.TotalCost, a.UsefulLife, a.SalvageValue, a.AssetImage
    FROM tbl_M_Asset a
    LEFT JOIN tbl_M_Department dp ON dp.Id = a.DepartmentId
    LEFT JOIN tbl_M_Category c ON c.Id = a.CategoryId
    LEFT JOIN tbl_M_SubCategory s ON s.Id = a.SubCategoryId
    LEFT JOIN tbl_M_Location l ON l.Id = a.LocationId
    LEFT JOIN tbl_M_Block b ON b.Id = a.BlockId
    LEFT JOIN tbl_M_Floor f ON f.Id = a.FloorId
    LEFT JOIN tbl_M_Room r ON r.Id = a.RoomId
    LEFT JOIN tbl_M_Class cl ON cl.Id = a.ClassId
    LEFT JOIN tbl_M_Employee e ON e.Id = a.EmployeeId
    LEFT JOIN tbl_M_Brand br ON br.Id = a.BrandId
    LEFT JOIN tbl_M_Cubical cu ON cu.Id = a.CubicalId
    LEFT JOIN tbl_M_Vendor v ON v.Id = a.VendorId
    LEFT JOIN tbl_M_Vendor av ON av.Id = a.AMCVendorId
    LEFT JOIN tbl_M_AssetStatus st ON st.Id = a.StatusId
    LEFT JOIN tbl_M_AssetDocument d ON d.AssetCode = a.AssetCode
    WHERE a.AssetCode = Data
    ORDER BY d.Id;
  END IF;
END //

-- Whether an asset may be edited: isAssigned 'Y' when it is assigned.
CREATE OR REPLACE PROCEDURE sp_GetCheckforEditAsset(IN Assetcode VARCHAR(50))
BEGIN
  SELECT IF(a.isAssigned = 1, 'Y', 'N') AS isAssigned FROM tbl_M_Asset a WHERE a.AssetCode = Assetcode;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteDocument(IN AssetCode VARCHAR(50), IN DocumentName VARCHAR(200))
BEGIN
  DELETE FROM tbl_M_AssetDocument
  WHERE tbl_M_AssetDocument.AssetCode = AssetCode AND tbl_M_AssetDocument.DocumentName = DocumentName;
END //

-- A label print: the row waits (PrintStatus 'N') for the printing side.
CREATE OR REPLACE PROCEDURE SP_SavePRNPrint(IN PRN TEXT, IN PrinterName VARCHAR(200))
BEGIN
  INSERT INTO tbl_T_PRNPrint (PRN, PrinterName) VALUES (PRN, PrinterName);
END //

CREATE OR REPLACE PROCEDURE USP_SaveAssetImage(IN AssetCode VARCHAR(50), IN ImageUrl VARCHAR(1000),
  IN Remarks VARCHAR(500), IN `User` VARCHAR(100))
BEGIN
  INSERT INTO tbl_M_AssetImage (AssetCode, ImageUrl, Remarks, CreatedBy) VALUES (AssetCode, ImageUrl, Remarks, `User`);
END //

-- Mode SearchAsset: asset codes starting with AssetCode (the list while typing).
-- Any other mode: the images stored for the asset, newest first.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetImage(IN Mode VARCHAR(50), IN AssetCode VARCHAR(50))
BEGIN
  IF Mode = 'SearchAsset' THEN
    SELECT a.AssetCode FROM tbl_M_Asset a
    WHERE a.IsActive = 1 AND a.AssetCode LIKE CONCAT(IFNULL(AssetCode, ''), '%')
    ORDER BY a.AssetCode LIMIT 20;
  ELSE
    SELECT i.Id, i.AssetCode, i.ImageUrl, i.Remarks, DATE_FORMAT(i.CreatedDate, '%d/%m/%Y') AS CreatedDate
    FROM tbl_M_AssetImage i WHERE i.AssetCode = AssetCode ORDER BY i.Id DESC;
  END IF;
END //

-- One asset of the Excel import: master names as written in the sheet, a new asset code.
CREATE OR REPLACE PROCEDURE SP_SaveAssetImportData(
  IN AssetName VARCHAR(500), IN Class VARCHAR(200), IN Category VARCHAR(200), IN SubCategory VARCHAR(200),
  IN Department VARCHAR(200), IN Location VARCHAR(200), IN Brand VARCHAR(200), IN Model VARCHAR(200),
  IN SerialNo VARCHAR(200), IN Vendor VARCHAR(200), IN DateAcquired VARCHAR(50), IN Status VARCHAR(100),
  IN Warranty VARCHAR(20), IN WarrantyStartDate VARCHAR(50), IN WarrantyEndDate VARCHAR(50),
  IN WarrantyCaution VARCHAR(20), IN AMC VARCHAR(20), IN AMCVendor VARCHAR(200), IN AMCStartDate VARCHAR(50),
  IN AMCEndDate VARCHAR(50), IN AMCAmount VARCHAR(50), IN ComprehensiveAMC VARCHAR(20),
  IN DepreciationMethod VARCHAR(100), IN TotalCost VARCHAR(50), IN UsefulLife VARCHAR(50),
  IN SalvageValue VARCHAR(50), IN UserId VARCHAR(100), IN Unit VARCHAR(50), IN UnitPrice VARCHAR(50),
  IN PurchasePrice VARCHAR(50))
BEGIN
  DECLARE vCategory INT DEFAULT (SELECT MIN(c.Id) FROM tbl_M_Category c WHERE c.CategoryName = Category AND c.IsActive = 1);
  INSERT INTO tbl_M_Asset (AssetCode, AssetName, ClassId, CategoryId, SubCategoryId, DepartmentId, LocationId,
    BrandId, VendorId, StatusId, Model, SerialNo, DateAcquired, Unit, UnitPrice, PurchasePrice, Warranty,
    WarrantyStartDate, WarrantyEndDate, WarrantyCaution, AMC, AMCVendorId, AMCStartDate, AMCEndDate, AMCAmount,
    ComprehensiveAMC, DepreciationMethod, TotalCost, UsefulLife, SalvageValue, CreatedBy)
  VALUES (fnAssetNextCode(), AssetName,
    (SELECT MIN(x.Id) FROM tbl_M_Class x WHERE x.ClassName = Class AND x.IsActive = 1),
    vCategory,
    (SELECT MIN(x.Id) FROM tbl_M_SubCategory x WHERE x.SubCategoryName = SubCategory AND x.IsActive = 1
       AND (vCategory IS NULL OR x.CategoryId = vCategory)),
    (SELECT MIN(x.Id) FROM tbl_M_Department x WHERE x.DepartmentName = Department AND x.IsActive = 1),
    (SELECT MIN(x.Id) FROM tbl_M_Location x WHERE x.LocationName = Location AND x.IsActive = 1),
    (SELECT MIN(x.Id) FROM tbl_M_Brand x WHERE x.BrandName = Brand AND x.IsActive = 1),
    (SELECT MIN(x.Id) FROM tbl_M_Vendor x WHERE x.VendorName = Vendor AND x.IsActive = 1),
    (SELECT MIN(x.Id) FROM tbl_M_AssetStatus x WHERE x.StatusName = Status),
    Model, SerialNo, fnAssetDate(DateAcquired), Unit,
    CAST(NULLIF(TRIM(UnitPrice), '') AS DECIMAL(18,2)), CAST(NULLIF(TRIM(PurchasePrice), '') AS DECIMAL(18,2)),
    fnAssetFlag(Warranty), fnAssetDate(WarrantyStartDate), fnAssetDate(WarrantyEndDate),
    fnAssetFlag(WarrantyCaution), fnAssetFlag(AMC),
    (SELECT MIN(x.Id) FROM tbl_M_Vendor x WHERE x.VendorName = AMCVendor AND x.IsActive = 1),
    fnAssetDate(AMCStartDate), fnAssetDate(AMCEndDate), IFNULL(CAST(NULLIF(TRIM(AMCAmount), '') AS DECIMAL(18,2)), 0),
    fnAssetFlag(ComprehensiveAMC), DepreciationMethod, IFNULL(CAST(NULLIF(TRIM(TotalCost), '') AS DECIMAL(18,2)), 0),
    IFNULL(CAST(NULLIF(TRIM(UsefulLife), '') AS INT), 0), IFNULL(CAST(NULLIF(TRIM(SalvageValue), '') AS DECIMAL(18,2)), 0),
    UserId);
END //

-- The service history of an asset, as frmServiceHistory's grid shows it.
CREATE OR REPLACE PROCEDURE sp_GetServiceHistory(IN Assetcode VARCHAR(50))
BEGIN
  SELECT h.AssetCode AS `Asset Code`, h.MachineName AS `Machine Name`, h.MachineNo AS `Machine No`,
    h.Category AS `Category`, h.DateOfBreakdown AS `Date of Breakdown`, h.DetailsOfBreakdown AS `Details of Breakdown`,
    h.CorrectiveAction AS `Corrective Action`, h.DateOnCompletion AS `Date on Completion`,
    h.PartsReplaced AS `Parts Replaced`, h.StopHrs AS `Stoppage Hrs`, h.Signature AS `Signature`, h.Remarks AS `Remarks`
  FROM tbl_T_ServiceHistory h WHERE h.AssetCode = Assetcode ORDER BY h.Id;
END //

CREATE OR REPLACE PROCEDURE SP_SaveServiceHistory(IN AssetCode VARCHAR(50), IN Description VARCHAR(500),
  IN MACHINENAME VARCHAR(200), IN MACHINENO VARCHAR(100), IN CATEGORY VARCHAR(200), IN DATEOFBREAKDOWN VARCHAR(50),
  IN DETAILSOFBREAKDOWN VARCHAR(1000), IN CORRECTIVEACTION VARCHAR(1000), IN DATEONCOMPLETION VARCHAR(50),
  IN PRTSREPLACED VARCHAR(1000), IN STOPHRS VARCHAR(50), IN SIGNATURE VARCHAR(200), IN REMARKS VARCHAR(1000),
  IN UserName VARCHAR(100))
BEGIN
  INSERT INTO tbl_T_ServiceHistory (AssetCode, Description, MachineName, MachineNo, Category, DateOfBreakdown,
    DetailsOfBreakdown, CorrectiveAction, DateOnCompletion, PartsReplaced, StopHrs, Signature, Remarks, CreatedBy)
  VALUES (AssetCode, Description, MACHINENAME, MACHINENO, CATEGORY, DATEOFBREAKDOWN, DETAILSOFBREAKDOWN,
    CORRECTIVEACTION, DATEONCOMPLETION, PRTSREPLACED, STOPHRS, SIGNATURE, REMARKS, UserName);
END //

-- Assets for label printing (frmAssetBarcode): every filter '' or '0' is all; the from/to
-- codes bound the asset codes.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetBarcode(IN DepartmentId VARCHAR(50), IN LocationId VARCHAR(50),
  IN CategoryId VARCHAR(50), IN SubCategoryId VARCHAR(50), IN EmployeeId VARCHAR(50),
  IN FromAssetCode VARCHAR(50), IN ToAssetCode VARCHAR(50))
BEGIN
  SELECT a.AssetCode, a.AssetName, s.SubCategoryName AS SubCategory, l.LocationName, a.SerialNo
  FROM tbl_M_Asset a
  LEFT JOIN tbl_M_SubCategory s ON s.Id = a.SubCategoryId
  LEFT JOIN tbl_M_Location l ON l.Id = a.LocationId
  WHERE a.IsActive = 1
    AND (fnAssetId(DepartmentId) IS NULL OR a.DepartmentId = fnAssetId(DepartmentId))
    AND (fnAssetId(LocationId) IS NULL OR a.LocationId = fnAssetId(LocationId))
    AND (fnAssetId(CategoryId) IS NULL OR a.CategoryId = fnAssetId(CategoryId))
    AND (fnAssetId(SubCategoryId) IS NULL OR a.SubCategoryId = fnAssetId(SubCategoryId))
    AND (fnAssetId(EmployeeId) IS NULL OR a.EmployeeId = fnAssetId(EmployeeId))
    AND (IFNULL(FromAssetCode, '') = '' OR a.AssetCode >= FromAssetCode)
    AND (IFNULL(ToAssetCode, '') = '' OR a.AssetCode <= ToAssetCode)
  ORDER BY a.AssetCode;
END //

DELIMITER ;
