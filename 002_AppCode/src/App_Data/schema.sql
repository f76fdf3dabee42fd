-- The eXBace database, for the SQL Server stand-in (MariaDB, sql_mode=MSSQL, lower_case_table_names=1).
-- Safe to run again.
CREATE TABLE IF NOT EXISTS tblCompanies (uCompID CHAR(36) PRIMARY KEY, sCompanyName VARCHAR(200), sCompanyId VARCHAR(50));
CREATE TABLE IF NOT EXISTS tblGroups (nGroupId INT AUTO_INCREMENT PRIMARY KEY, sGroupName VARCHAR(100), uCompID CHAR(36));
CREATE TABLE IF NOT EXISTS tblScrQuestions (nScrQestionId INT AUTO_INCREMENT PRIMARY KEY, sScrQuestion VARCHAR(200));
CREATE TABLE IF NOT EXISTS tblCountryMasters (nCountryId INT AUTO_INCREMENT PRIMARY KEY, sCountryName VARCHAR(100));
CREATE TABLE IF NOT EXISTS tblStateMasters (nStateID INT AUTO_INCREMENT PRIMARY KEY, sStateName VARCHAR(100), nCountryId INT);
CREATE TABLE IF NOT EXISTS tblCityMasters (nCityID INT AUTO_INCREMENT PRIMARY KEY, sCityName VARCHAR(100), nStateID INT);
CREATE TABLE IF NOT EXISTS tblTxCountryMasters LIKE tblCountryMasters;
CREATE TABLE IF NOT EXISTS tblTxStateMasters LIKE tblStateMasters;
CREATE TABLE IF NOT EXISTS tblTxDistrictMasters (nDisID INT AUTO_INCREMENT PRIMARY KEY, sDisName VARCHAR(100), nStateID INT);
CREATE TABLE IF NOT EXISTS tblUsers (nUserId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), sLoginId VARCHAR(100));
CREATE TABLE IF NOT EXISTS tblUserGroups (nUserId INT, nGroupId INT, PRIMARY KEY (nUserId, nGroupId));
CREATE TABLE IF NOT EXISTS tblSettingPermissions (nId INT AUTO_INCREMENT PRIMARY KEY, sPermission VARCHAR(100));
CREATE TABLE IF NOT EXISTS tblClientPermissions (nId INT AUTO_INCREMENT PRIMARY KEY, sPermission VARCHAR(100), bRead BOOL NOT NULL DEFAULT 0, bWrite BOOL NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS tblGroupClientPermissions (nId INT AUTO_INCREMENT PRIMARY KEY, nGroupId INT, nClientId INT, nPermissionId INT, bRead BOOL NOT NULL DEFAULT 0, bWrite BOOL NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS tblClientMasters (nClientId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), nStatus INT, sClientCode VARCHAR(50), sCompanyName VARCHAR(200), sCIN VARCHAR(21));
CREATE TABLE IF NOT EXISTS tblAdvertises (uCompID CHAR(36) PRIMARY KEY, sCompanyName VARCHAR(200), sCompanyMess VARCHAR(2000), sLogoName VARCHAR(200));
CREATE TABLE IF NOT EXISTS tblListItems (nListItemId INT AUTO_INCREMENT PRIMARY KEY, nListId INT, sListItemName VARCHAR(200));
CREATE TABLE IF NOT EXISTS tblContactDetails (nId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), sItemName VARCHAR(100), sItemValue VARCHAR(500));
-- SAAS registrations: a company's licence year, product, and the two parts of its RegValue.
CREATE TABLE IF NOT EXISTS tblRegistrationOnline (nId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), nRegYear INT, sRegProduct VARCHAR(100), sRegValue1 VARCHAR(50), sRegValue2 VARCHAR(50));

-- Menus, offered as favourites, and the favourites each user chose.
CREATE TABLE IF NOT EXISTS tblMenu (nMenuID INT PRIMARY KEY, sMenuName VARCHAR(200), nParentId INT NOT NULL DEFAULT 0, nMenuOrder INT, sUrlPath VARCHAR(300), ApplyedIn CHAR(1) DEFAULT 'B', IsDefaultFav BOOL NOT NULL DEFAULT 0, DisplayStartYear INT, DisplayEndYear INT);
CREATE TABLE IF NOT EXISTS tblMenu1415 LIKE tblMenu;
CREATE TABLE IF NOT EXISTS tblMenuCA LIKE tblMenu;
CREATE TABLE IF NOT EXISTS tblMenuCA1415 LIKE tblMenu;
CREATE TABLE IF NOT EXISTS tblMenuClient (nId INT AUTO_INCREMENT PRIMARY KEY, nMenuId INT, uCompId CHAR(36), nUserID INT, sFinYear VARCHAR(9));
CREATE TABLE IF NOT EXISTS tblMenuClient1415 LIKE tblMenuClient;
CREATE TABLE IF NOT EXISTS tblMenuClientCA LIKE tblMenuClient;
CREATE TABLE IF NOT EXISTS tblMenuClientCA1415 LIKE tblMenuClient;

-- Form tables: each holds the record columns, then the form's fields.
CREATE TABLE IF NOT EXISTS tblMCA610000 (nId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), nClientId INT, sFinYear VARCHAR(9), nIsConsolidate INT, uInsertBy INT, dInsertDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, nMasterId INT NOT NULL DEFAULT 0, NatureOfReportStandaloneConsolidated VARCHAR(20));
CREATE TABLE IF NOT EXISTS tblSY400100 LIKE tblMCA610000;
CREATE TABLE IF NOT EXISTS tblsynew400100 LIKE tblMCA610000;
CREATE TABLE IF NOT EXISTS tblSY400301 (nId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), nClientId INT, sFinYear VARCHAR(9), nIsConsolidate INT, uInsertBy INT, dInsertDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, nMasterId INT NOT NULL DEFAULT 0, DateOfSigningOfBalanceSheetByDirector DATETIME);
CREATE TABLE IF NOT EXISTS tblSYnew400301 (nId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), nClientId INT, sFinYear VARCHAR(9), nIsConsolidate INT, uInsertBy INT, dInsertDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, nMasterId INT NOT NULL DEFAULT 0, DateOfSigningOfFinancialStatementsByDirector DATETIME);
CREATE TABLE IF NOT EXISTS tblSY400403 (nId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), nClientId INT, sFinYear VARCHAR(9), nIsConsolidate INT, uInsertBy INT, dInsertDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, nMasterId INT NOT NULL DEFAULT 0, DateOfSigningBoardReport DATETIME);
CREATE TABLE IF NOT EXISTS tblSYNew400417 LIKE tblSY400403;
CREATE TABLE IF NOT EXISTS tblMCA401000_DetailsOfRelatedPartyTransactions (nId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), nClientId INT, sFinYear VARCHAR(9), nIsConsolidate INT, uInsertBy INT, dInsertDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, NameOfRelatedParty VARCHAR(200), DescriptionOfRelationshipWithRelatedParty VARCHAR(500));
CREATE TABLE IF NOT EXISTS tblMCA401000_Detailsofamountandnatureofrelatedpartytransactions (nId INT AUTO_INCREMENT PRIMARY KEY, uCompID CHAR(36), nClientId INT, sFinYear VARCHAR(9), nIsConsolidate INT, uInsertBy INT, dInsertDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, nMasterId INT NOT NULL DEFAULT 0, DescriptionOfNatureOfTransactionWithRelatedParty VARCHAR(500), AmountOfTransactionWithRelatedParty DECIMAL(18,2));

DELIMITER //
-- Runs Query; with Action 'GetRecord', returns the record of TableName for a company, client, year and report type.
CREATE OR REPLACE PROCEDURE spRunQuery(Action VARCHAR(50), Query LONGTEXT, TableName VARCHAR(64), uCompID CHAR(36), nClientId INT, sFinYear VARCHAR(9), nIsConsolidate INT)
BEGIN
  IF Action = 'GetRecord' THEN
    SET @q = CONCAT('SELECT * FROM ', TableName, ' WHERE uCompID = ? AND nClientId = ? AND sFinYear = ? AND nIsConsolidate = ?');
    PREPARE s FROM @q;
    EXECUTE s USING uCompID, nClientId, sFinYear, nIsConsolidate;
  ELSE
    SET @q = Query;
    PREPARE s FROM @q;
    EXECUTE s;
  END IF;
  DEALLOCATE PREPARE s;
END //
-- Action 'Get': the value of a company's item.
CREATE OR REPLACE PROCEDURE spContactDetails(Action VARCHAR(50), uCompID CHAR(36), sItemName VARCHAR(100))
BEGIN
  IF Action = 'Get' THEN
    SELECT c.sItemValue FROM tblContactDetails c WHERE c.uCompID = uCompID AND c.sItemName = sItemName;
  END IF;
END //
-- Action 'GetRegDetail': a company's SAAS registration for year sFinYear or later.
CREATE OR REPLACE PROCEDURE spRegistrationOnline(Action VARCHAR(50), uCompID CHAR(36), sFinYear VARCHAR(9))
BEGIN
  IF Action = 'GetRegDetail' THEN
    SELECT r.nId, r.nRegYear, r.sRegProduct, r.sRegValue1, r.sRegValue2 FROM tblRegistrationOnline r
    WHERE r.uCompID = uCompID AND r.nRegYear >= sFinYear ORDER BY r.nRegYear DESC;
  END IF;
END //
DELIMITER ;

INSERT IGNORE INTO tblCompanies VALUES ('6f1c2a9e-0b7d-4c55-9a0e-3d2f8e1b7c40', 'Demo Company Limited', 'DEMO');
