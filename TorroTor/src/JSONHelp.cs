/*
 * Empty named subclasses of a string-keyed object dictionary and an object list.
 */
using System;
using System.Collections.Generic;

namespace TorroTor
{
    public class JSONObject1 : Dictionary<string, object>
    {

    }

    public class JSONArray1 : List<Object>
    {

    }
}
