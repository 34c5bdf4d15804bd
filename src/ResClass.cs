/*
 * A plain holder that pairs a numeric error code with its message text; neither setter checks its
 * value.
 */
namespace PayTimeAndroService
{
    public class ResClass
    {
        private long _ErrCode;
        private string _ErrMsg;

        public long ErrCode
        {
            get { return _ErrCode; }
            set { _ErrCode = value; }
        }

        public string ErrMsg
        {
            get { return _ErrMsg; }
            set { _ErrMsg = value; }
        }
    }
}
