-- PayTimeAndroService database script, version 2: leaves applied for on the phones come down to the PayTime leave table.
CREATE TABLE tblLeave_Tmp (EmpCode BIGINT NOT NULL, LeaveType INT NOT NULL, FromDate DATETIME NOT NULL, ToDate DATETIME NOT NULL, ApplyReason NVARCHAR(MAX) NOT NULL DEFAULT '', Status NVARCHAR(20) NOT NULL DEFAULT '', ApprovalReason NVARCHAR(MAX) NOT NULL DEFAULT '', LeavePaid BIT NOT NULL DEFAULT 0, IsHalfLeave BIT NOT NULL DEFAULT 0);
GO
CREATE PROCEDURE Delete_Leave_Tmp
AS
BEGIN
    DELETE FROM tblLeave_Tmp;
END
GO
CREATE PROCEDURE SP_Merge_Leave
AS
BEGIN
    INSERT INTO tblLeave (EmpCode, LeaveType, FromDate, ToDate, ApplyReason, Status, ApprovalReason, LeavePaid, IsHalfLeave, IsSync) SELECT t.EmpCode, t.LeaveType, t.FromDate, t.ToDate, t.ApplyReason, t.Status, t.ApprovalReason, t.LeavePaid, t.IsHalfLeave, 1 FROM tblLeave_Tmp t WHERE NOT EXISTS (SELECT 1 FROM tblLeave l WHERE l.EmpCode = t.EmpCode AND l.LeaveType = t.LeaveType AND l.FromDate = t.FromDate);
    DELETE FROM tblLeave_Tmp;
END
GO
INSERT INTO tblAndroServiceVersion (PatchNumber) VALUES (2);
GO
