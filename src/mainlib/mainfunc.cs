/*
 * Encodes passwords with a key and reads the store name, alongside plain data holders for the
 * encoding inputs and for a user record. The user record copies the SYS_userdat columns but makes
 * USER_PREM and CREATE_DT non-nullable. GetCAPTCHA uses PUBLICKEY as the HMAC key and MIXKEY as
 * the message, so equal inputs always give the same 44-character Base64 string.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;

namespace mainlib
{
    /// <summary>
    /// 密碼編碼參數
    /// </summary>
    public class WcfCAPTCHA
    {
        public string PUBLICKEY;
        public string MIXKEY;
    }

    /// <summary>
    /// 使用者資料
    /// </summary>
    public class cSYS_userdat
    {
        public int MsgId;
        public string USER_ID;
        public string USER_PASSWD;
        public string USER_NAME;
        public string USER_DEPT;
        public string USER_MEMO;
        public int USER_PREM;
        public string CREATE_ID;
        public DateTime CREATE_DT;
        public string NO_STORE;
        public string CANCEL;
    }

    public class mainfunc
    {
        /// <summary>
        /// 密碼編碼：以 PUBLICKEY 為鍵，取 MIXKEY 的 HMAC-SHA256，回傳 Base64 字串
        /// </summary>
        public string GetCAPTCHA(WcfCAPTCHA captch)
        {
            // Both strings are turned into UTF-8 bytes, so a null PUBLICKEY or MIXKEY throws
            // before any hashing.
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(captch.PUBLICKEY)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(captch.MIXKEY)));
            }
        }

        /// <summary>
        /// 取得店名（Web.config appSettings 之 StoreName）
        /// </summary>
        public string GetStoreName(Page page)
        {
            // Returns null when appSettings has no StoreName key.
            return ConfigurationManager.AppSettings["StoreName"];
        }
    }
}
