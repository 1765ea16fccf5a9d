/*
 * Small helpers for string dictionaries: insert-or-overwrite one key, and remove keys named in a
 * comma-separated list.
 */
using System;
using System.Collections.Generic;

namespace TorroTor
{
    class DicOper
    {
       public static void InsOrModDicKey(IDictionary<string, string> dic, string key, string value)
       {
           //检查是否存在此键.存在覆盖,不存在加入.
            if(dic==null)
                return;
           
            if (dic.ContainsKey(key))
                 dic[key] = value;
             else
                dic.Add(key, value);
       }
       public static void RemoveDicKey(IDictionary<string, string> dic, string keys)
       {
           if (dic != null)
           {
               // Split without trimming, so "a, b" removes "a" but looks for " b"; a null
               // dictionary is ignored.
               string[] _keys = keys.Split(',');
               foreach (var item in _keys)
               {
                   if(dic.ContainsKey(item))
                    dic.Remove(item);

               }
           }
       }
    }
}
