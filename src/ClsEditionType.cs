/*
 * Plain holder pairing a company code with its edition string, with no behaviour of its own.
 */
namespace PayTimeAndroService
{
    public class ClsEditionType
    {
        private long _CompCode;
        private string _Edition;

        public long CompCode
        {
            get { return _CompCode; }
            set { _CompCode = value; }
        }

        public string Edition
        {
            get { return _Edition; }
            set { _Edition = value; }
        }
    }
}
