-- Asset tasks (verification), transfer, asset requests and their approval.
DELIMITER //

-- Mode Task of sp_LoadDataforAsset (frmAssetTask): locations (Id, Name), then the tasks that
-- still have assets to verify (Task).
CREATE OR REPLACE PROCEDURE sp_LoadDataforAsset_Task(IN Data VARCHAR(500))
BEGIN
  SELECT Id, LocationName AS Name FROM tbl_M_Location WHERE IsActive = 1 ORDER BY LocationName;
  SELECT DISTINCT Task FROM tbl_M_Asset
  WHERE IsActive = 1 AND AssetVerification = 'N' AND IFNULL(Task, '') <> ''
  ORDER BY Task;
END //

-- Asset codes of a task and location still to verify, starting with the typed text.
CREATE OR REPLACE PROCEDURE sp_GetAssetCodeforVerification(IN AssetCode VARCHAR(50), IN LocationId INT, IN Task VARCHAR(100))
BEGIN
  SELECT a.AssetCode FROM tbl_M_Asset a
  WHERE a.AssetCode LIKE CONCAT(IFNULL(AssetCode, ''), '%') AND a.LocationId = LocationId
    AND a.Task = Task AND a.AssetVerification = 'N'
  ORDER BY a.AssetCode LIMIT 20;
END //

-- One verified asset of a task.
CREATE OR REPLACE PROCEDURE sp_SaveAssetVerification(IN Task VARCHAR(100), IN LocationId INT, IN AssetCode VARCHAR(50), IN Description VARCHAR(500), IN UserId VARCHAR(100))
BEGIN
  INSERT INTO tbl_T_AssetVerification (Task, LocationId, AssetCode, Description, VerifiedBy)
  VALUES (Task, LocationId, AssetCode, Description, UserId);
  UPDATE tbl_M_Asset a SET a.AssetVerification = 'Y', a.ModifiedBy = UserId, a.ModifiedDate = NOW()
  WHERE a.AssetCode = AssetCode;
END //

-- Mode Check (frmAssetTransfer): the asset's present place by name (no row: unknown asset),
-- then its transfers booked for a later date (a row: already transferred).
CREATE OR REPLACE PROCEDURE sp_GetDataforAssetTransfer(IN Mode VARCHAR(50), IN Data VARCHAR(500))
BEGIN
  SELECT a.AssetCode, IFNULL(l.LocationName, '') AS Location, IFNULL(d.DepartmentName, '') AS Department,
         IFNULL(b.BlockName, '') AS Block, IFNULL(f.FloorName, '') AS floor, IFNULL(r.RoomName, '') AS Room,
         IFNULL(e.EmployeeName, '') AS Employee,
         IFNULL((SELECT u.UserName FROM tbl_T_AssetTransfer t JOIN tbl_M_User u ON u.Id = t.AssignedBy
                 WHERE t.AssetCode = a.AssetCode ORDER BY t.Id DESC LIMIT 1), '') AS UserName
  FROM tbl_M_Asset a
  LEFT JOIN tbl_M_Location l ON l.Id = a.LocationId
  LEFT JOIN tbl_M_Department d ON d.Id = a.DepartmentId
  LEFT JOIN tbl_M_Block b ON b.Id = a.BlockId
  LEFT JOIN tbl_M_Floor f ON f.Id = a.FloorId
  LEFT JOIN tbl_M_Room r ON r.Id = a.RoomId
  LEFT JOIN tbl_M_Employee e ON e.Id = a.EmployeeId
  WHERE a.AssetCode = Data AND a.IsActive = 1;
  SELECT t.Id, t.AssetCode, t.AssignedDate FROM tbl_T_AssetTransfer t
  WHERE t.AssetCode = Data AND t.Status = 1 AND t.AssignedDate > CURDATE();
END //

-- Moves an asset: a value of 0 (--Select--) keeps the asset's present one.
CREATE OR REPLACE PROCEDURE sp_AssetTransfer(IN AssetCode VARCHAR(50), IN Department VARCHAR(20), IN Employee VARCHAR(20),
  IN Location VARCHAR(20), IN Block VARCHAR(20), IN Floor VARCHAR(20), IN Room VARCHAR(20), IN Cubical VARCHAR(20),
  IN AssignedDate VARCHAR(20), IN AssignedBy VARCHAR(20), IN Comments VARCHAR(1000), IN Status INT, IN UserId VARCHAR(100))
BEGIN
  INSERT INTO tbl_T_AssetTransfer (AssetCode, DepartmentId, EmployeeId, LocationId, BlockId, FloorId, RoomId, CubicalId,
    FromLocationId, AssignedDate, AssignedBy, Comments, Status, CreatedBy)
  SELECT a.AssetCode, COALESCE(NULLIF(Department, '0'), a.DepartmentId), COALESCE(NULLIF(Employee, '0'), a.EmployeeId),
    COALESCE(NULLIF(Location, '0'), a.LocationId), COALESCE(NULLIF(Block, '0'), a.BlockId),
    COALESCE(NULLIF(Floor, '0'), a.FloorId), COALESCE(NULLIF(Room, '0'), a.RoomId),
    COALESCE(NULLIF(Cubical, '0'), a.CubicalId), a.LocationId, NULLIF(AssignedDate, ''), NULLIF(AssignedBy, '0'),
    Comments, Status, UserId
  FROM tbl_M_Asset a WHERE a.AssetCode = AssetCode;
  UPDATE tbl_M_Asset a SET
    a.DepartmentId = COALESCE(NULLIF(Department, '0'), a.DepartmentId),
    a.EmployeeId = COALESCE(NULLIF(Employee, '0'), a.EmployeeId),
    a.LocationId = COALESCE(NULLIF(Location, '0'), a.LocationId),
    a.BlockId = COALESCE(NULLIF(Block, '0'), a.BlockId),
    a.FloorId = COALESCE(NULLIF(Floor, '0'), a.FloorId),
    a.RoomId = COALESCE(NULLIF(Room, '0'), a.RoomId),
    a.CubicalId = COALESCE(NULLIF(Cubical, '0'), a.CubicalId),
    a.ModifiedBy = UserId, a.ModifiedDate = NOW()
  WHERE a.AssetCode = AssetCode;
END //

-- frmAssetRequest. Mode '' : the next request id (RequestId), departments (Name), brands (id, Name).
-- Mode Check: the brand (Name) of the asset with the typed name; no row: unknown asset name.
CREATE OR REPLACE PROCEDURE USP_LoadAsetRequestData(IN Mode VARCHAR(50), IN Data VARCHAR(500))
BEGIN
  IF Mode = 'Check' THEN
    SELECT a.AssetName, IFNULL(b.BrandName, '') AS Name
    FROM tbl_M_Asset a LEFT JOIN tbl_M_Brand b ON b.Id = a.BrandId
    WHERE a.AssetName = Data AND a.IsActive = 1
    ORDER BY a.Id LIMIT 1;
  ELSE
    SELECT CONCAT('R', IFNULL(MAX(Id), 0) + 1) AS RequestId FROM tblAssetRequest;
    SELECT DepartmentName AS Name FROM tbl_M_Department WHERE IsActive = 1 ORDER BY DepartmentName;
    SELECT Id AS id, BrandName AS Name FROM tbl_M_Brand WHERE IsActive = 1 ORDER BY BrandName;
  END IF;
END //

CREATE OR REPLACE PROCEDURE USP_SaveAsetRequest(IN RequestId VARCHAR(50), IN AssetName VARCHAR(500), IN AssetBrand VARCHAR(200),
  IN RequestBy VARCHAR(200), IN RequestDepartment VARCHAR(200), IN RequestQty VARCHAR(20), IN Remarks VARCHAR(1000), IN `User` VARCHAR(100))
BEGIN
  INSERT INTO tblAssetRequest (RequestId, AssetName, AssetBrand, RequestBy, RequestDepartment, RequestQty, Remarks, CreatedBy)
  VALUES (RequestId, AssetName, AssetBrand, RequestBy, RequestDepartment, RequestQty, Remarks, `User`);
END //

-- AssetRequestApproval. SearchRequestId: ids starting with the typed text; GetRequestDetails: one
-- request; GetAllRequestDetails: the pending requests; Approval: saves Accepted or Rejected.
CREATE OR REPLACE PROCEDURE USP_GetDataforRequestApproval(IN Mode VARCHAR(50), IN RequestId VARCHAR(50), IN RequestStatus VARCHAR(20))
BEGIN
  IF Mode = 'SearchRequestId' THEN
    SELECT r.RequestId FROM tblAssetRequest r
    WHERE r.RequestId LIKE CONCAT(IFNULL(RequestId, ''), '%') AND r.RequestStatus = 'Pending'
    ORDER BY r.Id LIMIT 20;
  ELSEIF Mode = 'Approval' THEN
    UPDATE tblAssetRequest r SET r.RequestStatus = RequestStatus, r.ApprovedDate = NOW(),
      r.ApproveStatus = IF(RequestStatus = 'Accepted', 'N', NULL)
    WHERE r.RequestId = RequestId;
  ELSE
    SELECT r.RequestId, r.AssetName, r.AssetBrand, r.RequestBy, r.RequestDepartment, r.RequestQty, r.Remarks,
           DATE_FORMAT(r.RequestDate, '%d-%m-%Y') AS RequestDate, r.RequestStatus
    FROM tblAssetRequest r
    WHERE (Mode = 'GetRequestDetails' AND r.RequestId = RequestId)
       OR (Mode = 'GetAllRequestDetails' AND r.RequestStatus = 'Pending')
    ORDER BY r.Id;
  END IF;
END //

-- The requests a sent mail listed (Requests: its rows as JSON, by RequestId) are marked mailed:
-- Mode Email (frmAssetRequest) sets EmailStatus, Mode Approve (AssetRequestApproval) sets the
-- ApproveStatus of the accepted ones ('N'), to 'Y'.
CREATE OR REPLACE PROCEDURE USP_SetAssetRequestMailed(IN Mode VARCHAR(20), IN Requests LONGTEXT)
BEGIN
  UPDATE tblAssetRequest r
  SET r.EmailStatus = IF(Mode = 'Email', 'Y', r.EmailStatus),
      r.ApproveStatus = IF(Mode = 'Approve' AND r.ApproveStatus = 'N', 'Y', r.ApproveStatus)
  WHERE r.RequestId IN (SELECT j.RequestId FROM JSON_TABLE(Requests, '$[*]' COLUMNS (RequestId VARCHAR(50) PATH '$.RequestId')) j);
END //

DELIMITER ;
