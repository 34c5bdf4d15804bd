/*
 * Carries one leave-opening record for a company and employee, and forwards reads and writes to a
 * ClsDALLeaveOpening instance created with the object. GetLeaveOpening takes the company code as
 * an argument. UpdateLeaveOpening passes this whole object to the data layer, so its properties
 * must be filled first. Either way, any exception is caught and thrown again to the caller.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALLeaveOpening
    {
        #region PROPERTIES
        private string _XMLMastCode;
        private Int64 _MastCode;
        private Int64 _CompCode;
        private Int64 _EmpCode;
        private int _LeaveType;
        private decimal _LeaveBalance;
        /// <summary>
        /// The date is kept as a string rather than a DateTime, and no parsing or format check
        /// happens here.
        /// </summary>
        private string _BalanceDate;

        public string XMLMastCode
        {
            get { return _XMLMastCode; }
            set { _XMLMastCode = value; }
        }

        public long MastCode
        {
            get { return _MastCode; }
            set { _MastCode = value; }
        }

        public long CompCode
        {
            get { return _CompCode; }
            set { _CompCode = value; }
        }

        public long EmpCode
        {
            get { return _EmpCode; }
            set { _EmpCode = value; }
        }

        public int LeaveType
        {
            get { return _LeaveType; }
            set { _LeaveType = value; }
        }

        public decimal LeaveBalance
        {
            get { return _LeaveBalance; }
            set { _LeaveBalance = value; }
        }

        public string BalanceDate
        {
            get { return _BalanceDate; }
            set { _BalanceDate = value; }
        }
        #endregion

        /// <summary>
        /// One data-layer object per instance, reused by both methods.
        /// </summary>
        DAL.ClsDALLeaveOpening ObjClsDALLeaveOpening = new DAL.ClsDALLeaveOpening();

        #region METHODS

        /// <summary>
        /// Uses only the argument; the CompCode property is neither read nor changed.
        /// </summary>
        public DataSet GetLeaveOpening(Int64 CompCode)
        {
            try
            {
                return ObjClsDALLeaveOpening.GetLeaveOpening(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void UpdateLeaveOpening()
        {
            try
            {
                ObjClsDALLeaveOpening.UpdateLeaveOpening(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
