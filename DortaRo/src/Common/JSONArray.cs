/*
 * A List<Object> with no added members, typed as a JSON array.
 */
using System;
using System.Collections.Generic;

namespace DortaRo.Common
{
    public class JSONArray : List<Object>
    {
    }
}
