/*
 * Builds a request signature: parameters other than the signature field are sorted by key,
 * appended as name then value after the secret, and the MD5 of that UTF-8 text is returned as
 * lowercase hex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace TorroTor
{
    class EncryptUtil
    {
        public static string Signature(IDictionary<string, string> parameters, string secretValue, string signName)
        {
            string aliSign = null;

            // A null parameter set returns a null signature rather than throwing.
            if (parameters == null) return aliSign;

            IDictionary<string, string> sortParams = new SortedList<string, string>();
            foreach (KeyValuePair<string, string> dictionaryEntry in parameters)
            {
                if (dictionaryEntry.Key != signName) sortParams.Add(dictionaryEntry.Key, dictionaryEntry.Value);
            }

            IEnumerator<string> iterator = sortParams.Keys.GetEnumerator();

            StringBuilder query = new StringBuilder(secretValue);

            while (iterator.MoveNext())
            {
               string name = iterator.Current;
               string value = sortParams[name];
               // Example: secret "s" with {b:"2", a:"1"} gives the text "sa1b2".
               query.Append(name).Append(value);
            }

            try
            {
                aliSign = Md5Hex(query.ToString(), "utf-8").ToLower();
            }
            catch (Exception ex )
            {
                throw new Exception("sign error !");
            }
            return aliSign;
        }

        public static string Md5Hex(string str, string encoding)
        {
            string cl = "";
            MD5 myMD5 = MD5.Create();

            byte[] Hash = myMD5.ComputeHash(Encoding.GetEncoding(encoding).GetBytes(str));

            for (int i = 0; i < Hash.Length; i++)
            {
                // Bytes below 16 get a leading zero so every byte is two hex digits and the result
                // always has 32 characters.
                if (Hash[i] < 16)
                {
                    cl = cl + "0" + Hash[i].ToString("X");
                }
                else
                {
                    cl += Hash[i].ToString("X");
                }
            }

            return cl;
        }
    }
}
