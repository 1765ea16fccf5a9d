/*
 * Orders strings by comparing chars one at a time by their UTF-16 code values. A null sorts before
 * any string, and a shorter prefix sorts before the longer string. Instance hands out one shared
 * comparer, created on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorroTor
{
    class SignComparer : IComparer<String>
    {
        private static SignComparer instance;


        /// <summary>
        /// Example: "ab" against "abc" returns -1 once the shared prefix runs out, and equal
        /// strings return 0 through the == check.
        /// </summary>
        public int Compare(String src, String des)
        {
            if (src == des)
                return 0;

            if (null == src)
                return -1;

            if (null == des)
                return 1;

            int size = Math.Min(src.Length, des.Length);
            for (int i = 0; i < size; ++i)
            {
                char srcChar = src[i];
                char desChar = des[i];

                if (desChar != srcChar)
                {
                    if (srcChar < desChar)
                        return -1;
                    return 1;
                }
            }

            if (src.Length < des.Length)
                return -1;

            return 1;
        }

        public static SignComparer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SignComparer();
                }
                return instance;
            }
        }
    }

}
