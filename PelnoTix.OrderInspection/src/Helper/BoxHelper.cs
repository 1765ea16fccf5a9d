using System.Collections.Generic;

namespace PelnoTix.Helper
{
    /// <summary>
    /// 装箱帮助类:每个箱单(以箱单表的行号为键)装入的产品行(类型, 产品表行号)
    /// LstBoxNum 与 LstRowIndex 同序,第j个箱单的产品在 LstRowIndex[j]
    /// </summary>
    public class BoxHelper
    {
        private List<int> lstBoxNum = new List<int>();
        private List<List<KeyValuePair<string, int>>> lstRowIndex = new List<List<KeyValuePair<string, int>>>();
        private int maxRowNumber = 0;

        public List<int> LstBoxNum
        {
            get { return lstBoxNum; }
        }

        public List<List<KeyValuePair<string, int>>> LstRowIndex
        {
            get { return lstRowIndex; }
        }

        public int Count
        {
            get { return lstBoxNum.Count; }
        }

        /// <summary>
        /// 已用过的最大行号,新箱单取它加1
        /// </summary>
        public int MaxRowNumber
        {
            get { return maxRowNumber; }
        }

        /// <summary>
        /// 箱单行号对应的产品行,没有则为null
        /// </summary>
        public List<KeyValuePair<string, int>> this[int rowNumber]
        {
            get
            {
                int index = GetIndex(rowNumber);
                return index < 0 ? null : lstRowIndex[index];
            }
        }

        public void Add(int rowNumber, List<KeyValuePair<string, int>> rows)
        {
            lstBoxNum.Add(rowNumber);
            lstRowIndex.Add(rows);
            if (rowNumber > maxRowNumber) maxRowNumber = rowNumber;
        }

        /// <summary>
        /// 向已有箱单追加产品行
        /// </summary>
        public void AdditionalData(int rowNumber, List<KeyValuePair<string, int>> rows)
        {
            int index = GetIndex(rowNumber);
            if (index < 0)
                Add(rowNumber, rows);
            else
                lstRowIndex[index].AddRange(rows);
        }

        public bool Contains(int rowNumber)
        {
            return lstBoxNum.Contains(rowNumber);
        }

        public int GetIndex(int rowNumber)
        {
            return lstBoxNum.IndexOf(rowNumber);
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= lstBoxNum.Count) return;
            lstBoxNum.RemoveAt(index);
            lstRowIndex.RemoveAt(index);
        }

        public void Clear()
        {
            lstBoxNum.Clear();
            lstRowIndex.Clear();
            maxRowNumber = 0;
        }
    }
}
