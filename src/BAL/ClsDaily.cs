/*
 * Plain holder for a company code, a date range and an XML payload, with no behaviour of its own.
 */
namespace PayTimeAndroService.BAL
{
    public class ClsDaily
    {
        private long _CompCode;
        /// <summary>
        /// Dates are kept as strings, so any parsing or format rule applies wherever they are used,
        /// not here.
        /// </summary>
        private string _FromDate;
        private string _ToDate;
        private string _XmlDaily;

        public long CompCode
        {
            get { return _CompCode; }
            set { _CompCode = value; }
        }

        public string FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }

        public string ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }

        public string XmlDaily
        {
            get { return _XmlDaily; }
            set { _XmlDaily = value; }
        }
    }
}
