/*
 * Holds the special-character list used in the password hint and a check that flags passwords not
 * meeting the rule.
 */
using ProfiCash.Common.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProfiCash.Helpers
{
    public static class LoginUtil
    {
        public static List<String> SONDER_ZEICHEN = new List<string>()
        {
            ".", ">", "<", "(", ")", "+", "-", "&", "?", "*", ";", ",", "%", ":", "\"", "'", "\\", "="

        };

        /// <summary>
        /// Built once at type initialization from the localized hint, with the characters joined by
        /// spaces.
        /// </summary>
        public static String CORRECT_PWD_MESSAGE = string.Format(Captions.Login_PwdHint, string.Join(" ", SONDER_ZEICHEN));

        /// <summary>
        /// Returns true for a null password, for one of 7 or fewer characters, or for one
        /// containing none of the listed characters; e.g. "abcdefgh" gives true and "abcdefg."
        /// gives false.
        /// </summary>
        public static bool checkPwd(string pwd) {

            if (pwd == null)
            {
                return true;
            }
            if (pwd.Length <= 7)
            {
                return true;
            }
            bool isSpecialChar = false;
            foreach (string d in SONDER_ZEICHEN)
            {
                isSpecialChar = pwd.Contains(d);
                if (isSpecialChar)
                {
                    break;
                }
            }
            if (!isSpecialChar)
            {
                return true;
            }

            return false;
        }
        
    }
}
