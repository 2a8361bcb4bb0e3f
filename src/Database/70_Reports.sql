-- Reports: the procedures of the eleven report pages (src/Reports). MariaDB.
-- Every filter comes as the page sends it: '', '0' or NULL is "no filter", anything else narrows
-- the rows. Dates come as yyyy-MM-dd (clsCommon.fncGetDateFormat) or ''. Each procedure returns
-- one result set that the page binds to an auto-generated grid and exports as it stands.

DELIMITER //

-- One row an asset with the names of its masters; the base of the asset reports.
CREATE OR REPLACE VIEW vwReportAsset AS
SELECT a.Id, a.AssetCode, a.AssetName,
       a.ClassId, cl.ClassName, a.CategoryId, c.CategoryName, a.SubCategoryId, sc.SubCategoryName,
       a.DepartmentId, d.DepartmentName,
       a.EmployeeId, COALESCE(NULLIF(e.EmployeeName, ''), TRIM(CONCAT(IFNULL(e.FirstName, ''), ' ', IFNULL(e.LastName, '')))) AS EmployeeName,
       a.LocationId, l.LocationName, a.BlockId, b.BlockName, a.FloorId, f.FloorName,
       a.RoomId, r.RoomName, a.CubicalId, cu.CubicalName,
       a.BrandId, br.BrandName, a.VendorId, v.VendorName, a.StatusId, s.StatusName,
       a.Model, a.SerialNo, a.DateAcquired, a.PurchasePrice,
       a.Warranty, a.WarrantyStartDate, a.WarrantyEndDate,
       a.AMC, av.VendorName AS AMCVendorName, a.AMCStartDate, a.AMCEndDate, a.AMCAmount,
       a.isAssigned, a.IsActive
  FROM tbl_M_Asset a
  LEFT JOIN tbl_M_Class cl ON cl.Id = a.ClassId
  LEFT JOIN tbl_M_Category c ON c.Id = a.CategoryId
  LEFT JOIN tbl_M_SubCategory sc ON sc.Id = a.SubCategoryId
  LEFT JOIN tbl_M_Department d ON d.Id = a.DepartmentId
  LEFT JOIN tbl_M_Employee e ON e.Id = a.EmployeeId
  LEFT JOIN tbl_M_Location l ON l.Id = a.LocationId
  LEFT JOIN tbl_M_Block b ON b.Id = a.BlockId
  LEFT JOIN tbl_M_Floor f ON f.Id = a.FloorId
  LEFT JOIN tbl_M_Room r ON r.Id = a.RoomId
  LEFT JOIN tbl_M_Cubical cu ON cu.Id = a.CubicalId
  LEFT JOIN tbl_M_Brand br ON br.Id = a.BrandId
  LEFT JOIN tbl_M_Vendor v ON v.Id = a.VendorId
  LEFT JOIN tbl_M_Vendor av ON av.Id = a.AMCVendorId
  LEFT JOIN tbl_M_AssetStatus s ON s.Id = a.StatusId //

-- frmAssetDetailsRpt: one page (PageNum from 1) of the active assets, each row with totcount
-- (all matching rows). The *Code filters are the Ids of the masters.
CREATE OR REPLACE PROCEDURE sp_LoadAssetDetailsReport(IN Mode VARCHAR(20), IN PageNum VARCHAR(10), IN PageSize VARCHAR(10),
  IN ClassCode VARCHAR(50), IN CategoryCode VARCHAR(50), IN SubCategoryCode VARCHAR(50), IN DepartmentCode VARCHAR(50),
  IN EmployeeCode VARCHAR(50), IN LocationCode VARCHAR(50), IN BrandCode VARCHAR(50), IN VendorCode VARCHAR(50), IN Room VARCHAR(50))
BEGIN
  DECLARE vSize INT DEFAULT GREATEST(IFNULL(CAST(NULLIF(PageSize, '') AS INT), 10), 1);
  DECLARE vSkip INT DEFAULT (GREATEST(IFNULL(CAST(NULLIF(PageNum, '') AS INT), 1), 1) - 1) * vSize;
  SELECT x.AssetCode, x.AssetName, x.ClassName AS Class, x.CategoryName AS Category, x.SubCategoryName AS SubCategory,
         x.DepartmentName AS Department, x.EmployeeName AS Employee, x.LocationName AS Location, x.BlockName AS Block,
         x.FloorName AS Floor, x.RoomName AS Room, x.CubicalName AS Cubical, x.BrandName AS Brand, x.VendorName AS Vendor,
         x.Model, x.SerialNo, DATE_FORMAT(x.DateAcquired, '%d/%m/%Y') AS DateAcquired, x.StatusName AS Status,
         x.PurchasePrice, COUNT(*) OVER () AS totcount
    FROM vwReportAsset x
   WHERE x.IsActive = 1
     AND (IFNULL(ClassCode, '') IN ('', '0') OR x.ClassId = ClassCode)
     AND (IFNULL(CategoryCode, '') IN ('', '0') OR x.CategoryId = CategoryCode)
     AND (IFNULL(SubCategoryCode, '') IN ('', '0') OR x.SubCategoryId = SubCategoryCode)
     AND (IFNULL(DepartmentCode, '') IN ('', '0') OR x.DepartmentId = DepartmentCode)
     AND (IFNULL(EmployeeCode, '') IN ('', '0') OR x.EmployeeId = EmployeeCode)
     AND (IFNULL(LocationCode, '') IN ('', '0') OR x.LocationId = LocationCode)
     AND (IFNULL(BrandCode, '') IN ('', '0') OR x.BrandId = BrandCode)
     AND (IFNULL(VendorCode, '') IN ('', '0') OR x.VendorId = VendorCode)
     AND (IFNULL(Room, '') IN ('', '0') OR x.RoomId = Room)
   ORDER BY x.AssetCode
   LIMIT vSkip, vSize;
END //

-- frmAssetStatusRpt: the active assets with their status; Status is a tbl_M_AssetStatus Id.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetStatusReport(IN Mode VARCHAR(20), IN DepartmentId VARCHAR(50), IN LocationId VARCHAR(50),
  IN BrandId VARCHAR(50), IN CategoryId VARCHAR(50), IN SubCategoryId VARCHAR(50), IN VendorId VARCHAR(50),
  IN EmployeeId VARCHAR(50), IN Status VARCHAR(50), IN RoomId VARCHAR(50))
BEGIN
  SELECT x.AssetCode, x.AssetName, x.StatusName AS Status, x.CategoryName AS Category, x.SubCategoryName AS SubCategory,
         x.BrandName AS Brand, x.VendorName AS Vendor, x.DepartmentName AS Department, x.EmployeeName AS Employee,
         x.LocationName AS Location, x.RoomName AS Room, IF(x.isAssigned = 1, 'Assigned', 'Not Assigned') AS Assigned
    FROM vwReportAsset x
   WHERE x.IsActive = 1
     AND (IFNULL(DepartmentId, '') IN ('', '0') OR x.DepartmentId = DepartmentId)
     AND (IFNULL(LocationId, '') IN ('', '0') OR x.LocationId = LocationId)
     AND (IFNULL(BrandId, '') IN ('', '0') OR x.BrandId = BrandId)
     AND (IFNULL(CategoryId, '') IN ('', '0') OR x.CategoryId = CategoryId)
     AND (IFNULL(SubCategoryId, '') IN ('', '0') OR x.SubCategoryId = SubCategoryId)
     AND (IFNULL(VendorId, '') IN ('', '0') OR x.VendorId = VendorId)
     AND (IFNULL(EmployeeId, '') IN ('', '0') OR x.EmployeeId = EmployeeId)
     AND (IFNULL(Status, '') IN ('', '0') OR x.StatusId = Status)
     AND (IFNULL(RoomId, '') IN ('', '0') OR x.RoomId = RoomId)
   ORDER BY x.AssetCode;
END //

-- frmAssetWarrantyRpt: the active assets that have a warranty. Warranty 'Y': still under
-- warranty (ends today or later); 'N': expired.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetWarrantyReport(IN Mode VARCHAR(20), IN LocationId VARCHAR(50), IN BlockId VARCHAR(50),
  IN FloorId VARCHAR(50), IN RoomId VARCHAR(50), IN DepartmentId VARCHAR(50), IN CubicalId VARCHAR(50), IN EmployeeId VARCHAR(50),
  IN BrandId VARCHAR(50), IN CategoryId VARCHAR(50), IN SubCategoryId VARCHAR(50), IN VendorId VARCHAR(50), IN Warranty VARCHAR(10))
BEGIN
  SELECT x.AssetCode, x.AssetName, DATE_FORMAT(x.WarrantyStartDate, '%d/%m/%Y') AS WarrantyStartDate,
         DATE_FORMAT(x.WarrantyEndDate, '%d/%m/%Y') AS WarrantyEndDate,
         IF(x.WarrantyEndDate >= CURDATE(), 'Under Warranty', 'Expired') AS WarrantyStatus,
         x.CategoryName AS Category, x.SubCategoryName AS SubCategory, x.BrandName AS Brand, x.VendorName AS Vendor,
         x.DepartmentName AS Department, x.EmployeeName AS Employee, x.LocationName AS Location, x.BlockName AS Block,
         x.FloorName AS Floor, x.RoomName AS Room, x.CubicalName AS Cubical
    FROM vwReportAsset x
   WHERE x.IsActive = 1 AND (x.Warranty = 1 OR x.WarrantyEndDate IS NOT NULL)
     AND (IFNULL(LocationId, '') IN ('', '0') OR x.LocationId = LocationId)
     AND (IFNULL(BlockId, '') IN ('', '0') OR x.BlockId = BlockId)
     AND (IFNULL(FloorId, '') IN ('', '0') OR x.FloorId = FloorId)
     AND (IFNULL(RoomId, '') IN ('', '0') OR x.RoomId = RoomId)
     AND (IFNULL(DepartmentId, '') IN ('', '0') OR x.DepartmentId = DepartmentId)
     AND (IFNULL(CubicalId, '') IN ('', '0') OR x.CubicalId = CubicalId)
     AND (IFNULL(EmployeeId, '') IN ('', '0') OR x.EmployeeId = EmployeeId)
     AND (IFNULL(BrandId, '') IN ('', '0') OR x.BrandId = BrandId)
     AND (IFNULL(CategoryId, '') IN ('', '0') OR x.CategoryId = CategoryId)
     AND (IFNULL(SubCategoryId, '') IN ('', '0') OR x.SubCategoryId = SubCategoryId)
     AND (IFNULL(VendorId, '') IN ('', '0') OR x.VendorId = VendorId)
     AND (IFNULL(Warranty, '') IN ('', '0')
          OR (Warranty = 'Y' AND x.WarrantyEndDate >= CURDATE())
          OR (Warranty = 'N' AND x.WarrantyEndDate < CURDATE()))
   ORDER BY x.AssetCode;
END //

-- frmAssetAMCRpt: the active assets under AMC whose AMC period lies within the dates given.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetAMCReport(IN Mode VARCHAR(20), IN AssetCode VARCHAR(50), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20))
BEGIN
  SELECT x.AssetCode, x.AssetName, x.AMCVendorName AS AMCVendor, DATE_FORMAT(x.AMCStartDate, '%d/%m/%Y') AS AMCStartDate,
         DATE_FORMAT(x.AMCEndDate, '%d/%m/%Y') AS AMCEndDate, x.AMCAmount, x.LocationName AS Location,
         x.DepartmentName AS Department, x.EmployeeName AS Employee
    FROM vwReportAsset x
   WHERE x.IsActive = 1 AND (x.AMC = 1 OR x.AMCEndDate IS NOT NULL)
     AND (IFNULL(AssetCode, '') IN ('', '0') OR x.AssetCode = AssetCode)
     AND (IFNULL(FromDate, '') = '' OR x.AMCStartDate >= FromDate)
     AND (IFNULL(ToDate, '') = '' OR x.AMCEndDate <= ToDate)
   ORDER BY x.AssetCode;
END //

-- AssetAssingReport: the assignments (tbl_T_AssetAssigning) narrowed by the filters given; the
-- spGetAssetAssignmentDetailsBy... procedures below are the page's calls, each passing its own.
CREATE OR REPLACE PROCEDURE spGetAssetAssignmentDetails(IN pAssetCode VARCHAR(50), IN pEmployeeId VARCHAR(50), IN pAssignedById VARCHAR(50), IN pDate VARCHAR(20))
BEGIN
  SELECT s.AssetCode, a.AssetName,
         COALESCE(NULLIF(e.EmployeeName, ''), TRIM(CONCAT(IFNULL(e.FirstName, ''), ' ', IFNULL(e.LastName, '')))) AS Employee,
         d.DepartmentName AS Department, l.LocationName AS Location, b.BlockName AS Block, f.FloorName AS Floor,
         r.RoomName AS Room, cu.CubicalName AS Cubical, DATE_FORMAT(s.AssignedDate, '%d/%m/%Y') AS AssignedDate,
         u.UserName AS AssignedBy, s.Comments, IF(s.Status = 1, 'Yes', 'No') AS Current
    FROM tbl_T_AssetAssigning s
    LEFT JOIN tbl_M_Asset a ON a.AssetCode = s.AssetCode
    LEFT JOIN tbl_M_Employee e ON e.Id = s.Employee
    LEFT JOIN tbl_M_Department d ON d.Id = s.Department
    LEFT JOIN tbl_M_Location l ON l.Id = s.Location
    LEFT JOIN tbl_M_Block b ON b.Id = s.Block
    LEFT JOIN tbl_M_Floor f ON f.Id = s.Floor
    LEFT JOIN tbl_M_Room r ON r.Id = s.Room
    LEFT JOIN tbl_M_Cubical cu ON cu.Id = s.Cubical
    LEFT JOIN tbl_M_User u ON u.Id = s.AssignedBy
   WHERE (IFNULL(pAssetCode, '') IN ('', '0') OR s.AssetCode = pAssetCode)
     AND (IFNULL(pEmployeeId, '') IN ('', '0') OR s.Employee = pEmployeeId)
     AND (IFNULL(pAssignedById, '') IN ('', '0') OR s.AssignedBy = pAssignedById)
     AND (IFNULL(pDate, '') = '' OR s.AssignedDate = pDate)
   ORDER BY s.AssignedDate DESC, s.Id DESC;
END //

CREATE OR REPLACE PROCEDURE spGetAssetAssignmentDetailsByCode(IN AssetCode VARCHAR(50))
BEGIN CALL spGetAssetAssignmentDetails(AssetCode, NULL, NULL, NULL); END //
CREATE OR REPLACE PROCEDURE spGetAssetAssignmentDetailsByEmployeeName(IN EmployeeId VARCHAR(50))
BEGIN CALL spGetAssetAssignmentDetails(NULL, EmployeeId, NULL, NULL); END //
CREATE OR REPLACE PROCEDURE spGetAssetAssignmentDetailsByAssignedById(IN AssignedById VARCHAR(50))
BEGIN CALL spGetAssetAssignmentDetails(NULL, NULL, AssignedById, NULL); END //
CREATE OR REPLACE PROCEDURE spGetAssetAssignmentDetailsByCodeAndEmployeeName(IN AssetCode VARCHAR(50), IN EmployeeId VARCHAR(50))
BEGIN CALL spGetAssetAssignmentDetails(AssetCode, EmployeeId, NULL, NULL); END //
CREATE OR REPLACE PROCEDURE spGetAssetAssignmentDetailsByCodeEmployeeAndAssignedBy(IN AssetCode VARCHAR(50), IN EmployeeId VARCHAR(50), IN AssignedById VARCHAR(50))
BEGIN CALL spGetAssetAssignmentDetails(AssetCode, EmployeeId, AssignedById, NULL); END //
CREATE OR REPLACE PROCEDURE spGetAssetAssignmentDetailsByDate(IN SelectedDate VARCHAR(20))
BEGIN CALL spGetAssetAssignmentDetails(NULL, NULL, NULL, SelectedDate); END //
CREATE OR REPLACE PROCEDURE spGetAssetAssignmentDetailsByCodeEmployeeAssignedByAndDate(IN AssetCode VARCHAR(50), IN EmployeeId VARCHAR(50), IN AssignedById VARCHAR(50), IN SelectedDate VARCHAR(20))
BEGIN CALL spGetAssetAssignmentDetails(AssetCode, EmployeeId, AssignedById, SelectedDate); END //

-- Assethistory: what happened to an asset (or to every asset when AssetCode is NULL): its
-- assignments, hand-overs and disposals, latest first. Date (dd/MM/yyyy) keeps that day's.
CREATE OR REPLACE PROCEDURE spGetAssetDetailsByCode(IN AssetCode VARCHAR(50), IN Date VARCHAR(20))
BEGIN
  DECLARE vDate DATE DEFAULT STR_TO_DATE(NULLIF(Date, ''), '%d/%m/%Y');
  SELECT h.AssetCode, a.AssetName, h.Activity, DATE_FORMAT(h.ActivityDate, '%d/%m/%Y') AS ActivityDate,
         COALESCE(NULLIF(e.EmployeeName, ''), TRIM(CONCAT(IFNULL(e.FirstName, ''), ' ', IFNULL(e.LastName, '')))) AS Employee,
         l.LocationName AS Location, u.UserName AS DoneBy, h.Remarks
    FROM (SELECT s.Id, s.AssetCode, 'Assigned' AS Activity, s.AssignedDate AS ActivityDate, s.Employee, s.Location, s.AssignedBy AS UserId, s.Comments AS Remarks
            FROM tbl_T_AssetAssigning s
          UNION ALL
          SELECT o.Id, o.AssetCode, 'Handed Over', o.HandOverDate, o.Employee, NULL, o.ApprovedBy, o.Remarks
            FROM tbl_T_AssetHandOver o
          UNION ALL
          SELECT p.Id, p.AssetCode, 'Disposed', p.DisposedDate, NULL, NULL, p.DisposedBy, p.Description
            FROM tbl_T_AssetDisposal p) h
    LEFT JOIN tbl_M_Asset a ON a.AssetCode = h.AssetCode
    LEFT JOIN tbl_M_Employee e ON e.Id = h.Employee
    LEFT JOIN tbl_M_Location l ON l.Id = h.Location
    LEFT JOIN tbl_M_User u ON u.Id = h.UserId
   WHERE (IFNULL(AssetCode, '') = '' OR h.AssetCode = AssetCode)
     AND (vDate IS NULL OR h.ActivityDate = vDate)
   ORDER BY h.ActivityDate DESC, h.Activity, h.Id DESC;
END //

-- frmAssetTrackingReport: where assets were assigned (tbl_T_AssetAssigning), filtered by the
-- place of the assignment and its date. AssetCode is the asset's Id (the page's list value).
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetTrackingReport(IN Mode VARCHAR(20), IN DepartmentId VARCHAR(50), IN LocationId VARCHAR(50),
  IN BlockId VARCHAR(50), IN FloorId VARCHAR(50), IN RoomId VARCHAR(50), IN CubicalId VARCHAR(50), IN EmployeeId VARCHAR(50),
  IN AssetCode VARCHAR(50), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20))
BEGIN
  SELECT s.AssetCode, a.AssetName, DATE_FORMAT(s.AssignedDate, '%d/%m/%Y') AS AssignedDate,
         COALESCE(NULLIF(e.EmployeeName, ''), TRIM(CONCAT(IFNULL(e.FirstName, ''), ' ', IFNULL(e.LastName, '')))) AS Employee,
         d.DepartmentName AS Department, l.LocationName AS Location, b.BlockName AS Block, f.FloorName AS Floor,
         r.RoomName AS Room, cu.CubicalName AS Cubical, u.UserName AS AssignedBy, IF(s.Status = 1, 'Yes', 'No') AS Current
    FROM tbl_T_AssetAssigning s
    LEFT JOIN tbl_M_Asset a ON a.AssetCode = s.AssetCode
    LEFT JOIN tbl_M_Employee e ON e.Id = s.Employee
    LEFT JOIN tbl_M_Department d ON d.Id = s.Department
    LEFT JOIN tbl_M_Location l ON l.Id = s.Location
    LEFT JOIN tbl_M_Block b ON b.Id = s.Block
    LEFT JOIN tbl_M_Floor f ON f.Id = s.Floor
    LEFT JOIN tbl_M_Room r ON r.Id = s.Room
    LEFT JOIN tbl_M_Cubical cu ON cu.Id = s.Cubical
    LEFT JOIN tbl_M_User u ON u.Id = s.AssignedBy
   WHERE (IFNULL(DepartmentId, '') IN ('', '0') OR s.Department = DepartmentId)
     AND (IFNULL(LocationId, '') IN ('', '0') OR s.Location = LocationId)
     AND (IFNULL(BlockId, '') IN ('', '0') OR s.Block = BlockId)
     AND (IFNULL(FloorId, '') IN ('', '0') OR s.Floor = FloorId)
     AND (IFNULL(RoomId, '') IN ('', '0') OR s.Room = RoomId)
     AND (IFNULL(CubicalId, '') IN ('', '0') OR s.Cubical = CubicalId)
     AND (IFNULL(EmployeeId, '') IN ('', '0') OR s.Employee = EmployeeId)
     AND (IFNULL(AssetCode, '') IN ('', '0') OR a.Id = AssetCode)
     AND (IFNULL(FromDate, '') = '' OR s.AssignedDate >= FromDate)
     AND (IFNULL(ToDate, '') = '' OR s.AssignedDate <= ToDate)
   ORDER BY s.AssignedDate DESC, s.Id DESC;
END //

-- frmAssetHandOver (report): the hand-overs. AssetCode is the asset's Id (the page's list value).
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetHandOverReport(IN Mode VARCHAR(20), IN AssetCode VARCHAR(600), IN EmployeeId VARCHAR(50),
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20))
BEGIN
  SELECT o.AssetCode, a.AssetName,
         COALESCE(NULLIF(e.EmployeeName, ''), TRIM(CONCAT(IFNULL(e.FirstName, ''), ' ', IFNULL(e.LastName, '')))) AS Employee,
         DATE_FORMAT(o.HandOverDate, '%d/%m/%Y') AS HandOverDate, u.UserName AS CheckedBy, st.StatusName AS Status, o.Remarks
    FROM tbl_T_AssetHandOver o
    LEFT JOIN tbl_M_Asset a ON a.AssetCode = o.AssetCode
    LEFT JOIN tbl_M_Employee e ON e.Id = o.Employee
    LEFT JOIN tbl_M_User u ON u.Id = o.ApprovedBy
    LEFT JOIN tbl_M_AssetStatus st ON st.Id = o.Status
   WHERE (IFNULL(AssetCode, '') IN ('', '0') OR a.Id = AssetCode)
     AND (IFNULL(EmployeeId, '') IN ('', '0') OR o.Employee = EmployeeId)
     AND (IFNULL(FromDate, '') = '' OR o.HandOverDate >= FromDate)
     AND (IFNULL(ToDate, '') = '' OR o.HandOverDate <= ToDate)
   ORDER BY o.HandOverDate DESC, o.Id DESC;
END //

-- frmAssetDisposalRpt: the disposals, filtered by where the asset is and the disposal date.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetDisposalReport(IN DepartmentId VARCHAR(50), IN LocationId VARCHAR(50), IN BlockId VARCHAR(50),
  IN FloorId VARCHAR(50), IN RoomId VARCHAR(50), IN CubicalId VARCHAR(50), IN EmployeeId VARCHAR(50), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20))
BEGIN
  SELECT p.AssetCode, IFNULL(x.AssetName, p.Name) AS AssetName, DATE_FORMAT(p.DisposedDate, '%d/%m/%Y') AS DisposedDate,
         p.DisposedPrice, u.UserName AS DisposedBy, p.Description AS Remarks, p.ApprovalStatus,
         x.DepartmentName AS Department, x.LocationName AS Location, x.BlockName AS Block, x.FloorName AS Floor,
         x.RoomName AS Room, x.CubicalName AS Cubical, x.EmployeeName AS Employee
    FROM tbl_T_AssetDisposal p
    LEFT JOIN vwReportAsset x ON x.AssetCode = p.AssetCode
    LEFT JOIN tbl_M_User u ON u.Id = p.DisposedBy
   WHERE (IFNULL(DepartmentId, '') IN ('', '0') OR x.DepartmentId = DepartmentId)
     AND (IFNULL(LocationId, '') IN ('', '0') OR x.LocationId = LocationId)
     AND (IFNULL(BlockId, '') IN ('', '0') OR x.BlockId = BlockId)
     AND (IFNULL(FloorId, '') IN ('', '0') OR x.FloorId = FloorId)
     AND (IFNULL(RoomId, '') IN ('', '0') OR x.RoomId = RoomId)
     AND (IFNULL(CubicalId, '') IN ('', '0') OR x.CubicalId = CubicalId)
     AND (IFNULL(EmployeeId, '') IN ('', '0') OR x.EmployeeId = EmployeeId)
     AND (IFNULL(FromDate, '') = '' OR p.DisposedDate >= FromDate)
     AND (IFNULL(ToDate, '') = '' OR p.DisposedDate <= ToDate)
   ORDER BY p.DisposedDate DESC, p.Id DESC;
END //

-- frmAssetAuditReport: the audited assets (tbl_T_AssetAudit), filtered by where the asset is,
-- the audit date, its method and its code (AuditCode: AssetAuditId).
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetAuditReport(IN Mode VARCHAR(20), IN DepartmentId VARCHAR(50), IN LocationId VARCHAR(50),
  IN BlockId VARCHAR(50), IN FloorId VARCHAR(50), IN RoomId VARCHAR(50), IN CubicalId VARCHAR(50), IN EmployeeId VARCHAR(50),
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), IN Method VARCHAR(20), IN AuditCode VARCHAR(50))
BEGIN
  SELECT t.AssetAuditId AS AuditCode, t.Method, DATE_FORMAT(t.CreatedDate, '%d/%m/%Y') AS AuditDate, t.AssetCode, x.AssetName,
         IF(t.Scan = 'Y', 'Found', 'Not Found') AS Scan, x.DepartmentName AS Department, x.LocationName AS Location,
         x.BlockName AS Block, x.FloorName AS Floor, x.RoomName AS Room, x.CubicalName AS Cubical, x.EmployeeName AS Employee,
         t.CreatedBy AS AuditedBy
    FROM tbl_T_AssetAudit t
    LEFT JOIN vwReportAsset x ON x.AssetCode = t.AssetCode
   WHERE (IFNULL(DepartmentId, '') IN ('', '0') OR x.DepartmentId = DepartmentId)
     AND (IFNULL(LocationId, '') IN ('', '0') OR x.LocationId = LocationId)
     AND (IFNULL(BlockId, '') IN ('', '0') OR x.BlockId = BlockId)
     AND (IFNULL(FloorId, '') IN ('', '0') OR x.FloorId = FloorId)
     AND (IFNULL(RoomId, '') IN ('', '0') OR x.RoomId = RoomId)
     AND (IFNULL(CubicalId, '') IN ('', '0') OR x.CubicalId = CubicalId)
     AND (IFNULL(EmployeeId, '') IN ('', '0') OR x.EmployeeId = EmployeeId)
     AND (IFNULL(FromDate, '') = '' OR DATE(t.CreatedDate) >= FromDate)
     AND (IFNULL(ToDate, '') = '' OR DATE(t.CreatedDate) <= ToDate)
     AND (IFNULL(Method, '') IN ('', '0') OR t.Method = Method)
     AND (IFNULL(AuditCode, '') IN ('', '0') OR t.AssetAuditId = AuditCode)
   ORDER BY t.AssetAuditId DESC, t.AssetCode;
END //

-- frmAssetGRNRpt: every GRN line with its header.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetGRNReport(IN Mode VARCHAR(20))
BEGIN
  SELECT h.GRNNo, DATE_FORMAT(h.CreatedDate, '%d/%m/%Y') AS GRNDate, h.GRNStatus, g.RequestId, g.AssetName,
         br.BrandName AS Brand, v.VendorName AS Vendor, g.Qty, g.Price, g.PurchaseDate,
         d.DepartmentName AS Department, l.LocationName AS Location, c.CategoryName AS Category, sc.SubCategoryName AS SubCategory
    FROM tbl_T_GRNHeader h
    JOIN tbl_T_GRNDetail g ON g.GRNNo = h.GRNNo
    LEFT JOIN tbl_M_Brand br ON br.Id = g.BrandId
    LEFT JOIN tbl_M_Vendor v ON v.Id = g.VendorId
    LEFT JOIN tbl_M_Department d ON d.Id = g.DepartmentId
    LEFT JOIN tbl_M_Location l ON l.Id = g.LocationId
    LEFT JOIN tbl_M_Category c ON c.Id = g.CategoryId
    LEFT JOIN tbl_M_SubCategory sc ON sc.Id = g.SubCategoryId
   ORDER BY h.CreatedDate DESC, h.GRNNo DESC, g.Id;
END //

DELIMITER ;
