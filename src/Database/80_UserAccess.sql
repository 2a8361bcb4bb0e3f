-- User access: users, user groups and the rights of each group (frmUserMaster,
-- frmUserGroupMaster, frmUserRights). Column names are qualified throughout, because a
-- procedure's parameter hides a column of the same name.
DELIMITER //

-- Load: the users (grid), then the groups (ddlUserGroup: Id, UserGroupName). Delete: one user.
CREATE OR REPLACE PROCEDURE USP_GetDataForUserMaster(IN Mode VARCHAR(20), IN Id VARCHAR(20))
BEGIN
  IF Mode = 'Load' THEN
    SELECT ROW_NUMBER() OVER (ORDER BY u.UserName) AS SNo, u.Id, u.UserName, u.UserGroupId, g.UserGroupName
    FROM tbl_M_User u LEFT JOIN tbl_M_UserGroup g ON g.Id = u.UserGroupId
    WHERE u.IsActive = 1
    ORDER BY u.UserName;
    SELECT g.Id, g.UserGroupName FROM tbl_M_UserGroup g WHERE g.IsActive = 1 ORDER BY g.UserGroupName;
  ELSEIF Mode = 'Delete' THEN
    DELETE u FROM tbl_M_User u WHERE u.Id = Id;
  END IF;
END //

-- No Id: a new user. An Id: that user updated; an empty password keeps the old one.
CREATE OR REPLACE PROCEDURE USP_SaveUserMaster(IN Id VARCHAR(20), IN UserName VARCHAR(100), IN Password VARCHAR(100),
  IN UserGroupId VARCHAR(20), IN User VARCHAR(100))
BEGIN
  IF IFNULL(Id, '') = '' THEN
    INSERT INTO tbl_M_User (UserName, Password, UserGroupId, CreatedBy) VALUES (UserName, Password, UserGroupId, User);
  ELSE
    UPDATE tbl_M_User u
    SET u.UserName = UserName, u.Password = IF(IFNULL(Password, '') = '', u.Password, Password),
        u.UserGroupId = UserGroupId, u.ModifiedBy = User, u.ModifiedDate = NOW()
    WHERE u.Id = Id;
  END IF;
END //

-- Load: the groups (grid). Delete: one group with its rights.
CREATE OR REPLACE PROCEDURE USP_GetDataForUserGroup(IN Mode VARCHAR(20), IN Id VARCHAR(20))
BEGIN
  IF Mode = 'Load' THEN
    SELECT ROW_NUMBER() OVER (ORDER BY g.UserGroupName) AS SNo, g.Id, g.UserGroupName, g.Remarks
    FROM tbl_M_UserGroup g WHERE g.IsActive = 1
    ORDER BY g.UserGroupName;
  ELSEIF Mode = 'Delete' THEN
    DELETE r FROM tbl_T_UserGroupRights r WHERE r.UserGroupId = Id;
    DELETE g FROM tbl_M_UserGroup g WHERE g.Id = Id;
  END IF;
END //

CREATE OR REPLACE PROCEDURE USP_SaveUserGroup(IN UserGroupName VARCHAR(100), IN Remarks VARCHAR(500), IN Id VARCHAR(20),
  IN User VARCHAR(100))
BEGIN
  IF IFNULL(Id, '') = '' THEN
    INSERT INTO tbl_M_UserGroup (UserGroupName, Remarks, CreatedBy) VALUES (UserGroupName, Remarks, User);
  ELSE
    UPDATE tbl_M_UserGroup g
    SET g.UserGroupName = UserGroupName, g.Remarks = Remarks, g.ModifiedBy = User, g.ModifiedDate = NOW()
    WHERE g.Id = Id;
  END IF;
END //

-- Load: the groups for frmUserRights' ddlUserGroup.
CREATE OR REPLACE PROCEDURE USP_GetDataforUserRights(IN Mode VARCHAR(20))
BEGIN
  IF Mode = 'Load' THEN
    SELECT g.Id, g.UserGroupName FROM tbl_M_UserGroup g WHERE g.IsActive = 1 ORDER BY g.UserGroupName;
  END IF;
END //

-- The view right of one group on one form, added or changed.
CREATE OR REPLACE PROCEDURE USP_SaveUserRights(IN UserGroupId VARCHAR(20), IN FormID VARCHAR(20), IN ViewStatus TINYINT,
  IN User VARCHAR(100))
BEGIN
  INSERT INTO tbl_T_UserGroupRights (UserGroupId, FormID, ViewStatus, CreatedBy)
  VALUES (UserGroupId, FormID, ViewStatus, User)
  ON DUPLICATE KEY UPDATE tbl_T_UserGroupRights.ViewStatus = ViewStatus, tbl_T_UserGroupRights.ModifiedBy = User,
    tbl_T_UserGroupRights.ModifiedDate = NOW();
END //

-- Called by the given SQL of clsMasters.fncGetUserPermissionRights as dbo.fncGetUserRightsPermission:
-- 1 when the group may view the form of that name, else 0.
CREATE OR REPLACE FUNCTION dbo.fncGetUserRightsPermission(UserGroupId VARCHAR(20), FormName VARCHAR(100)) RETURNS INT
READS SQL DATA
BEGIN
  RETURN IFNULL((SELECT MAX(r.ViewStatus)
    FROM assetdb.tbl_T_UserGroupRights r INNER JOIN assetdb.tbl_T_UserRights f ON f.id = r.FormID
    WHERE r.UserGroupId = UserGroupId AND f.FormName = FormName), 0);
END //

DELIMITER ;
