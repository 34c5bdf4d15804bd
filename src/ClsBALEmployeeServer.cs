/*
 * Carries one employee's profile: identifiers, name, designation, contact details, date fields,
 * shift and WO text, photo bytes, and three integer flags. Every property is a plain pass-through
 * to its backing field with no validation, so nulls, empty strings and any text format are stored
 * as given. The class also builds a ClsDALEmployeeServer when an instance is constructed.
 */
namespace PayTimeAndroService
{
    public class ClsBALEmployeeServer
    {
        private string _EmpID;
        private string _EmpName;
        private string _Desg;
        private byte[] _Photo;
        private string _EmailID;
        private string _MobileNo;
        /// <summary>
        /// DOB, DOJ and DOR are held as strings, so no date parsing or format check happens in this
        /// class.
        /// </summary>
        private string _DOB;
        private string _PunchID;
        private string _DOJ;
        private string _DOR;
        private string _Shift;
        private string _WO;
        private int _IsAndroUser;
        private int _IsAndroAdmin;
        private int _IsAndroInActive;

        #region Paratmers
        public string EmpID
        {
            get { return _EmpID; }
            set { _EmpID = value; }
        }

        public string EmpName
        {
            get { return _EmpName; }
            set { _EmpName = value; }
        }

        /// <summary>
        /// The EmpDesg property is backed by _Desg; property and field names differ.
        /// </summary>
        public string EmpDesg
        {
            get { return _Desg; }
            set { _Desg = value; }
        }

        /// <summary>
        /// The getter returns the stored array reference itself, so a caller changing its bytes
        /// changes this object's photo too.
        /// </summary>
        public byte[] EmpPhoto
        {
            get { return _Photo; }
            set { _Photo = value; }
        }

        public string EmpEmailID
        {
            get { return _EmailID; }
            set { _EmailID = value; }
        }

        public string EmpMobileNo
        {
            get { return _MobileNo; }
            set { _MobileNo = value; }
        }

        public string EmpDOB
        {
            get { return _DOB; }
            set { _DOB = value; }
        }

        public string EmpPunchID
        {
            get { return _PunchID; }
            set { _PunchID = value; }
        }

        public string EmpDOJ
        {
            get { return _DOJ; }
            set { _DOJ = value; }
        }

        public string EmpDOR
        {
            get { return _DOR; }
            set { _DOR = value; }
        }

        public string EmpShift
        {
            get { return _Shift; }
            set { _Shift = value; }
        }

        public string EmpWO
        {
            get { return _WO; }
            set { _WO = value; }
        }

        /// <summary>
        /// These flags are ints, not bools, so any integer value is accepted; their meaning is
        /// decided by the code that reads them.
        /// </summary>
        public int IsAndroUser
        {
            get { return _IsAndroUser; }
            set { _IsAndroUser = value; }
        }

        public int IsAndroAdmin
        {
            get { return _IsAndroAdmin; }
            set { _IsAndroAdmin = value; }
        }

        public int IsAndroInActive
        {
            get { return _IsAndroInActive; }
            set { _IsAndroInActive = value; }
        }
        #endregion

        /// <summary>
        /// This field initializer runs on every construction, so each employee object gets its own
        /// DAL instance.
        /// </summary>
        ClsDALEmployeeServer ObjClsDALEmployeeServer = new ClsDALEmployeeServer();

    }
}
