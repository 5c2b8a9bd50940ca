// Stand-in for Microsoft.WindowsMobile.Telephony (the handheld's phone, not available here): Talk logs the dialled number on standard output.
using System;

namespace Microsoft.WindowsMobile.Telephony
{
    public class Phone
    {
        public void Talk(string phoneNumber)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} Phone: dialling {1}", DateTime.Now, phoneNumber);
        }
    }
}
