/*
 * Holds one transaction year's date range and forwards reads and writes to a ClsDALTransactionYear
 * object created with each instance. GetTransactionYear is keyed by the company code passed in
 * rather than by the CompCode property. UpdateTransactionYear hands this whole object over, so its
 * properties should be filled first. Any exception from the data layer is rethrown.
 */
using System;
using System.Data;

namespace PayTimeAndroService.BAL
{
    public class ClsBALTransactionYear
    {
        private string _XMLMastCode;
        private long _MastCode;
        private long _CompCode;
        /// <summary>
        /// Both dates stay DateTime.MinValue until set, and this class does not check their order.
        /// </summary>
        private DateTime _FromDate;
        private DateTime _ToDate;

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

        public DateTime FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }

        public DateTime ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }

        DAL.ClsDALTransactionYear ObjClsDALTransactionYear = new DAL.ClsDALTransactionYear();

        public DataSet GetTransactionYear(long CompCode)
        {
            try
            {
                return ObjClsDALTransactionYear.GetTransactionYear(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateTransactionYear()
        {
            try
            {
                return ObjClsDALTransactionYear.UpdateTransactionYear(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
