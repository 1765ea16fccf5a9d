/*
 * Keeps a list of WFPUSER_T0408Model items that Add merges by TC0013, and computes totals over
 * them. The string lookups scan the list in order and act on the first match. SetAllTM0037 writes
 * TM0037 on every item, so it must run before AllAM0030 and AllTM0034, which read those values.
 * Most totals weight a per-item value by EI0734.
 */
using System;
using TALVENO.MODEL;

namespace TALVENO.ModelAid
{
    /// <summary>
    /// WFPUSER_T0408CollectionModelAid 的摘要说明
    /// </summary>
    public class WFPUSER_T0408CollectionModelAid : CollectionWithEventsModelAid
    {

        /// <summary>
        /// 将T0408Model强类型化加入到T0408CollectionModelAid强类型集合中
        /// </summary>
        /// <param name="value">要添加的T0408Model强类型对象</param>
        /// <returns>添加的T0408Model强类型对象返回</returns>
        public WFPUSER_T0408Model Add(WFPUSER_T0408Model value, int type = 0)
        {
            // A match merges into the stored item instead of adding a second one: type 1 adds the
            // counts, any other type overwrites them. The passed value is still returned even
            // though it is not the object held in the list. Because Contains(string) skips null
            // keys, an item with a null TC0013 never matches and is always inserted.
            if (this.Contains(value.TC0013))
            {
                if (type == 1)
                {
                    this[value.TC0013].EI0734 += value.EI0734;
                }
                else
                {
                    this[value.TC0013].EI0734 = value.EI0734;
                }
                this[value.TC0013].AD0001 = value.AD0001;
                this[value.TC0013].AI0030 = value.AI0030;
            }
            else
            {
                if (type == 1)
                {
                    List.Add(value);
                }
                else
                {
                    List.Insert(0, value);
                }
            }

            return (value);
        }

        public void AddRange(WFPUSER_T0408Model[] values)
        {
            // Uses the default type 0, so each new item goes to the front and distinct items end
            // up reversed: adding a, b, c gives c, b, a. A repeated TC0013 overwrites EI0734
            // instead of adding to it.
            foreach (WFPUSER_T0408Model t0408 in values)
            {
                this.Add(t0408);
            }
        }
        /// <summary>
        /// 从T0408CollectionModelAid中移除特定对象T0408Model强类型对象
        /// </summary>
        /// <param name="value">要移除的T0408Model强类型对象</param>
        public void Remove(WFPUSER_T0408Model value)
        {
            List.Remove(value);
        }

        /// <summary>
        /// 从T0408CollectionModelAid中移除特定对象T0408Model强类型对象
        /// </summary>
        /// <param name="value">要移除的T0408Model强类型对象</param>
        public void Remove(string value)
        {
            // Only the first item with a matching TC0013 is removed. The break ends the loop as
            // soon as the list changes, so enumeration does not go on over a modified list.
            foreach (WFPUSER_T0408Model t0408 in this.List)
            {
                if (t0408.TC0013 != null && t0408.TC0013.Equals(value))
                {
                    this.Remove(t0408);
                    break;
                }
            }
        }

        /// <summary>
        /// 返回要添加到T0408CollectionModelAid中的T0408Model强类型对象所在的索引 
        /// </summary>
        /// <param name="index">任何有效的索引值都在 T0408CollectionModelAid集合中</param>
        /// <param name="value">要添加的T0408Model强类型对象</param>
        public void Insert(int index, WFPUSER_T0408Model value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// 确定T0408CollectionModelAid中是否包含特定值
        /// </summary>
        /// <param name="value">要在T0408CollectionModelAid中查找的T0408Model强类型对象</param>
        /// <returns>如果找到, 则为 true; 否则为 false</returns>
        public bool Contains(WFPUSER_T0408Model value)
        {
            return List.Contains(value);
        }

        public bool Contains(WFPUSER_T0408CollectionModelAid values)
        {
            foreach (WFPUSER_T0408Model t0408 in values)
            {
                if (this.Contains(t0408))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 确定T0408CollectionModelAid中是否包含特定值
        /// </summary>
        /// <param name="value">要在T0408CollectionModelAid中查找的T0408Model强类型对象</param>
        /// <returns>如果找到, 则为 true; 否则为 false</returns>
        public bool Contains(string value)
        {
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                if (t0408.TC0013 != null)
                {
                    if (t0408.TC0013.Equals(value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 返回位于T0408CollectionModelAid的指定索引处的元素
        /// </summary>
        public WFPUSER_T0408Model this[int index]
        {
            get
            {
                return (List[index] as WFPUSER_T0408Model);
            }
        }

        /// <summary>
        /// 返回T0408CollectionModelAid中指定TC0013的元素
        /// </summary>
        public WFPUSER_T0408Model this[string tc0013]
        {
            get
            {
                foreach (WFPUSER_T0408Model t0408 in List)
                {
                    // Uses == rather than Contains(string)'s null-skipping test, so a null key
                    // finds an item whose TC0013 is null even though Contains(null) is false.
                    if (t0408.TC0013==tc0013)
                    {
                        return t0408;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 返回T0408Model强类型对象的索引(如果在集合中查到) ，否则为 -1
        /// </summary>
        /// <param name="value">要定位的T0408Model强类型对象</param>
        /// <returns>如果找到，则为 T0408CollectionModelAid中 T0408Model强类型对象的索引，否则为 -1</returns>
        public int IndexOf(WFPUSER_T0408Model value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Only the list is copied. The items are the same instances, so editing an item in the
        /// copy also changes the original. Each item is appended, so the order is kept.
        /// </summary>
        public WFPUSER_T0408CollectionModelAid Copy()
        {
            WFPUSER_T0408CollectionModelAid newT0408Collection = new WFPUSER_T0408CollectionModelAid();
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                // Insert at Count appends directly and bypasses Add's merging, so items that share
                // a TC0013 stay as separate entries.
                newT0408Collection.Insert(newT0408Collection.Count, t0408);
            }
            return newT0408Collection;
        }

        public void SetAllTM0037(decimal zkyh)
        {
            decimal nt0030 = AllNAM0100();
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                // EI0734 cancels out, so each item gets (TM0030 - AM0100) * zkyh / nt0030.
                // Example: items (TM0030 10, AM0100 2, EI0734 3) and (5, 1, 4) give nt0030 = 24 +
                // 16 = 40. With zkyh 80 they get 16 and 8, and 16*3 + 8*4 = 80 = zkyh. The check
                // also prevents division by zero. An item whose product is zero or negative gets
                // 0.
                if (nt0030 * t0408.EI0734 > 0)
                {
                    t0408.TM0037=(t0408.TM0030-t0408.AM0100)*t0408.EI0734*zkyh/(nt0030*t0408.EI0734);
                }
                else
                {
                    t0408.TM0037 =0;
                }
            }
        }

        public int AllEI0734()
        {
            int mj = 0;
            foreach (WFPUSER_T0408Model t0408 in List)
                mj += Convert.ToInt32(t0408.EI0734);
            return mj;
        }
        public decimal AllAM0008()
        {
            decimal am0 = 0;
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                am0 += t0408.AB0002 ? t0408.AM0008 : 0;
            }
            return am0;
        }
        public decimal AllAD0001()
        {
            decimal ad = 0;
            decimal pgze;
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                // Uses AI0013 as the base amount unless AD0001 or AI0013 is zero, in which case it
                // falls back to EI0734, then adds AM0009 of that amount on top. Example: AD0001 0,
                // AI0013 5, EI0734 3, AM0009 0.1 adds 3.3; with AD0001 2 it adds 5.5.
                pgze = ((t0408.AD0001*t0408.AI0013) == 0) ? t0408.EI0734 : t0408.AI0013;
                ad += pgze + pgze * t0408.AM0009;
            }
            return ad;
        }
        public decimal AllAM0030()
        {
            decimal am0 = 0;
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                // Reads TM0037 as SetAllTM0037 left it. When every item passed that method's
                // check, this equals AllNAM0100() minus zkyh, which is -40 in that method's
                // example.
                am0 += (t0408.TM0030 - t0408.AM0100-t0408.TM0037) * t0408.EI0734;
            }
            return am0;
        }
        public decimal AllAM0100()
        {
            decimal am0 = 0;
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                am0 += t0408.AM0100*t0408.EI0734;
            }
            return am0;
        }
        public decimal AllNAM0100()
        {
            decimal am0 = 0;
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                am0 += (t0408.TM0030-t0408.AM0100) * t0408.EI0734;
            }
            return am0;
        }
        public decimal AllEM0945()
        {
            decimal am0 = 0;
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                am0 += t0408.TM0030 * t0408.EI0734;
            }
            return am0;
        }
        public decimal AllTM0034()
        {
            decimal am0 = 0;
            foreach (WFPUSER_T0408Model t0408 in List)
            {
                // Each term here is the complement of the matching AllAM0030 term, so AllAM0030()
                // + AllTM0034() always equals AllEM0945().
                am0 += (t0408.AM0100+t0408.TM0037) * t0408.EI0734;
            }
            return am0;
        }
    }   
}
