/*
 * Plain holder for a SIC record tied to a company code, with the same company detail fields as
 * ClsBALSIC plus HID and CompCode, and no behaviour of its own.
 */
namespace PayTimeAndroService
{
    public class ClsBALSICServer
    {
        private string _HID;
        /// <summary>
        /// Same field as ClsBALSIC.SIC; nothing in either class copies values between the two.
        /// </summary>
        private string _SIC;
        /// <summary>
        /// A long, matching the CompCode type used by the other classes.
        /// </summary>
        private long _CompCode;
        private string _CompName;
        private string _CompAddress;
        private string _CompContact;
        private string _CompEmailID;
        private string _LicenseType;

        public string HID
        {
            get { return _HID; }
            set { _HID = value; }
        }

        public string SIC
        {
            get { return _SIC; }
            set { _SIC = value; }
        }

        public long CompCode
        {
            get { return _CompCode; }
            set { _CompCode = value; }
        }

        public string CompName
        {
            get { return _CompName; }
            set { _CompName = value; }
        }

        public string CompAddress
        {
            get { return _CompAddress; }
            set { _CompAddress = value; }
        }

        public string CompContact
        {
            get { return _CompContact; }
            set { _CompContact = value; }
        }

        public string CompEmailID
        {
            get { return _CompEmailID; }
            set { _CompEmailID = value; }
        }

        public string LicenseType
        {
            get { return _LicenseType; }
            set { _LicenseType = value; }
        }
    }
}
