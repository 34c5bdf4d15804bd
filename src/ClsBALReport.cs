/*
 * Bundles report settings for one company and date range with XML payloads for holiday, today,
 * daily and monthly data, and hands them to one ClsDALReport created with the object. GetDaily,
 * GetMonthly, UpdateToday, UpdateHoliday and GetScheduler pass the whole instance, so callers set
 * the needed properties before calling. GetToday and GetHoliday instead take the company code as
 * an argument. Each method returns the data layer's result unchanged and rethrows any exception.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;

namespace PayTimeAndroService
{
    public class ClsBALReport
    {
        private ClsDALReport ObjClsDALReport = new ClsDALReport();
        private long _CompCode;
        private DateTime _FromDate;
        private DateTime _ToDate;
        /// <summary>
        /// Stored as a plain int; this class enforces no range or meaning for it.
        /// </summary>
        private int _FILO;
        private string _XmlHoliday;
        private string _XmlToday;
        private string _XmlDaily;
        private string _XmlMonthly;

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

        public int FILO
        {
            get { return _FILO; }
            set { _FILO = value; }
        }

        public string XmlHoliday
        {
            get { return _XmlHoliday; }
            set { _XmlHoliday = value; }
        }

        public string XmlToday
        {
            get { return _XmlToday; }
            set { _XmlToday = value; }
        }

        public string XmlDaily
        {
            get { return _XmlDaily; }
            set { _XmlDaily = value; }
        }

        public string XmlMonthly
        {
            get { return _XmlMonthly; }
            set { _XmlMonthly = value; }
        }


        /// <summary>
        /// Sends the current property values as they stand, so unset DateTime fields arrive as
        /// DateTime.MinValue and an unset CompCode as 0.
        /// </summary>
        public DataSet GetDaily()
        {
            try
            {
                return ObjClsDALReport.GetDaily(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetMonthly()
        {
            try
            {
                return ObjClsDALReport.GetMonthly(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the argument, not the CompCode property, which stays unchanged.
        /// </summary>
        public DataSet GetToday(long CompCode)
        {
            try
            {
                return ObjClsDALReport.GetToday(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns whatever flag the data layer reports; a failure reaches the caller as a rethrown
        /// exception, not as a return value from this method.
        /// </summary>
        public bool UpdateToday()
        {
            try
            {
                return ObjClsDALReport.UpdateToday(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetHoliday(long CompCode)
        {
            try
            {
                return ObjClsDALReport.GetHoliday(CompCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pairs with GetHoliday: that one reads by company code, while this one sends the
        /// instance, including XmlHoliday as it stands.
        /// </summary>
        public bool UpdateHoliday()
        {
            try
            {
                return ObjClsDALReport.UpdateHoliday(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Also passes the whole instance, so the same property setup as GetDaily applies.
        /// </summary>
        public DataSet GetScheduler()
        {
            try
            {
                return ObjClsDALReport.GetScheduler(this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
