using System;
using System.Text;

namespace EdbApi.Jobs
{
    /// <summary>
    /// Splits a Chinese receiving address into province, city, district and the rest.
    /// </summary>
    public class edbAddressFormat
    {
        private static readonly string[] ProvinceEnds = { "特别行政区", "自治区", "省", "市" };
        private static readonly string[] CityEnds = { "自治州", "地区", "市", "盟", "州" };
        private static readonly string[] DistrictEnds = { "区", "县", "市", "旗" };
        // Province-level names written without their suffix.
        private static readonly string[] ShortProvinces = { "北京", "上海", "天津", "重庆", "内蒙古", "广西", "西藏", "宁夏", "新疆", "香港", "澳门" };

        /// <summary>
        /// Returns "省 市 区 详细地址" separated by single spaces (a part that is not found is left
        /// out). The separator split (0 for none) is removed from the address first. For the four
        /// municipalities the city repeats the province, e.g. "上海市浦东新区张江路1号" gives
        /// "上海市 上海市 浦东新区 张江路1号".
        /// </summary>
        public static string proviceFormat(string address, char split)
        {
            string s = (address ?? "").Trim();
            if (split != 0) s = s.Replace(split.ToString(), "");
            s = s.Replace(" ", "");
            StringBuilder sb = new StringBuilder();
            string province = Cut(ref s, ProvinceEnds, 2, 9);
            if (province == null)
            {
                foreach (string p in ShortProvinces)
                {
                    if (s.StartsWith(p)) { province = p; s = s.Substring(p.Length); break; }
                }
            }
            string city = null;
            if (province != null)
            {
                sb.Append(province).Append(' ');
                string name = province.TrimEnd('市');
                if (province.EndsWith("市") || name == "北京" || name == "上海" || name == "天津" || name == "重庆")
                {
                    city = name + "市";
                    if (s.StartsWith(city)) s = s.Substring(city.Length);
                }
            }
            if (city == null) city = Cut(ref s, CityEnds, 2, 10);
            if (city != null) sb.Append(city).Append(' ');
            string district = Cut(ref s, DistrictEnds, 1, 8);
            if (district != null) sb.Append(district).Append(' ');
            sb.Append(s);
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Cuts the shortest head of s (minLen..maxLen characters) that ends with one of ends.
        /// </summary>
        private static string Cut(ref string s, string[] ends, int minLen, int maxLen)
        {
            for (int len = minLen; len <= maxLen && len < s.Length; len++)
            {
                string head = s.Substring(0, len);
                foreach (string e in ends)
                {
                    if (head.EndsWith(e) && head.Length > e.Length)
                    {
                        s = s.Substring(len);
                        return head;
                    }
                }
            }
            return null;
        }
    }
}
