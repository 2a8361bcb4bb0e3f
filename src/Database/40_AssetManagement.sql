-- Asset management: assign (frmAssetAssign), hand over (frmAssetHandOver), dispose
-- (frmAssetDisposal), approve or revert disposals (frmAssetDisposalAprovalList) and audit
-- (frmAssetAudit, with its move of an asset to the audited place). MariaDB.
-- The pages send ids as text, '0' or '' for "none"; fnAssetId turns those into NULL. Dates come as
-- yyyy-MM-dd (through clsCommon.fncGetDateFormat) or as typed (dd/MM/yyyy); fnAssetDate reads both.
-- An asset's state: tbl_M_Asset.isAssigned (1 while it has a current assignment, Status 1 in
-- tbl_T_AssetAssigning), StatusId 4 (Disposed) from its disposal's save until a revert.

DELIMITER //

-- ---------- Assign ----------
-- Modes: SearchAssetCode (AssetCode = typed prefix) -> AssetCode;
-- AssetAssignmentDetails -> the asset's latest assignment (Status, Employee and AssignedBy as
-- list ids, Comments, AssignedDueDate dd/MM/yyyy); GetEmployee -> EmpName of its current one.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetAssigning(IN Mode VARCHAR(50), IN AssetCode VARCHAR(50))
BEGIN
  IF Mode = 'SearchAssetCode' THEN
    SELECT a.AssetCode FROM tbl_M_Asset a
     WHERE a.IsActive = 1 AND IFNULL(a.StatusId, 0) <> 4 AND a.AssetCode LIKE CONCAT(TRIM(IFNULL(AssetCode, '')), '%')
     ORDER BY a.AssetCode LIMIT 20;
  ELSEIF Mode = 'AssetAssignmentDetails' THEN
    SELECT s.Id, s.AssetCode, s.Status, IFNULL(s.Employee, 0) AS Employee, IFNULL(s.AssignedBy, 0) AS AssignedBy,
           IFNULL(s.Comments, '') AS Comments, IFNULL(DATE_FORMAT(s.AssignedDueDate, '%d/%m/%Y'), '') AS AssignedDueDate,
           DATE_FORMAT(s.AssignedDate, '%d/%m/%Y') AS AssignedDate
      FROM tbl_T_AssetAssigning s WHERE s.AssetCode = TRIM(AssetCode) ORDER BY s.Id DESC LIMIT 1;
  ELSEIF Mode = 'GetEmployee' THEN
    SELECT e.EmployeeName AS EmpName FROM tbl_T_AssetAssigning s
      INNER JOIN tbl_M_Employee e ON e.Id = s.Employee
     WHERE s.AssetCode = TRIM(AssetCode) AND s.Status = 1;
  END IF;
END //

-- Table 0: the asset (AssetStatus is its StatusId, 4 = Disposed); table 1: isAssigned Y/N with
-- its department and employee ids. Both empty for an unknown code.
CREATE OR REPLACE PROCEDURE sp_GetAssetDetails(IN AssetCode VARCHAR(50))
BEGIN
  SELECT a.AssetCode, a.AssetName AS Description, IFNULL(b.BrandName, '') AS Brand, IFNULL(c.CategoryName, '') AS Category,
         IFNULL(d.DepartmentName, '') AS Department, IFNULL(e.EmployeeName, '') AS EmpName, IFNULL(a.Model, '') AS Model,
         IFNULL(a.SerialNo, '') AS SerialNo, IFNULL(v.VendorName, '') AS Vendor, IFNULL(sc.SubCategoryName, '') AS SubCategory,
         IFNULL(cl.ClassName, '') AS Class, IFNULL(DATE_FORMAT(a.DateAcquired, '%d/%m/%Y'), '') AS DateAcquired,
         IFNULL(st.StatusName, '') AS StatusName, IFNULL(a.StatusId, 0) AS AssetStatus
    FROM tbl_M_Asset a
    LEFT JOIN tbl_M_Brand b ON b.Id = a.BrandId
    LEFT JOIN tbl_M_Category c ON c.Id = a.CategoryId
    LEFT JOIN tbl_M_Department d ON d.Id = a.DepartmentId
    LEFT JOIN tbl_M_Employee e ON e.Id = a.EmployeeId
    LEFT JOIN tbl_M_Vendor v ON v.Id = a.VendorId
    LEFT JOIN tbl_M_SubCategory sc ON sc.Id = a.SubCategoryId
    LEFT JOIN tbl_M_Class cl ON cl.Id = a.ClassId
    LEFT JOIN tbl_M_AssetStatus st ON st.Id = a.StatusId
   WHERE a.AssetCode = TRIM(AssetCode) AND a.IsActive = 1;
  SELECT IF(a.isAssigned = 1, 'Y', 'N') AS isAssigned, IFNULL(a.DepartmentId, 0) AS DepartmentId, IFNULL(a.EmployeeId, 0) AS EmployeeId
    FROM tbl_M_Asset a WHERE a.AssetCode = TRIM(AssetCode) AND a.IsActive = 1;
END //

-- The moves (from frmAssetAudit) into the asset's current assignment; Status 1 = moved.
CREATE OR REPLACE PROCEDURE sp_GetAssetMovementDetails(IN AssetCode VARCHAR(50))
BEGIN
  SELECT m.Id, m.AssetCode, m.Status, m.FromLocation, m.ToLocation, m.MovedBy, m.MovedDate
    FROM tbl_T_AssetMovement m
    INNER JOIN tbl_T_AssetAssigning s ON s.Id = m.AssignId AND s.Status = 1
   WHERE m.AssetCode = TRIM(AssetCode) ORDER BY m.Id DESC;
END //

-- Names and ids of the places of the asset's latest assignment (frmAssetAssign's update view).
CREATE OR REPLACE PROCEDURE spGetAssetAssignmentInfo(IN AssetCode VARCHAR(50))
BEGIN
  SELECT IFNULL(l.LocationName, '') AS LocationName, IFNULL(d.DepartmentName, '') AS DepartmentName,
         IFNULL(b.BlockName, '') AS BlockName, IFNULL(f.FloorName, '') AS FloorName,
         IFNULL(r.RoomName, '') AS RoomName, IFNULL(c.CubicalName, '') AS CubicalName,
         IFNULL(s.Location, 0) AS LocationId, IFNULL(s.Department, 0) AS DepartmentId, IFNULL(s.Block, 0) AS BlockId,
         IFNULL(s.Floor, 0) AS FloorId, IFNULL(s.Room, 0) AS RoomId, IFNULL(s.Cubical, 0) AS CubicalId
    FROM tbl_T_AssetAssigning s
    LEFT JOIN tbl_M_Location l ON l.Id = s.Location
    LEFT JOIN tbl_M_Department d ON d.Id = s.Department
    LEFT JOIN tbl_M_Block b ON b.Id = s.Block
    LEFT JOIN tbl_M_Floor f ON f.Id = s.Floor
    LEFT JOIN tbl_M_Room r ON r.Id = s.Room
    LEFT JOIN tbl_M_Cubical c ON c.Id = s.Cubical
   WHERE s.AssetCode = TRIM(AssetCode) ORDER BY s.Id DESC LIMIT 1;
END //

-- The chosen employee's place: names for the boxes, ids for the hidden fields.
CREATE OR REPLACE PROCEDURE spGetEmployeeDepartmentInfo(IN EmployeeId VARCHAR(50))
BEGIN
  SELECT IFNULL(e.DepartmentId, 0) AS DepartmentId, IFNULL(d.DepartmentName, '') AS DepartmentName,
         IFNULL(e.LocationId, 0) AS LocationId, IFNULL(l.LocationName, '') AS LocationName,
         IFNULL(e.BlockId, 0) AS BlockId, IFNULL(b.BlockName, '') AS BlockName,
         IFNULL(e.FloorId, 0) AS FloorId, IFNULL(f.FloorName, '') AS FloorName,
         IFNULL(e.RoomId, 0) AS RoomId, IFNULL(r.RoomName, '') AS RoomName,
         IFNULL(e.CubicalId, 0) AS CubicalId, IFNULL(c.CubicalName, '') AS cubicalName
    FROM tbl_M_Employee e
    LEFT JOIN tbl_M_Department d ON d.Id = e.DepartmentId
    LEFT JOIN tbl_M_Location l ON l.Id = e.LocationId
    LEFT JOIN tbl_M_Block b ON b.Id = e.BlockId
    LEFT JOIN tbl_M_Floor f ON f.Id = e.FloorId
    LEFT JOIN tbl_M_Room r ON r.Id = e.RoomId
    LEFT JOIN tbl_M_Cubical c ON c.Id = e.CubicalId
   WHERE e.Id = fnAssetId(EmployeeId);
END //

-- Mode I: a new current assignment (an asset that already had one is moved: the old one is
-- closed and a tbl_T_AssetMovement row names both). Mode U: the current assignment takes the new
-- values (ids left empty keep the old ones). Either way the asset row gets the place and isAssigned.
CREATE OR REPLACE PROCEDURE sp_AssetAssigning(IN Mode VARCHAR(10), IN AssetCode VARCHAR(50), IN Department VARCHAR(50),
  IN Employee VARCHAR(50), IN Block VARCHAR(50), IN Floor VARCHAR(50), IN Cubical VARCHAR(50), IN Room VARCHAR(50),
  IN AssignedDate VARCHAR(50), IN AssignedBy VARCHAR(50), IN Comments VARCHAR(1000), IN Location VARCHAR(50),
  IN SerialNo VARCHAR(200), IN User VARCHAR(100), IN AssignedDueDate VARCHAR(50))
BEGIN
  DECLARE vCode VARCHAR(50) DEFAULT TRIM(AssetCode);
  DECLARE vOld INT DEFAULT (SELECT MAX(s.Id) FROM tbl_T_AssetAssigning s WHERE s.AssetCode = vCode AND s.Status = 1);
  DECLARE vNew INT;
  IF NOT EXISTS (SELECT 1 FROM tbl_M_Asset a WHERE a.AssetCode = vCode AND a.IsActive = 1) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Invalid Asset Code...!';
  END IF;
  IF Mode = 'U' AND vOld IS NOT NULL THEN
    UPDATE tbl_T_AssetAssigning s
       SET s.Department = IFNULL(fnAssetId(Department), s.Department), s.Employee = IFNULL(fnAssetId(Employee), s.Employee),
           s.Location = IFNULL(fnAssetId(Location), s.Location), s.Block = IFNULL(fnAssetId(Block), s.Block),
           s.Floor = IFNULL(fnAssetId(Floor), s.Floor), s.Room = IFNULL(fnAssetId(Room), s.Room),
           s.Cubical = IFNULL(fnAssetId(Cubical), s.Cubical),
           s.AssignedDate = IFNULL(fnAssetDate(AssignedDate), s.AssignedDate), s.AssignedBy = fnAssetId(AssignedBy),
           s.AssignedDueDate = fnAssetDate(AssignedDueDate), s.Comments = Comments, s.SerialNo = SerialNo,
           s.ModifiedBy = User, s.ModifiedDate = NOW()
     WHERE s.Id = vOld;
    SET vNew = vOld;
  ELSE
    UPDATE tbl_T_AssetAssigning s SET s.Status = 0, s.ModifiedBy = User, s.ModifiedDate = NOW()
     WHERE s.AssetCode = vCode AND s.Status = 1;
    INSERT INTO tbl_T_AssetAssigning (AssetCode, Department, Employee, Location, Block, Floor, Room, Cubical,
                                      AssignedDate, AssignedBy, AssignedDueDate, Comments, SerialNo, CreatedBy)
    VALUES (vCode, fnAssetId(Department), fnAssetId(Employee), fnAssetId(Location), fnAssetId(Block), fnAssetId(Floor), fnAssetId(Room),
            fnAssetId(Cubical), IFNULL(fnAssetDate(AssignedDate), CURDATE()), fnAssetId(AssignedBy), fnAssetDate(AssignedDueDate),
            Comments, SerialNo, User);
    SET vNew = LAST_INSERT_ID();
    IF vOld IS NOT NULL THEN
      INSERT INTO tbl_T_AssetMovement (AssetCode, AssignId, FromAssignId, FromLocation, ToLocation, MovedBy)
      SELECT vCode, vNew, vOld, o.Location, fnAssetId(Location), User FROM tbl_T_AssetAssigning o WHERE o.Id = vOld;
    END IF;
  END IF;
  UPDATE tbl_M_Asset a
    JOIN tbl_T_AssetAssigning s ON s.Id = vNew
     SET a.isAssigned = 1, a.EmployeeId = s.Employee, a.DepartmentId = s.Department, a.LocationId = s.Location,
         a.BlockId = s.Block, a.FloorId = s.Floor, a.RoomId = s.Room, a.CubicalId = s.Cubical,
         a.ModifiedBy = User, a.ModifiedDate = NOW()
   WHERE a.AssetCode = vCode;
END //

-- For the assignment mail (frmAssetAssign.fncSendmail): the employee's address and the asset.
CREATE OR REPLACE PROCEDURE GetAssetDetailsWithEmployeeName(IN EmployeeId INT, IN AssetCode VARCHAR(50))
BEGIN
  SELECT e.Email, e.EmployeeName, a.AssetName, a.AssetCode
    FROM tbl_T_AssetAssigning s
    INNER JOIN tbl_M_Employee e ON e.Id = s.Employee
    INNER JOIN tbl_M_Asset a ON a.AssetCode = s.AssetCode
   WHERE s.Employee = EmployeeId AND s.AssetCode = TRIM(AssetCode) AND s.Status = 1;
END //

-- ---------- Hand over ----------
-- Mode Load: 0 employees (Id, EmpName), 1 asset statuses (Id, StatusName; the grid's list),
-- 2 departments (Id, Name), 3 users (Id, UserName; checked by).
-- Mode GetAsssetHandOverDetails (Empcode = employee Id): 0 the employee, 1 the assets assigned to
-- him now (AssetCode first: the page reads it from the grid's first cell).
CREATE OR REPLACE PROCEDURE USP_GetDataForAssetHandover(IN Mode VARCHAR(50), IN Empcode VARCHAR(50))
BEGIN
  IF Mode = 'Load' THEN
    SELECT Id, COALESCE(NULLIF(EmployeeName, ''), TRIM(CONCAT(IFNULL(FirstName, ''), ' ', IFNULL(LastName, '')))) AS EmpName
      FROM tbl_M_Employee WHERE IsActive = 1 ORDER BY EmpName;
    SELECT Id, StatusName FROM tbl_M_AssetStatus WHERE IsActive = 1 ORDER BY Id;
    SELECT Id, DepartmentName AS Name FROM tbl_M_Department WHERE IsActive = 1 ORDER BY DepartmentName;
    SELECT Id, UserName FROM tbl_M_User WHERE IsActive = 1 ORDER BY UserName;
  ELSEIF Mode = 'GetAsssetHandOverDetails' THEN
    SELECT IFNULL(e.FirstName, '') AS FirstName, IFNULL(e.LastName, '') AS LastName, IFNULL(d.DepartmentName, '') AS Department,
           IFNULL(e.Designation, '') AS Designation, IFNULL(e.Email, '') AS Email, '' AS Extension, '' AS WorkPhone,
           IFNULL(e.ContactNumber, '') AS HomePhone, IFNULL(l.LocationName, '') AS LocationName
      FROM tbl_M_Employee e
      LEFT JOIN tbl_M_Department d ON d.Id = e.DepartmentId
      LEFT JOIN tbl_M_Location l ON l.Id = e.LocationId
     WHERE e.Id = fnAssetId(Empcode);
    SELECT s.AssetCode, a.AssetName, DATE_FORMAT(s.AssignedDate, '%d/%m/%Y') AS AssignedDate
      FROM tbl_T_AssetAssigning s
      INNER JOIN tbl_M_Asset a ON a.AssetCode = s.AssetCode
     WHERE s.Employee = fnAssetId(Empcode) AND s.Status = 1
     ORDER BY s.AssetCode;
  END IF;
END //

-- An asset handed back (called for each checked row before the save): its assignment ends.
CREATE OR REPLACE PROCEDURE UpdateStatusinAssetAssigning(IN AssetCode VARCHAR(50))
BEGIN
  UPDATE tbl_T_AssetAssigning s SET s.Status = 0, s.ModifiedDate = NOW() WHERE s.AssetCode = TRIM(AssetCode) AND s.Status = 1;
  UPDATE tbl_M_Asset a SET a.isAssigned = 0, a.EmployeeId = NULL, a.ModifiedDate = NOW() WHERE a.AssetCode = TRIM(AssetCode);
END //

-- AssetDetails: <NewDataSet><Table><AssetCode/><isReturned/><Status/></Table>...</NewDataSet>.
-- Each returned asset gets a hand-over row, loses its assignment and takes the chosen status.
CREATE OR REPLACE PROCEDURE USP_SaveAssetHandOver(IN Employee VARCHAR(50), IN ApprovedBy VARCHAR(50), IN AssetDetails LONGTEXT,
  IN HandOverDate VARCHAR(50), IN Remarks VARCHAR(1000), IN User VARCHAR(100), IN FileContent VARCHAR(1000))
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE n INT DEFAULT CAST(ExtractValue(AssetDetails, 'count(/NewDataSet/Table)') AS UNSIGNED);
  DECLARE vCode VARCHAR(50);
  DECLARE vStatus INT;
  WHILE i <= n DO
    IF ExtractValue(AssetDetails, CONCAT('/NewDataSet/Table[', i, ']/isReturned')) = '1' THEN
      SET vCode = TRIM(ExtractValue(AssetDetails, CONCAT('/NewDataSet/Table[', i, ']/AssetCode')));
      SET vStatus = fnAssetId(ExtractValue(AssetDetails, CONCAT('/NewDataSet/Table[', i, ']/Status')));
      INSERT INTO tbl_T_AssetHandOver (Employee, ApprovedBy, AssetCode, isReturned, Status, HandOverDate, Remarks, FileContent, CreatedBy)
      VALUES (fnAssetId(Employee), fnAssetId(ApprovedBy), vCode, 1, IFNULL(vStatus, 0), IFNULL(fnAssetDate(HandOverDate), CURDATE()),
              Remarks, FileContent, User);
      UPDATE tbl_T_AssetAssigning s SET s.Status = 0, s.ModifiedBy = User, s.ModifiedDate = NOW() WHERE s.AssetCode = vCode AND s.Status = 1;
      UPDATE tbl_M_Asset a SET a.isAssigned = 0, a.EmployeeId = NULL, a.StatusId = IFNULL(vStatus, a.StatusId),
             a.ModifiedBy = User, a.ModifiedDate = NOW()
       WHERE a.AssetCode = vCode;
    END IF;
    SET i = i + 1;
  END WHILE;
END //

-- ---------- Disposal ----------
-- Modes: Load -> users (Id, UserName); SearchAssetCode (AssetCode = prefix) -> AssetCode of assets
-- not disposed; AssetDisposalList -> the disposals waiting for approval (AssetCode, AssetName,
-- DisposedBy first: the approval page reads those three cells).
CREATE OR REPLACE PROCEDURE USP_GetDataForAssetDisposal(IN Mode VARCHAR(50), IN AssetCode VARCHAR(50))
BEGIN
  IF Mode = 'Load' THEN
    SELECT Id, UserName FROM tbl_M_User WHERE IsActive = 1 ORDER BY UserName;
  ELSEIF Mode = 'SearchAssetCode' THEN
    SELECT a.AssetCode FROM tbl_M_Asset a
     WHERE a.IsActive = 1 AND IFNULL(a.StatusId, 0) <> 4 AND a.AssetCode LIKE CONCAT(TRIM(IFNULL(AssetCode, '')), '%')
     ORDER BY a.AssetCode LIMIT 20;
  ELSEIF Mode = 'AssetDisposalList' THEN
    SELECT d.AssetCode, d.Name AS AssetName, IFNULL(u.UserName, '') AS DisposedBy,
           DATE_FORMAT(d.DisposedDate, '%d/%m/%Y') AS DisposedDate, d.DisposedPrice, d.Description AS Remarks
      FROM tbl_T_AssetDisposal d
      LEFT JOIN tbl_M_User u ON u.Id = d.DisposedBy
     WHERE d.ApprovalStatus = 'Pending'
     ORDER BY d.Id;
  END IF;
END //

-- A disposal waits for approval; the asset is Disposed (StatusId 4) from now on.
CREATE OR REPLACE PROCEDURE USP_SaveAssetDisposal(IN AssetCode VARCHAR(50), IN DisposedDate VARCHAR(50), IN DisposedBy VARCHAR(50),
  IN DisposedPrice VARCHAR(50), IN Remarks VARCHAR(1000), IN User VARCHAR(100), IN FileContent VARCHAR(1000))
BEGIN
  DECLARE vCode VARCHAR(50) DEFAULT TRIM(AssetCode);
  IF NOT EXISTS (SELECT 1 FROM tbl_M_Asset a WHERE a.AssetCode = vCode AND a.IsActive = 1) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Invalid Asset Code...!';
  END IF;
  IF EXISTS (SELECT 1 FROM tbl_M_Asset a WHERE a.AssetCode = vCode AND a.StatusId = 4) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'This Asset is Already Disposed....';
  END IF;
  INSERT INTO tbl_T_AssetDisposal (AssetCode, Name, DisposedBy, DisposedDate, DisposedPrice, Description, FileContent, PrevStatusId, CreatedBy)
  SELECT vCode, a.AssetName, fnAssetId(DisposedBy), IFNULL(fnAssetDate(DisposedDate), CURDATE()),
         IF(TRIM(IFNULL(DisposedPrice, '')) REGEXP '^[0-9]+(\\.[0-9]+)?$', TRIM(DisposedPrice), 0), Remarks, FileContent, a.StatusId, User
    FROM tbl_M_Asset a WHERE a.AssetCode = vCode;
  UPDATE tbl_M_Asset a SET a.StatusId = 4, a.ModifiedBy = User, a.ModifiedDate = NOW() WHERE a.AssetCode = vCode;
END //

-- Mode Dispose: AssetDetails <NewDataSet><Table><AssetCode/>...<Dispose>1</Dispose></Table></NewDataSet>;
-- each pending disposal named is approved (Remarks is the action text) and the asset loses its
-- assignment. Mode Revert: the pending disposal of AssetCode is reverted and the asset gets its
-- former status back.
CREATE OR REPLACE PROCEDURE USP_SaveAssetDisposalApproval(IN Mode VARCHAR(20), IN AssetDetails LONGTEXT, IN Remarks VARCHAR(500),
  IN User VARCHAR(100), IN AssetCode VARCHAR(50))
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE n INT DEFAULT 0;
  DECLARE vCode VARCHAR(50);
  IF Mode = 'Dispose' THEN
    SET n = CAST(ExtractValue(AssetDetails, 'count(/NewDataSet/Table)') AS UNSIGNED);
    WHILE i <= n DO
      IF ExtractValue(AssetDetails, CONCAT('/NewDataSet/Table[', i, ']/Dispose')) = '1' THEN
        SET vCode = TRIM(ExtractValue(AssetDetails, CONCAT('/NewDataSet/Table[', i, ']/AssetCode')));
        UPDATE tbl_T_AssetDisposal d SET d.ApprovalStatus = 'Approved', d.ApprovedBy = User, d.ApprovedDate = NOW(), d.Action = Remarks
         WHERE d.AssetCode = vCode AND d.ApprovalStatus = 'Pending';
        UPDATE tbl_T_AssetAssigning s SET s.Status = 0, s.ModifiedBy = User, s.ModifiedDate = NOW() WHERE s.AssetCode = vCode AND s.Status = 1;
        UPDATE tbl_M_Asset a SET a.isAssigned = 0, a.StatusId = 4, a.ModifiedBy = User, a.ModifiedDate = NOW() WHERE a.AssetCode = vCode;
      END IF;
      SET i = i + 1;
    END WHILE;
  ELSEIF Mode = 'Revert' THEN
    SET vCode = TRIM(AssetCode);
    UPDATE tbl_M_Asset a
      JOIN tbl_T_AssetDisposal d ON d.AssetCode = a.AssetCode AND d.ApprovalStatus = 'Pending'
       SET a.StatusId = d.PrevStatusId, a.ModifiedBy = User, a.ModifiedDate = NOW()
     WHERE a.AssetCode = vCode;
    UPDATE tbl_T_AssetDisposal d SET d.ApprovalStatus = 'Reverted', d.ApprovedBy = User, d.ApprovedDate = NOW()
     WHERE d.AssetCode = vCode AND d.ApprovalStatus = 'Pending';
  END IF;
END //

-- ---------- Audit ----------
-- Modes: Load -> the assets assigned now, SearchUnAssigned -> the assets without an assignment
-- (their own place), each narrowed by the filters given ('0' = any); SearchAssetCode (AssetCode =
-- prefix) -> AssetCode. Columns of the grid: AssetCode, AssetName, Location, Department, Employee.
CREATE OR REPLACE PROCEDURE USP_GetDataforAssetAudit(IN Mode VARCHAR(50), IN Department VARCHAR(50), IN Location VARCHAR(50),
  IN Block VARCHAR(50), IN Floor VARCHAR(50), IN Room VARCHAR(50), IN Cubical VARCHAR(50), IN Employee VARCHAR(50),
  IN AssetCode VARCHAR(50))
BEGIN
  IF Mode = 'Load' THEN
    SELECT s.AssetCode, a.AssetName, IFNULL(l.LocationName, '') AS Location, IFNULL(d.DepartmentName, '') AS Department,
           IFNULL(e.EmployeeName, '') AS Employee
      FROM tbl_T_AssetAssigning s
      INNER JOIN tbl_M_Asset a ON a.AssetCode = s.AssetCode AND a.IsActive = 1 AND IFNULL(a.StatusId, 0) <> 4
      LEFT JOIN tbl_M_Location l ON l.Id = s.Location
      LEFT JOIN tbl_M_Department d ON d.Id = s.Department
      LEFT JOIN tbl_M_Employee e ON e.Id = s.Employee
     WHERE s.Status = 1
       AND (fnAssetId(Department) IS NULL OR s.Department = fnAssetId(Department))
       AND (fnAssetId(Location) IS NULL OR s.Location = fnAssetId(Location))
       AND (fnAssetId(Block) IS NULL OR s.Block = fnAssetId(Block))
       AND (fnAssetId(Floor) IS NULL OR s.Floor = fnAssetId(Floor))
       AND (fnAssetId(Room) IS NULL OR s.Room = fnAssetId(Room))
       AND (fnAssetId(Cubical) IS NULL OR s.Cubical = fnAssetId(Cubical))
       AND (fnAssetId(Employee) IS NULL OR s.Employee = fnAssetId(Employee))
     ORDER BY s.AssetCode;
  ELSEIF Mode = 'SearchUnAssigned' THEN
    SELECT a.AssetCode, a.AssetName, IFNULL(l.LocationName, '') AS Location, IFNULL(d.DepartmentName, '') AS Department,
           IFNULL(e.EmployeeName, '') AS Employee
      FROM tbl_M_Asset a
      LEFT JOIN tbl_M_Location l ON l.Id = a.LocationId
      LEFT JOIN tbl_M_Department d ON d.Id = a.DepartmentId
      LEFT JOIN tbl_M_Employee e ON e.Id = a.EmployeeId
     WHERE a.IsActive = 1 AND a.isAssigned = 0 AND IFNULL(a.StatusId, 0) <> 4
       AND (fnAssetId(Department) IS NULL OR a.DepartmentId = fnAssetId(Department))
       AND (fnAssetId(Location) IS NULL OR a.LocationId = fnAssetId(Location))
       AND (fnAssetId(Block) IS NULL OR a.BlockId = fnAssetId(Block))
       AND (fnAssetId(Floor) IS NULL OR a.FloorId = fnAssetId(Floor))
       AND (fnAssetId(Room) IS NULL OR a.RoomId = fnAssetId(Room))
       AND (fnAssetId(Cubical) IS NULL OR a.CubicalId = fnAssetId(Cubical))
       AND (fnAssetId(Employee) IS NULL OR a.EmployeeId = fnAssetId(Employee))
     ORDER BY a.AssetCode;
  ELSEIF Mode = 'SearchAssetCode' THEN
    SELECT a.AssetCode FROM tbl_M_Asset a
     WHERE a.IsActive = 1 AND a.AssetCode LIKE CONCAT(TRIM(IFNULL(AssetCode, '')), '%')
     ORDER BY a.AssetCode LIMIT 20;
  END IF;
END //

-- AssetData: JSON rows {AssetCode, Scan} of the audited list. Saves them under a new audit code
-- and returns it (AssetAuditId); an audit without a method saves nothing.
CREATE OR REPLACE PROCEDURE USP_SaveAssetAudit(IN AssetData LONGTEXT, IN Method VARCHAR(20), IN User VARCHAR(100))
BEGIN
  DECLARE vId VARCHAR(50);
  IF IFNULL(Method, '') NOT IN ('Assigned', 'UnAssigned') THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Please Select Any Method';
  END IF;
  IF EXISTS (SELECT 1 FROM JSON_TABLE(IFNULL(AssetData, '[]'), '$[*]' COLUMNS (AssetCode VARCHAR(50) PATH '$.AssetCode')) j
              WHERE IFNULL(j.AssetCode, '') <> '') THEN
    SELECT CONCAT('AUD', LPAD(IFNULL(MAX(CAST(SUBSTRING(t.AssetAuditId, 4) AS UNSIGNED)), 0) + 1, 6, '0')) INTO vId FROM tbl_T_AssetAudit t;
    INSERT INTO tbl_T_AssetAudit (AssetAuditId, Method, AssetCode, Scan, CreatedBy)
    SELECT vId, Method, TRIM(j.AssetCode), IF(UPPER(TRIM(IFNULL(j.Scan, 'N'))) = 'Y', 'Y', 'N'), User
      FROM JSON_TABLE(AssetData, '$[*]' COLUMNS (AssetCode VARCHAR(50) PATH '$.AssetCode', Scan VARCHAR(5) PATH '$.Scan')) j
     WHERE IFNULL(j.AssetCode, '') <> '';
    SELECT vId AS AssetAuditId;
  ELSE
    SELECT CAST(NULL AS CHAR(50)) AS AssetAuditId FROM DUAL WHERE 1 = 0;
  END IF;
END //

DELIMITER ;
