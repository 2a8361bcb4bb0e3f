-- Purchase: goods receipts (GRN) of frmGRN, frmGRNNew and frmGRNAssetCreation, for MariaDB.
-- A GRN is made of lines (tbl_T_GRNDetail) against approved asset requests (tblAssetRequest,
-- RequestStatus 'Accepted'). The GRN pages add lines to the open GRN (the newest 'Pending' one they
-- started, Source 'Web', or a new number when there is none); completing it makes one asset a unit received in tbl_M_Asset
-- (AssetCode GRNNo-nnn) and marks it 'Completed'.
DELIMITER //

-- The open GRN number: the newest pending GRN the pages started, else the next new number.
CREATE OR REPLACE FUNCTION fnGRNOpenNo() RETURNS VARCHAR(50) READS SQL DATA
RETURN COALESCE(
  (SELECT GRNNo FROM tbl_T_GRNHeader WHERE GRNStatus = 'Pending' AND Source = 'Web' ORDER BY Id DESC LIMIT 1),
  (SELECT CONCAT('GRN', LPAD(IFNULL(MAX(Id), 0) + 1, 5, '0')) FROM tbl_T_GRNHeader)) //

-- Lines of a GRN as the grids show them.
CREATE OR REPLACE PROCEDURE USP_GRNLines(IN GRNNo VARCHAR(50), IN Vendor VARCHAR(50))
BEGIN
  SELECT d.Id, d.GRNNo, d.RequestId, d.AssetName, b.BrandName, v.VendorName, d.Qty, d.Price, d.PurchaseDate
  FROM tbl_T_GRNDetail d
  LEFT JOIN tbl_M_Brand b ON b.Id = d.BrandId
  LEFT JOIN tbl_M_Vendor v ON v.Id = d.VendorId
  WHERE d.GRNNo = GRNNo AND (IFNULL(Vendor, '') = '' OR IFNULL(d.VendorId, 0) = Vendor)
  ORDER BY d.Id;
END //

-- Modes:
--   LoadGRN          : 0 NextGRNNo (the open GRN); 1 vendors id, Name; 2 brands id, Name;
--                      3 the open GRN's lines (Id, GRNNo, RequestId, AssetName, BrandName,
--                      VendorName, Qty, Price, PurchaseDate); 4 departments Id, Name;
--                      5 categories; 6 locations; 7 sub categories; 8 classes; 9, 10, 11 not
--                      read (empty); 12 asset statuses Id, StatusName; 13 not read (empty);
--                      14 blocks; 15 floors; 16 rooms.
--   SearchRequestId  : approved requests whose RequestId starts with RequestId and that no
--                      completed GRN received yet (RequestId).
--   GetRequestDetails: the approved request RequestId (RequestId, AssetName, AssetBrand,
--                      RequestBy, RequestDepartment, RequestQty, RequestDate).
--   Delete           : the open GRN's line Id = Searchtxt of request RequestId is removed.
--   DeleteApi, Delete1: a pending GRN's line Id = RequestId is removed (frmGRNAssetCreation).
CREATE OR REPLACE PROCEDURE USP_GetDataforGRN(IN Mode VARCHAR(50), IN Searchtxt VARCHAR(500), IN RequestId VARCHAR(50))
BEGIN
  DECLARE vGRNNo VARCHAR(50);
  IF Mode = 'LoadGRN' THEN
    SET vGRNNo = fnGRNOpenNo();
    SELECT vGRNNo AS NextGRNNo;
    SELECT Id AS id, VendorName AS Name FROM tbl_M_Vendor WHERE IsActive = 1 ORDER BY VendorName;
    SELECT Id AS id, BrandName AS Name FROM tbl_M_Brand WHERE IsActive = 1 ORDER BY BrandName;
    CALL USP_GRNLines(vGRNNo, '');
    SELECT Id, DepartmentName AS Name FROM tbl_M_Department WHERE IsActive = 1 ORDER BY DepartmentName;
    SELECT Id, CategoryName AS Name FROM tbl_M_Category WHERE IsActive = 1 ORDER BY CategoryName;
    SELECT Id, LocationName AS Name FROM tbl_M_Location WHERE IsActive = 1 ORDER BY LocationName;
    SELECT Id, SubCategoryName AS Name FROM tbl_M_SubCategory WHERE IsActive = 1 ORDER BY SubCategoryName;
    SELECT Id, ClassName AS Name FROM tbl_M_Class WHERE IsActive = 1 ORDER BY ClassName;
    SELECT NULL AS Id, NULL AS Name FROM DUAL WHERE 1 = 0;
    SELECT NULL AS Id, NULL AS Name FROM DUAL WHERE 1 = 0;
    SELECT NULL AS Id, NULL AS Name FROM DUAL WHERE 1 = 0;
    SELECT Id, StatusName FROM tbl_M_AssetStatus WHERE IsActive = 1 ORDER BY Id;
    SELECT NULL AS Id, NULL AS Name FROM DUAL WHERE 1 = 0;
    SELECT Id, BlockName AS Name FROM tbl_M_Block WHERE IsActive = 1 ORDER BY BlockName;
    SELECT Id, FloorName AS Name FROM tbl_M_Floor WHERE IsActive = 1 ORDER BY FloorName;
    SELECT Id, RoomName AS Name FROM tbl_M_Room WHERE IsActive = 1 ORDER BY RoomName;
  ELSEIF Mode = 'SearchRequestId' THEN
    SELECT r.RequestId FROM tblAssetRequest r
    WHERE r.RequestStatus = 'Accepted' AND r.RequestId LIKE CONCAT(IFNULL(RequestId, ''), '%')
      AND NOT EXISTS (SELECT 1 FROM tbl_T_GRNDetail d INNER JOIN tbl_T_GRNHeader h ON h.GRNNo = d.GRNNo
                      WHERE d.RequestId = r.RequestId AND h.GRNStatus = 'Completed')
    ORDER BY r.RequestId LIMIT 20;
  ELSEIF Mode = 'GetRequestDetails' THEN
    SELECT r.RequestId, r.AssetName, r.AssetBrand, r.RequestBy, r.RequestDepartment, r.RequestQty,
           DATE_FORMAT(r.RequestDate, '%d/%m/%Y') AS RequestDate
    FROM tblAssetRequest r
    WHERE r.RequestStatus = 'Accepted' AND r.RequestId = RequestId;
  ELSEIF Mode = 'Delete' THEN
    DELETE d FROM tbl_T_GRNDetail d INNER JOIN tbl_T_GRNHeader h ON h.GRNNo = d.GRNNo
    WHERE d.Id = Searchtxt AND IFNULL(d.RequestId, '') = IFNULL(RequestId, '') AND h.GRNStatus = 'Pending';
  ELSEIF Mode IN ('DeleteApi', 'Delete1') THEN
    DELETE d FROM tbl_T_GRNDetail d INNER JOIN tbl_T_GRNHeader h ON h.GRNNo = d.GRNNo
    WHERE d.Id = RequestId AND h.GRNStatus = 'Pending';
  END IF;
END //

-- One line added to the GRN GRNno (its header made on the first line). BrandName, Vendor and the
-- place and class lists are master Ids; a brand left at "--Select--" (the request's brand is
-- selected on fetch when the list has it) is the request's brand. DeliveryNote is the purchase date text.
CREATE OR REPLACE PROCEDURE USP_SaveGRN(IN GRNno VARCHAR(50), IN RequestId VARCHAR(50), IN AssetName VARCHAR(500),
  IN BrandName VARCHAR(50), IN Vendor VARCHAR(50), IN Qty VARCHAR(20), IN Price DECIMAL(18,2),
  IN DeliveryNote VARCHAR(50), IN User VARCHAR(100), IN Department VARCHAR(50), IN Location VARCHAR(50),
  IN Category VARCHAR(50), IN SubCategory VARCHAR(50), IN Status VARCHAR(50), IN Class VARCHAR(50),
  IN Block VARCHAR(50), IN Floor VARCHAR(50), IN Room VARCHAR(50))
BEGIN
  INSERT INTO tbl_T_GRNHeader (GRNNo, Source, CreatedBy)
    SELECT GRNno, 'Web', User FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbl_T_GRNHeader h WHERE h.GRNNo = GRNno);
  INSERT INTO tbl_T_GRNDetail (GRNNo, RequestId, AssetName, BrandId, VendorId, Qty, Price, PurchaseDate,
    DepartmentId, LocationId, CategoryId, SubCategoryId, StatusId, ClassId, BlockId, FloorId, RoomId, CreatedBy)
  VALUES (GRNno, RequestId, AssetName,
    COALESCE(fnAssetId(BrandName), (SELECT b.Id FROM tbl_M_Brand b INNER JOIN tblAssetRequest r ON r.AssetBrand = b.BrandName
                                   WHERE r.RequestId = RequestId AND b.IsActive = 1 LIMIT 1)),
    fnAssetId(Vendor), IFNULL(CAST(NULLIF(TRIM(Qty), '') AS INT), 0), IFNULL(Price, 0), DeliveryNote,
    fnAssetId(Department), fnAssetId(Location), fnAssetId(Category), fnAssetId(SubCategory), fnAssetId(Status),
    fnAssetId(Class), fnAssetId(Block), fnAssetId(Floor), fnAssetId(Room), User);
END //

-- Completes a pending GRN: one asset a unit of each line, then the GRN is 'Completed'.
-- A GRN that is not pending is left as it is.
CREATE OR REPLACE PROCEDURE USP_CompleteGRN(IN GRNNo VARCHAR(50))
BEGIN
  IF EXISTS (SELECT 1 FROM tbl_T_GRNHeader h WHERE h.GRNNo = GRNNo AND h.GRNStatus = 'Pending') THEN
    INSERT INTO tbl_M_Asset (AssetCode, AssetName, BrandId, VendorId, DepartmentId, LocationId, CategoryId,
      SubCategoryId, StatusId, ClassId, BlockId, FloorId, RoomId, DateAcquired, UnitPrice, PurchasePrice,
      TotalCost, CreatedBy)
    SELECT CONCAT(d.GRNNo, '-', LPAD(ROW_NUMBER() OVER (ORDER BY d.Id, s.seq), 3, '0')), d.AssetName, d.BrandId,
      d.VendorId, d.DepartmentId, d.LocationId, d.CategoryId, d.SubCategoryId, d.StatusId, d.ClassId, d.BlockId,
      d.FloorId, d.RoomId,
      COALESCE(STR_TO_DATE(d.PurchaseDate, '%d/%m/%Y'), STR_TO_DATE(d.PurchaseDate, '%d-%m-%Y'), STR_TO_DATE(d.PurchaseDate, '%Y-%m-%d')),
      d.Price, d.Price, d.Price, d.CreatedBy
    FROM tbl_T_GRNDetail d
    INNER JOIN seq_1_to_10000 s ON s.seq <= d.Qty
    WHERE d.GRNNo = GRNNo;
    UPDATE tbl_T_GRNHeader h SET h.GRNStatus = 'Completed', h.CompletedDate = NOW() WHERE h.GRNNo = GRNNo;
  END IF;
END //

-- frmGRNAssetCreation's create: the same completion.
CREATE OR REPLACE PROCEDURE USP_CompleteGRN_Api(IN GRNNo VARCHAR(50))
BEGIN
  CALL USP_CompleteGRN(GRNNo);
END //

-- frmGRNAssetCreation's tabs. Mode 'Header': pending GRNs, one row a GRN and vendor;
-- 'Complete': completed GRNs, one row a GRN. Columns GRNNo, VendorId, VendorName, TotalQty,
-- TotalPrice, GRNDate.
CREATE OR REPLACE PROCEDURE USP_GetDataforGRNHeader(IN Mode VARCHAR(50))
BEGIN
  IF Mode = 'Header' THEN
    SELECT h.GRNNo, IFNULL(d.VendorId, 0) AS VendorId, MAX(v.VendorName) AS VendorName, SUM(d.Qty) AS TotalQty,
           SUM(d.Qty * d.Price) AS TotalPrice, DATE_FORMAT(h.CreatedDate, '%d/%m/%Y') AS GRNDate
    FROM tbl_T_GRNHeader h
    INNER JOIN tbl_T_GRNDetail d ON d.GRNNo = h.GRNNo
    LEFT JOIN tbl_M_Vendor v ON v.Id = d.VendorId
    WHERE h.GRNStatus = 'Pending'
    GROUP BY h.Id, h.GRNNo, IFNULL(d.VendorId, 0), h.CreatedDate
    ORDER BY h.Id DESC, VendorName;
  ELSE
    SELECT h.GRNNo, '' AS VendorId, GROUP_CONCAT(DISTINCT v.VendorName ORDER BY v.VendorName SEPARATOR ', ') AS VendorName,
           SUM(d.Qty) AS TotalQty, SUM(d.Qty * d.Price) AS TotalPrice, DATE_FORMAT(h.CompletedDate, '%d/%m/%Y') AS GRNDate
    FROM tbl_T_GRNHeader h
    INNER JOIN tbl_T_GRNDetail d ON d.GRNNo = h.GRNNo
    LEFT JOIN tbl_M_Vendor v ON v.Id = d.VendorId
    WHERE h.GRNStatus = 'Completed'
    GROUP BY h.Id, h.GRNNo, h.CompletedDate
    ORDER BY h.Id DESC;
  END IF;
END //

-- Lines of GRN GRNNo in state Status ('Pending' or 'Completed'), of vendor Vendor ('' = all).
CREATE OR REPLACE PROCEDURE USP_GetDataforGRNDetail(IN GRNNo VARCHAR(50), IN Vendor VARCHAR(50), IN Status VARCHAR(20))
BEGIN
  IF EXISTS (SELECT 1 FROM tbl_T_GRNHeader h WHERE h.GRNNo = GRNNo AND h.GRNStatus = Status) THEN
    CALL USP_GRNLines(GRNNo, Vendor);
  ELSE
    CALL USP_GRNLines(NULL, Vendor);
  END IF;
END //

DELIMITER ;
