/*
 * Turns platform trade-status codes into readable Chinese text, using one static lookup table per
 * platform chosen by a platform label. ConvertState handles a single code, and ConvertDTState
 * applies it to every row of one DataTable column, writing the text back in place.
 */
using System.Collections.Generic;

using System.Data;

namespace bririTra.BLL
{
    /// <summary>
    /// Holds only static read-only tables that nothing here writes after initialisation, so callers
    /// share no changing state.
    /// </summary>
    class TradeState
    {
        //使用静态字典来将状态字符转化为可阅读文字
        //1.淘宝交易状态表
        private static readonly Dictionary<string, string> dic_taobao = new Dictionary<string, string>()
        {
            {"TRADE_NO_CREATE_PAY","没有创建支付宝交易"               },
            {"WAIT_BUYER_PAY","等待买家付款"                          },
            {"WAIT_SELLER_SEND_GOODS","等待卖家发货"                  },
            {"WAIT_BUYER_CONFIRM_GOODS","等待买家确认收货"            },
            {"TRADE_BUYER_SIGNED","买家已签收"                        },
            {"TRADE_FINISHED","交易成功"                              },
            {"TRADE_CLOSED","付款以后用户退款成功，交易自动关闭"     },
            {"TRADE_CLOSED_BY_TAOBAO","付款以前，卖家或买家主动关闭交易" }
        };
        //2.拍拍交易状态表
        private static readonly Dictionary<string, string> dic_paipai = new Dictionary<string, string>()
        {
            {"DS_WAIT_BUYER_PAY","等待买家付款"                              },
            {"DS_WAIT_SELLER_DELIVERY","等待卖家发货(说明卖家已付款，卖家还没有发货)"},
            {"DS_WAIT_BUYER_RECEIVE","卖家已发货(既是：等待买家确认收货)"    },
            {"DS_DEAL_CANCELLED","订单取消"                                             },
            {"DS_DEAL_SHIPPING_PREPARE","卖家配货中"                                    },
            {"DS_DEAL_END_NORMAL","交易成功"                                                },
            {"DS_BUYER_EVALUATED","买家已评价"                                        },
            {"DS_REFUND_WAIT_BUYER_DELIVERY","等待买家发送退货"                          },
            {"DS_REFUND_WAIT_SELLER_RECEIVE","等待卖家确认收货"                          },
            {"DS_REFUND_WAIT_SELLER_AGREE","等待卖家同意退款"                            },
            {"DS_REFUND_OK","退款成功"                                                  },
            {"DS_REFUND_CANCEL", "退款取消"                                             },
            {"DS_REFUND_ALL_WAIT_SELLER_AGREE", "等待卖家同意全额退款"                      },
            {"DS_REFUND_WAIT_MODIFY", "等待买家修改退款申请"                            },
            {"DS_REFUND_ALL_CANCEL", "全额退款取消"                                     },
            {"DS_REFUND_ALL_OK", "全额退款成功"                                          },
            {"DS_TIMEOUT_BUYER_RECEIVE", "等待买家确认收货超时"                         },
            {"DS_TIMEOUT_SELLER_RECEIVE", "等待卖家确认收货超时"                        },
            {"DS_TIMEOUT_SELLER_PASS_RETURN", "等待卖家响应买家退货请求超时"           },
            {"DS_TIMEOUT_SELLER_PASS_REFUND_ALL", "等待卖家确认全额退款超时"            },
            {"DS_CLOSED",     "订单已关闭"                                              },
            {"DS_UNKNOWN", "系统处理中"                                                 },
            //货到付款
            {"STATE_COD_START", "货到付款开始"                                           },
            {"STATE_COD_WAIT_SHIP", "货到付款等待发货"                                   },
            {"STATE_COD_SHIP_OK", "货到付款已发货"                                       },
            {"STATE_COD_SIGN", "货到付款已签收"                                         },
            {"STATE_COD_REFUSE", "货到付款拒签"                                         },
            {"STATE_COD_SUCESS", "货到付款成功(已打款)"                                  },
            {"STATE_COD_CANCEL", "货到付款取消(关闭or 拒签后关闭)"                      }
        };

        /// <summary>
        /// 转换交易状态
        /// </summary>
        /// <param name="state"></param>
        /// <param name="Platform"></param>
        /// <returns></returns>
        public static string ConvertState(string state,string Platform)
        {
            // The catch hands back the input untouched, so a null state, which makes TryGetValue
            // throw, yields null rather than an exception.
            try
            {
                string result = string.Empty;
                // Platform must match one of the two case labels exactly; null or any other label
                // falls to default and the code passes through unchanged.
                switch (Platform)
                {
                    case "淘宝":
                        // On a miss TryGetValue sets result to null, which the empty check below
                        // turns back into the original code.
                        dic_taobao.TryGetValue(state, out result);
                        break;
                    case "拍拍":
                        dic_paipai.TryGetValue(state, out result);
                        break;
                    default:
                        {
                            result = state;
                        }
                        break;
                }
                // Covers both a missing key and an empty table entry, so callers always get either
                // translated text or the code they passed. For example, "WAIT_BUYER_PAY" under the
                // first label returns its text, while "UNKNOWN_X" returns "UNKNOWN_X".
                if (string.IsNullOrEmpty(result))
                    result = state;
                return result;
            }
            catch { return state; }
        }
        /// <summary>
        /// 转换拉到的数据的状态
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="col">状态列</param>
        /// <param name="Platform"></param>
        /// <returns></returns>
        public static DataTable ConvertDTState(DataTable dt, string col, string Platform)
        {
            // Changes the caller's table in place and returns the same instance; an empty table
            // comes back unchanged. A column name the table lacks makes the indexer throw here,
            // since nothing catches it.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A DBNull cell becomes an empty string through ToString, finds no entry, and is
                // written back as an empty string.
                dt.Rows[i][col] = ConvertState(dt.Rows[i][col].ToString(), Platform);
            }
            return dt;
        }
    }
}
