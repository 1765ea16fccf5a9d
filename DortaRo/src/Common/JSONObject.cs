/*
 * A string-keyed Dictionary of objects with no added members, typed as a JSON object.
 */
using System;
using System.Collections.Generic;

namespace DortaRo.Common
{
    public class JSONObject : Dictionary<string, Object>
    {
    }
}
