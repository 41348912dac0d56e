/*
 * Derives a password string from the decimal digits of a customer number; GetSaPassword gives the
 * same result as GetVpDbPassword for the same number.
 */
using System;
using System.Linq;

namespace Dorvolor.DataTypes.Helpers
{
    public static class VpDbPasswordHelper
    {
        /// <summary>
        /// A negative number puts a minus sign into the string, which int.Parse rejects with a
        /// FormatException.
        /// </summary>
        public static string GetVpDbPassword(int customerNumber)
        {
            return GetVpDbPassword(customerNumber.ToString());
        }

        private static string GetVpDbPassword(string customerNumber)
        {
            int iRem = 65;
            // Underscores pad the alphabet to iRem (65) characters, the same divisor used to pick
            // characters below.
            string[] strArr = "<PASSWORD_ALPHABET_PLACEHOLDER>".PadRight(iRem, '_')
                .Select(ch => ch.ToString()).ToArray();

            String strSirial = customerNumber;

            int len = strSirial.Length;

            // 일련번호 역순으로 하기
            String strInvSer = "";
            for (int i = 0; i < strSirial.Length; i++)
            {
                strInvSer = strInvSer + strSirial.Substring(strSirial.Length - (1 + i), 1);
            }

            String tmpPwd = "";
            int iTotal = 0;
            for (int i = 0; i < len; i++)
            {
                String tmpTxt = strInvSer.Substring(i, 1);

                // Each digit of the reversed number is combined with its position and the previous
                // step's value. Example "12": reversed "21"; step 0 gives 2+0+7+0 = 9, picking
                // characters 1 and 9; step 1 gives 1+9+7+9 = 26, picking 2 and 26.
                int nTmp = int.Parse(tmpTxt) + (9 * i) + 7 + iTotal;

                if (nTmp > 5183)
                {
                    nTmp = nTmp - 5183;
                }

                int tmpIndex = (int)(nTmp / iRem) + i + 1;
                int tmpRem = (int)nTmp % iRem;
                iTotal = nTmp;

                tmpPwd = tmpPwd + strArr[tmpIndex] + strArr[tmpRem];
            }

            return tmpPwd;
        }

        public static string GetSaPassword(int customerNumber)
        {
            return GetVpDbPassword(customerNumber.ToString());
        }
    }
}
