// Stand-in for the PayTimePushTech encryption library, whose scheme can't be had here:
// a plain reversible stand-in, the encrypted text being the Base64 of the UTF-8 text.
using System;
using System.Text;

namespace PayTimePushTech
{
    public class ClsEncryptionMain
    {
        public string DecryptPassword(string EncryptedText)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedText));
        }
    }
}
