/*
 * Relays progress callbacks from the DortaRo downloader to subscribers through events,
 * implementing IDownInfoHadler. Progress forwards the key string to the plain message, RichTextBox
 * and type events. TypeProgress forwards it to only the type and RichTextBox events, and
 * UpdateGoods passes a message and a percentage to the goods event. Each event is raised only when
 * it has subscribers, and the remaining virtual methods are empty hooks for subclasses.
 */
using System;
using DortaRo;
using System.Windows.Forms;
using System.Data;

namespace bririTra
{
    public class DownInfoHandler : IDownInfoHadler
    {
        public static int i = 0;
        public RichTextBox txt = null;

        public delegate void ProgressMsg(string msg);
        private event ProgressMsg d_Msg;
        /// <summary>
        /// Public events with explicit add and remove wrap private events, so outside code can
        /// subscribe and unsubscribe while only this class raises them.
        /// </summary>
        public event ProgressMsg onProgressMsg//添加委托
        {
            add
            {
                d_Msg += value;
            }
            remove
            {
                d_Msg -= value;
            }
        }

        public delegate void ProgressMsg_Control(RichTextBox txt, string msg);
        private event ProgressMsg_Control d_Control;
        public event ProgressMsg_Control onProgressMsg_Control//添加委托
        {
            add
            {
                d_Control += value;
            }
            remove
            {
                d_Control -= value;
            }
        }

        public virtual void Progress(DortaRo.DownLoaderInfo info, long a, long b, string KeyStr, string operation, string step, string RequestStr, string ResponeStr)
        {
            if (null != this.d_Msg)
            {
                this.d_Msg(KeyStr);
            }
            // The RichTextBox event fires only when info and its rTxt are both non-null, and it
            // passes that box so the handler knows which control to write to.
            if (null != this.d_Control && null != info && null != info.rTxt)
            {
                this.d_Control(info.rTxt, KeyStr);
            }
            // Also sends the operation string, so type subscribers receive ordinary progress
            // messages as well.
            if (null != this.d_Type)
            {
                this.d_Type(KeyStr, operation);
            }

        }
        public delegate void UpdateGoodsProgressMsg(string msg,string percentage);
        private event UpdateGoodsProgressMsg goodsEvent;
        public event UpdateGoodsProgressMsg UpdateGoodsonProgressMsg
        {
            add
            {
                goodsEvent += value;
            }
            remove
            {
                goodsEvent -= value;
            }
        }

        public virtual void UpdateGoods(string msg, string percentage)
        {
            if (null != this.goodsEvent)
            {
                this.goodsEvent(msg, percentage);
            }
        }

        public delegate void TypeProgressMsg(string msg, string Type);
        private event TypeProgressMsg d_Type;
        public event TypeProgressMsg onTypeProgressMsg//添加委托
        {
            add
            {
                d_Type += value;
            }
            remove
            {
                d_Type -= value;
            }
        }
        /// <summary>
        /// Same as Progress but without the plain message event, and the type event is raised
        /// before the RichTextBox one.
        /// </summary>
        public virtual void TypeProgress(DortaRo.DownLoaderInfo info, long a, long b, string KeyStr, string operation, string step, string RequestStr, string ResponeStr)
        {
            if (null != this.d_Type)
            {
                this.d_Type(KeyStr, operation);
            }
            if (null != this.d_Control && null != info && null != info.rTxt)
            {
                this.d_Control(info.rTxt, KeyStr);
            }
        }


        /// <summary>
        /// Empty in this class: PostMsg, setDgv and SetGridViewDsDt do nothing unless a subclass
        /// overrides them.
        /// </summary>
        public virtual void PostMsg(DortaRo.DownLoaderInfo info ,string KeyStr, string operation, string step, string RequestStr, string ResponeStr)
        {
        }

        public virtual void setDgv(int a,string str)
        {

        }

        public virtual void SetGridViewDsDt(DataGridView dgv, DataTable dt, bool AutoCol)
        {

        }
    }
}
