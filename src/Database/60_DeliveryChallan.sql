-- Delivery challan: entry, approval, print, return and report (pages under DeliveryChallan/).
-- Parameters share names with columns, so every column is written with its table's alias.
DELIMITER //

-- Every read and status change of the DC pages, by @Mode:
--   Load                         next DC number; departments (Name); DC types (DCType)
--   SearchAsset                  active assets by code (@AssetCode) or name (@AssetName)
--   SearchDispatchNo             DCs waiting for approval
--   GetDispatchDetails           header and lines of a DC (approval)
--   DCApproval                   sets the approval status (@Status Y approved, C rejected)
--   SearchDispatchNoforDCPrint   approved DCs
--   GetDispatchDetailsforDCPrint header and lines of an approved DC
--   DCPrint                      marks the DC printed
--   SearchDispatchNoforDCReturn  approved returnable DCs with something still out
--   GetDCReturnDetails           lines of an approved returnable DC with their balance
CREATE OR REPLACE PROCEDURE USP_GetDataforDC(IN Mode VARCHAR(50), IN DispatchNo VARCHAR(50), IN Status VARCHAR(10),
  IN AssetCode VARCHAR(100), IN AssetName VARCHAR(200))
BEGIN
  IF Mode = 'Load' THEN
    SELECT CONCAT('DC', LPAD(IFNULL(MAX(CAST(SUBSTRING(h.DispatchNo, 3) AS UNSIGNED)), 0) + 1, 5, '0')) AS NextDCNo
    FROM tblDispatchHeader h WHERE h.DispatchNo REGEXP '^DC[0-9]+$';
    SELECT d.DepartmentName AS Name FROM tbl_M_Department d WHERE d.IsActive = 1 ORDER BY d.DepartmentName;
    SELECT 'Returnable' AS DCType UNION ALL SELECT 'Non Returnable';
  ELSEIF Mode = 'SearchAsset' THEN
    SELECT a.AssetCode, a.AssetName, IFNULL(a.VendorId, '') AS VendorId, IFNULL(a.UnitPrice, 0) AS UnitPrice
    FROM tbl_M_Asset a
    WHERE a.IsActive = 1
      AND (AssetCode IS NULL OR a.AssetCode LIKE CONCAT('%', AssetCode, '%'))
      AND (AssetName IS NULL OR a.AssetName LIKE CONCAT('%', AssetName, '%'))
    ORDER BY a.AssetCode LIMIT 20;
  ELSEIF Mode = 'SearchDispatchNo' THEN
    SELECT h.DispatchNo FROM tblDispatchHeader h
    WHERE h.Status = 'N' AND h.DispatchNo LIKE CONCAT('%', IFNULL(DispatchNo, ''), '%')
    ORDER BY h.DispatchNo LIMIT 20;
  ELSEIF Mode IN ('GetDispatchDetails', 'GetDispatchDetailsforDCPrint') THEN
    SELECT h.DispatchNo, DATE_FORMAT(h.DispatchDate, '%d/%m/%Y') AS DispatchDate, h.DispatchBy, h.DCType,
      h.BillTo, h.DeliveryAt, DATE_FORMAT(h.ReturnDate, '%d/%m/%Y') AS ReturnDate, h.RequestedDepartment, h.TruckNo
    FROM tblDispatchHeader h
    WHERE h.DispatchNo = DispatchNo AND h.Status = IF(Mode = 'GetDispatchDetails', 'N', 'Y');
    SELECT d.AssetCode, d.AssetName, d.Quantity, d.Value, d.Remarks
    FROM tblDispatchDetails d INNER JOIN tblDispatchHeader h ON h.DispatchNo = d.DispatchNo
    WHERE d.DispatchNo = DispatchNo AND h.Status = IF(Mode = 'GetDispatchDetails', 'N', 'Y')
    ORDER BY d.Id;
  ELSEIF Mode = 'DCApproval' THEN
    UPDATE tblDispatchHeader h SET h.Status = Status, h.ApprovedDate = NOW()
    WHERE h.DispatchNo = DispatchNo AND h.Status = 'N';
  ELSEIF Mode = 'SearchDispatchNoforDCPrint' THEN
    SELECT h.DispatchNo FROM tblDispatchHeader h
    WHERE h.Status = 'Y' AND h.DispatchNo LIKE CONCAT('%', IFNULL(DispatchNo, ''), '%')
    ORDER BY h.DispatchNo LIMIT 20;
  ELSEIF Mode = 'DCPrint' THEN
    UPDATE tblDispatchHeader h SET h.PrintStatus = 'Y', h.PrintDate = NOW()
    WHERE h.DispatchNo = DispatchNo AND h.Status = 'Y';
  ELSEIF Mode = 'SearchDispatchNoforDCReturn' THEN
    SELECT DISTINCT h.DispatchNo FROM tblDispatchHeader h
    INNER JOIN tblDispatchDetails d ON d.DispatchNo = h.DispatchNo AND d.BalanceQty > 0
    WHERE h.Status = 'Y' AND h.DCType = 'Returnable' AND h.DispatchNo LIKE CONCAT('%', IFNULL(DispatchNo, ''), '%')
    ORDER BY h.DispatchNo LIMIT 20;
  ELSEIF Mode = 'GetDCReturnDetails' THEN
    SELECT d.DispatchNo, d.AssetCode, d.AssetName, d.Quantity AS ActualQty, d.ReturnQty, d.BalanceQty
    FROM tblDispatchDetails d INNER JOIN tblDispatchHeader h ON h.DispatchNo = d.DispatchNo
    WHERE d.DispatchNo = DispatchNo AND h.Status = 'Y' AND h.DCType = 'Returnable'
    ORDER BY d.Id;
  END IF;
END //

-- Saves a DC: the header, its lines (@DCDetails: the JSON array the entry page builds, one
-- object a line with AssetCode, AssetName, Quantity, UnitPrice, VendorId, Remarks) and a mail row
-- a line in tblDCEntryMail. @Status is the DC type.
CREATE OR REPLACE PROCEDURE USP_SaveDC(IN DispatchNo VARCHAR(50), IN DispatchDate VARCHAR(20), IN DispatchBy VARCHAR(100),
  IN TruckNo VARCHAR(50), IN Status VARCHAR(50), IN BillTo VARCHAR(500), IN DeliveryAt VARCHAR(500), IN ReturnDate VARCHAR(20),
  IN RequestedDepartment VARCHAR(200), IN BillGSTIN VARCHAR(50), IN DeliveryGSTIN VARCHAR(50), IN Currency VARCHAR(20),
  IN ElectronicReference VARCHAR(200), IN RemarksRPT VARCHAR(500), IN VendorNo VARCHAR(50), IN DCDetails LONGTEXT,
  IN `User` VARCHAR(100), IN FileContent VARCHAR(500))
BEGIN
  INSERT INTO tblDispatchHeader (DispatchNo, DispatchDate, DispatchBy, TruckNo, DCType, BillTo, DeliveryAt, ReturnDate,
    RequestedDepartment, BillGSTIN, DeliveryGSTIN, Currency, ElectronicReference, RemarksRPT, VendorNo, FileContent, CreatedBy)
  VALUES (DispatchNo, NULLIF(DispatchDate, ''), DispatchBy, TruckNo, Status, BillTo, DeliveryAt, NULLIF(ReturnDate, ''),
    RequestedDepartment, BillGSTIN, DeliveryGSTIN, Currency, ElectronicReference, RemarksRPT, VendorNo, FileContent, `User`);

  INSERT INTO tblDispatchDetails (DispatchNo, AssetCode, AssetName, HSNCode, Quantity, UnitPrice, Value, Remarks, VendorId, ReturnQty, BalanceQty)
  SELECT DispatchNo, j.AssetCode, j.AssetName, j.HSNCode, IFNULL(j.Quantity, 0), IFNULL(j.UnitPrice, 0),
    IFNULL(j.Quantity, 0) * IFNULL(j.UnitPrice, 0), j.Remarks, j.VendorId, 0, IFNULL(j.Quantity, 0)
  FROM JSON_TABLE(IFNULL(NULLIF(DCDetails, ''), '[]'), '$[*]' COLUMNS (
    AssetCode VARCHAR(50) PATH '$.AssetCode', AssetName VARCHAR(200) PATH '$.AssetName', HSNCode VARCHAR(50) PATH '$.HSNCode',
    Quantity DECIMAL(18,2) PATH '$.Quantity', UnitPrice DECIMAL(18,2) PATH '$.UnitPrice',
    Remarks VARCHAR(500) PATH '$.Remarks', VendorId VARCHAR(50) PATH '$.VendorId')) j;

  INSERT INTO tblDCEntryMail (DispatchNo, PartNo, PartName, HSNCode, Quantity, Value, Mail, Type, RemainderDate)
  SELECT d.DispatchNo, d.AssetCode, d.AssetName, d.HSNCode, d.Quantity, d.Value, 'N', 'DC', NULLIF(ReturnDate, '')
  FROM tblDispatchDetails d WHERE d.DispatchNo = DispatchNo;
END //

-- Books a returned quantity against one line of a DC and keeps the return with its attachment.
CREATE OR REPLACE PROCEDURE USP_SaveDCReturn(IN DispatchNo VARCHAR(50), IN PartNo VARCHAR(50), IN ReturnQty VARCHAR(20),
  IN FileContent VARCHAR(500))
BEGIN
  DECLARE dQty DECIMAL(18,2) DEFAULT IFNULL(CAST(NULLIF(ReturnQty, '') AS DECIMAL(18,2)), 0);
  UPDATE tblDispatchDetails d SET d.ReturnQty = d.ReturnQty + dQty, d.BalanceQty = d.BalanceQty - dQty
  WHERE d.DispatchNo = DispatchNo AND d.AssetCode = PartNo;
  IF ROW_COUNT() > 0 THEN
    INSERT INTO tblDispatchReturn (DispatchNo, AssetCode, ReturnQty, FileContent) VALUES (DispatchNo, PartNo, dQty, FileContent);
  END IF;
END //

-- The report page, by @Mode: Load (DC types), LoadReport (a row a DC line, filtered by DC type
-- unless '0', dispatch number, asset code and dispatch dates when given), SearchDispatchNo,
-- SearchAsset (asset codes on DCs).
CREATE OR REPLACE PROCEDURE USP_GetDataForDCReport(IN Mode VARCHAR(50), IN DispatchNo VARCHAR(50), IN DCType VARCHAR(50),
  IN AssetCode VARCHAR(100), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20))
BEGIN
  IF Mode = 'Load' THEN
    SELECT 'Returnable' AS DCType UNION ALL SELECT 'Non Returnable';
  ELSEIF Mode = 'LoadReport' THEN
    SELECT h.DispatchNo, DATE_FORMAT(h.DispatchDate, '%d/%m/%Y') AS DispatchDate, h.DCType, h.RequestedDepartment AS Department,
      h.DispatchBy, h.BillTo, h.DeliveryAt, d.AssetCode, d.AssetName, d.Quantity, d.Value,
      CASE h.Status WHEN 'Y' THEN 'Approved' WHEN 'C' THEN 'Rejected' ELSE 'Pending' END AS Status,
      IF(h.PrintStatus = 'Y', 'Yes', 'No') AS Printed,
      DATE_FORMAT(h.ReturnDate, '%d/%m/%Y') AS ReturnDate, d.ReturnQty, d.BalanceQty
    FROM tblDispatchHeader h INNER JOIN tblDispatchDetails d ON d.DispatchNo = h.DispatchNo
    WHERE (IFNULL(DCType, '0') IN ('0', '') OR h.DCType = DCType)
      AND (DispatchNo IS NULL OR h.DispatchNo = DispatchNo)
      AND (AssetCode IS NULL OR d.AssetCode = AssetCode)
      AND (NULLIF(FromDate, '') IS NULL OR h.DispatchDate >= FromDate)
      AND (NULLIF(ToDate, '') IS NULL OR h.DispatchDate <= ToDate)
    ORDER BY h.DispatchDate, h.DispatchNo, d.Id;
  ELSEIF Mode = 'SearchDispatchNo' THEN
    SELECT h.DispatchNo FROM tblDispatchHeader h
    WHERE h.DispatchNo LIKE CONCAT('%', IFNULL(DispatchNo, ''), '%') ORDER BY h.DispatchNo LIMIT 20;
  ELSEIF Mode = 'SearchAsset' THEN
    SELECT DISTINCT d.AssetCode FROM tblDispatchDetails d
    WHERE d.AssetCode LIKE CONCAT('%', IFNULL(AssetCode, ''), '%') ORDER BY d.AssetCode LIMIT 20;
  END IF;
END //

DELIMITER ;
