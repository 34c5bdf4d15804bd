/*
 * Holds one error log entry plus an XML batch of logs, and forwards saving, listing and batch
 * updates to a ClsDALErrorLog object made with each instance. All three methods pass this object
 * itself, so the fields the data layer reads must be set before the call. Exceptions from the data
 * layer are rethrown.
 */
using System;
using System.Data;

namespace PayTimeAndroService
{
    public class ClsBALErrorLog
    {
        private long _MastCode;
        private long _CompCode;
        private string _ErrorMsg;
        /// <summary>
        /// A string, so its unit and format depend on whatever code fills it.
        /// </summary>
        private string _SyncDuration;
        private DateTime _LogDate;
        private string _XmlAndorLogs;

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

        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }

        public string SyncDuration
        {
            get { return _SyncDuration; }
            set { _SyncDuration = value; }
        }

        public DateTime LogDate
        {
            get { return _LogDate; }
            set { _LogDate = value; }
        }

        public string XmlAndorLogs
        {
            get { return _XmlAndorLogs; }
            set { _XmlAndorLogs = value; }
        }

        ClsDALErrorLog ObjClsDALErrorLog = new ClsDALErrorLog();

        public bool OnSave()
        {
            try
            {
                return ObjClsDALErrorLog.OnSave(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the Get methods in the BAL classes, this passes the whole object rather than a
        /// company code.
        /// </summary>
        public DataSet GetAll()
        {
            try
            {
                return ObjClsDALErrorLog.GetAll(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool UpdateAndroLogs()
        {
            try
            {
                return ObjClsDALErrorLog.UpdateAndroLogs(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
