-- PayTimeAndroService database script, version 1: the service's own tables and the procedures it calls.
CREATE TABLE tblAndroServiceVersion (PatchNumber INT NOT NULL, PatchDate DATETIME NOT NULL DEFAULT GETDATE());
GO
CREATE TABLE TblAndroLogs (MastCode BIGINT IDENTITY(1,1), ErrorMsg NVARCHAR(MAX) NOT NULL DEFAULT '', SyncDuration NVARCHAR(50) NOT NULL DEFAULT '', LogDate DATETIME NOT NULL DEFAULT GETDATE(), IsSync BIT NOT NULL DEFAULT 0);
GO
CREATE TABLE TblAttCorrection_Tmp (EmpCode BIGINT NOT NULL, Mode NVARCHAR(10) NOT NULL, PunchTime DATETIME NOT NULL, ApplyReason NVARCHAR(MAX) NOT NULL DEFAULT '', ApprovalReason NVARCHAR(MAX) NOT NULL DEFAULT '', Status NVARCHAR(20) NOT NULL DEFAULT '', longitude NVARCHAR(30) NOT NULL DEFAULT '', latitude NVARCHAR(30) NOT NULL DEFAULT '', Location NVARCHAR(MAX) NOT NULL DEFAULT '');
GO
CREATE PROCEDURE GET_SIC
AS
BEGIN
    SELECT s.SIC, c.CompName, c.CompAddress, c.CompContact, c.CompEmailID, s.LicenseType FROM tblSIC s LEFT JOIN tblCompanyMaster c ON c.CompCode = (SELECT MIN(CompCode) FROM tblCompanyMaster);
END
GO
CREATE PROCEDURE Save_SIC @SIC NVARCHAR(50)
AS
BEGIN
    INSERT INTO tblSIC (SIC) SELECT @SIC WHERE NOT EXISTS (SELECT 1 FROM tblSIC);
    UPDATE tblSIC SET SIC = @SIC;
END
GO
CREATE PROCEDURE GET_Employee_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT EmpID, EmpName, EmpDesg, EmpPhoto, EmpEmailID, EmpMobileNo, EmpDOB, EmpPunchID, EmpDOJ, EmpDOR, EmpShift, EmpWO, IsAndroUser, IsAndroAdmin, IsAndroInActive FROM tblEmployee WHERE IsSync = 0 ORDER BY EmpCode;
    SELECT EmpCode FROM tblEmployee WHERE IsSync = 0 ORDER BY EmpCode;
END
GO
CREATE PROCEDURE Update_Employee @XMLData XML
AS
BEGIN
    UPDATE tblEmployee SET IsSync = 1 WHERE EmpCode IN (SELECT T.c.value('EmpCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_LeaveTypeMaster_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT LeaveTypeCode AS MastCode, @CompCode AS CompCode, LeaveName, LeaveShortName FROM tblLeaveTypeMaster WHERE IsSync = 0 ORDER BY LeaveTypeCode;
END
GO
CREATE PROCEDURE Update_LeaveTypeMaster @XMLData XML
AS
BEGIN
    UPDATE tblLeaveTypeMaster SET IsSync = 1 WHERE LeaveTypeCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_CompanyMaster_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT CompCode AS MastCode, @CompCode AS CompCode, CompName FROM tblCompanyMaster WHERE IsSync = 0 ORDER BY CompCode;
END
GO
CREATE PROCEDURE Update_CompanyMaster @XMLData XML
AS
BEGIN
    UPDATE tblCompanyMaster SET IsSync = 1 WHERE CompCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_BranchMaster_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT BranchCode AS MastCode, @CompCode AS CompCode, BranchName FROM tblBranchMaster WHERE IsSync = 0 ORDER BY BranchCode;
END
GO
CREATE PROCEDURE Update_BranchMaster @XMLData XML
AS
BEGIN
    UPDATE tblBranchMaster SET IsSync = 1 WHERE BranchCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_LeaveOpening_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT LOCode AS MastCode, @CompCode AS CompCode, EmpCode, LeaveType, LeaveBalance, BalanceDate FROM tblLeaveOpening WHERE IsSync = 0 ORDER BY LOCode;
END
GO
CREATE PROCEDURE Update_LeaveOpening @XMLData XML
AS
BEGIN
    UPDATE tblLeaveOpening SET IsSync = 1 WHERE LOCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_TransactionYear_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT TYCode AS MastCode, @CompCode AS CompCode, FromDate, ToDate FROM tblTransactionYear WHERE IsSync = 0 ORDER BY TYCode;
END
GO
CREATE PROCEDURE Update_TransactionYear @XMLData XML
AS
BEGIN
    UPDATE tblTransactionYear SET IsSync = 1 WHERE TYCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_LeaveEncashCarry_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT LECCode AS MastCode, @CompCode AS CompCode, EmpCode, LeaveType, EncashDays, CarryDays FROM tblLeaveEncashCarry WHERE IsSync = 0 ORDER BY LECCode;
END
GO
CREATE PROCEDURE Update_LeaveEncashCarry @XMLData XML
AS
BEGIN
    UPDATE tblLeaveEncashCarry SET IsSync = 1 WHERE LECCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_LocalLeave_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT LeaveCode AS MastCode, @CompCode AS CompCode, EmpCode, LeaveType, FromDate, ToDate, ApplyReason, Status, ApprovalReason, LeavePaid, IsHalfLeave FROM tblLeave WHERE IsSync = 0 ORDER BY LeaveCode;
END
GO
CREATE PROCEDURE Update_LocalLeave @XMLData XML
AS
BEGIN
    UPDATE tblLeave SET IsSync = 1 WHERE LeaveCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_HolidayMaster_Unsync @CompCode BIGINT
AS
BEGIN
    SELECT HolidayCode AS MastCode, @CompCode AS CompCode, HolidayName, HolidayDate FROM tblHolidayMaster WHERE IsSync = 0 ORDER BY HolidayCode;
END
GO
CREATE PROCEDURE Update_Holiday @XMLData XML
AS
BEGIN
    UPDATE tblHolidayMaster SET IsSync = 1 WHERE HolidayCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE GET_EditionType
AS
BEGIN
    SELECT LicenseType FROM tblCompanyMaster ORDER BY CompCode;
END
GO
CREATE PROCEDURE GET_Scheduler
AS
BEGIN
    SELECT * FROM tblScheduler;
END
GO
CREATE PROCEDURE GET_Daily @FromDate DATETIME, @ToDate DATETIME, @FILO INT
AS
BEGIN
    SELECT EmpCode, AttnDate, InTime, OutTime, WorkHrs, Status FROM tblDailyAttendance WHERE AttnDate BETWEEN @FromDate AND @ToDate ORDER BY EmpCode, AttnDate;
END
GO
CREATE PROCEDURE GET_Monthly @CompCode BIGINT, @FromDate DATETIME, @ToDate DATETIME, @FILO INT
AS
BEGIN
    SELECT EmpCode, EmpID, EmpName FROM tblEmployee ORDER BY EmpCode;
    SELECT e.EmpCode, @CompCode AS CompCode, @FromDate AS FromDate, @ToDate AS ToDate, SUM(CASE WHEN a.Status = 'P' THEN 1 ELSE 0 END) AS PresentDays, SUM(CASE WHEN a.Status = 'A' THEN 1 ELSE 0 END) AS AbsentDays, COALESCE(SUM(a.WorkHrs), 0) AS WorkHrs FROM tblEmployee e LEFT JOIN tblDailyAttendance a ON a.EmpCode = e.EmpCode AND a.AttnDate BETWEEN @FromDate AND @ToDate GROUP BY e.EmpCode ORDER BY e.EmpCode;
END
GO
CREATE PROCEDURE GET_Today @CompCode BIGINT
AS
BEGIN
    SELECT EmpCode, @CompCode AS CompCode, PunchTime FROM tblPunch WHERE IsSync = 0 AND PunchTime >= CAST(GETDATE() AS DATE) ORDER BY PunchCode;
    SELECT PunchCode FROM tblPunch WHERE IsSync = 0 AND PunchTime >= CAST(GETDATE() AS DATE) ORDER BY PunchCode;
END
GO
CREATE PROCEDURE Update_Today @XMLData XML
AS
BEGIN
    UPDATE tblPunch SET IsSync = 1 WHERE PunchCode IN (SELECT T.c.value('PunchCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE OnSave_TblAndroLogs @MastCode BIGINT, @ErrorMsg NVARCHAR(MAX), @SyncDuration NVARCHAR(50)
AS
BEGIN
    INSERT INTO TblAndroLogs (ErrorMsg, SyncDuration) VALUES (@ErrorMsg, @SyncDuration);
END
GO
CREATE PROCEDURE GetAll_TblAndroLogs @CompCode BIGINT
AS
BEGIN
    SELECT MastCode, @CompCode AS CompCode, ErrorMsg, SyncDuration, LogDate FROM TblAndroLogs WHERE IsSync = 0 ORDER BY MastCode;
END
GO
CREATE PROCEDURE Update_TblAndroLogs @XMLData XML
AS
BEGIN
    UPDATE TblAndroLogs SET IsSync = 1 WHERE MastCode IN (SELECT T.c.value('MastCode[1]', 'BIGINT') FROM @XMLData.nodes('/NewDataSet/XMLData') T(c));
END
GO
CREATE PROCEDURE SP_Merge_AttCorrection
AS
BEGIN
    INSERT INTO tblAttCorrection (EmpCode, Mode, PunchTime, ApplyReason, ApprovalReason, Status, longitude, latitude, Location) SELECT t.EmpCode, t.Mode, t.PunchTime, t.ApplyReason, t.ApprovalReason, t.Status, t.longitude, t.latitude, t.Location FROM TblAttCorrection_Tmp t WHERE NOT EXISTS (SELECT 1 FROM tblAttCorrection a WHERE a.EmpCode = t.EmpCode AND a.Mode = t.Mode AND a.PunchTime = t.PunchTime);
    DELETE FROM TblAttCorrection_Tmp;
END
GO
INSERT INTO tblAndroServiceVersion (PatchNumber) VALUES (1);
GO
