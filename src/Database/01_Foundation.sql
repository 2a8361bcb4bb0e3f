-- Procedures of the foundation: sign-in, the menu's forms, the dashboard and the error log.
DELIMITER //

-- Shared by the areas' procedures: the values the pages send for an id or a date.
-- A master Id the page sent: '', '0' (the lists' "--Select--") or NULL is none.
CREATE OR REPLACE FUNCTION fnAssetId(Val VARCHAR(50)) RETURNS INT DETERMINISTIC
RETURN NULLIF(CAST(NULLIF(TRIM(IFNULL(Val, '')), '') AS INT), 0) //

-- A date typed as dd/MM/yyyy, dd-MM-yyyy or yyyy-MM-dd (time part ignored); NULL when empty.
CREATE OR REPLACE FUNCTION fnAssetDate(Val VARCHAR(50)) RETURNS DATE DETERMINISTIC
BEGIN
  DECLARE s VARCHAR(50) DEFAULT SUBSTRING_INDEX(TRIM(IFNULL(Val, '')), ' ', 1);
  IF s = '' THEN RETURN NULL; END IF;
  IF s REGEXP '^[0-9]{4}-' THEN RETURN STR_TO_DATE(s, '%Y-%m-%d'); END IF;
  RETURN STR_TO_DATE(REPLACE(s, '-', '/'), '%d/%m/%Y');
END //


CREATE OR REPLACE PROCEDURE sp_Login(IN UserName VARCHAR(100), IN Password VARCHAR(100))
BEGIN
  SELECT u.Id, u.UserName, u.UserGroupId, u.UserImage
  FROM tbl_M_User u
  WHERE u.UserName = UserName AND u.Password = Password AND u.IsActive = 1;
END //

-- The forms a user group may view, with the Category, FormName and URL the menu reads.
CREATE OR REPLACE PROCEDURE USP_GetForms(IN UserGroupId VARCHAR(20))
BEGIN
  SELECT f.FormID, f.FormName, f.Category, f.URL
  FROM tbl_M_Forms f
  INNER JOIN tbl_T_UserGroupRights r ON r.FormID = f.FormID
  WHERE r.UserGroupId = UserGroupId AND r.ViewStatus = 1 AND f.IsActive = 1
  ORDER BY f.Category, f.FormID;
END //

-- Seven one-row tables, in the order frmDashBord reads them.
CREATE OR REPLACE PROCEDURE sp_LoadDashBord()
BEGIN
  SELECT COUNT(*) AS TotalAssets FROM tbl_M_Asset WHERE IsActive = 1;
  SELECT COUNT(*) AS AssignedAssets FROM tbl_M_Asset WHERE IsActive = 1 AND isAssigned = 1;
  SELECT COUNT(*) AS UnassignedAssets FROM tbl_M_Asset WHERE IsActive = 1 AND isAssigned = 0;
  SELECT IFNULL(SUM(TotalCost), 0) AS TotalAssetCosts FROM tbl_M_Asset WHERE IsActive = 1;
  SELECT COUNT(*) AS TotalVendor FROM tbl_M_Vendor WHERE IsActive = 1;
  SELECT COUNT(*) AS TotalEmployee FROM tbl_M_Employee WHERE IsActive = 1;
  SELECT COUNT(*) AS TotalLocation FROM tbl_M_Location WHERE IsActive = 1;
END //

CREATE OR REPLACE PROCEDURE GetSubcategoriesForDashboard()
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY s.SubCategoryName) AS SNO, s.SubCategoryName AS Subcategory, COUNT(a.Id) AS TotalAsset
  FROM tbl_M_SubCategory s
  LEFT JOIN tbl_M_Asset a ON a.SubCategoryId = s.Id AND a.IsActive = 1
  WHERE s.IsActive = 1
  GROUP BY s.Id, s.SubCategoryName
  ORDER BY SNO;
END //

CREATE OR REPLACE PROCEDURE sp_WriteErrorLog(IN FormName VARCHAR(200), IN Error TEXT, IN MethodName VARCHAR(200))
BEGIN
  INSERT INTO tbl_ErrorLog (FormName, MethodName, Error) VALUES (FormName, MethodName, Error);
END //

-- sp_LoadDataforAsset serves several areas: each mode is its own procedure,
-- sp_LoadDataforAsset_<Mode>(Data), written in the file of the area that owns the mode
-- (LoadData: Masters; LoadCategory, LoadSubCategory, LoadAsset: Assets; Task: asset tasks).
CREATE OR REPLACE PROCEDURE sp_LoadDataforAsset(IN Mode VARCHAR(50), IN Data VARCHAR(500))
BEGIN
  SET @sp_LoadDataforAsset_Data = Data;
  SET @sp_LoadDataforAsset_Sql = CONCAT('CALL sp_LoadDataforAsset_', REGEXP_REPLACE(Mode, '[^A-Za-z0-9_]', ''), '(@sp_LoadDataforAsset_Data)');
  PREPARE stLoadDataforAsset FROM @sp_LoadDataforAsset_Sql;
  EXECUTE stLoadDataforAsset;
  DEALLOCATE PREPARE stLoadDataforAsset;
END //

DELIMITER ;
