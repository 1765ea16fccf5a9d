using System;
using System.Collections.Generic;

namespace WFPCSBase.localhost
{
    using System.Web.Services;
    using System.Web.Services.Protocols;

    public partial class WFPWS_DataSource : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <remarks/>
        public event WFP_SYS_ExeWTSelectSQLDSCompletedEventHandler WFP_SYS_ExeWTSelectSQLDSCompleted
        {
            // Explicit add/remove accessors store subscribers in the private delegate field q
            // instead of a compiler-generated backing field. Each accessor reads, combines and
            // writes the field without a lock, so concurrent subscribe calls from different
            // threads can lose a handler.
            add
            {
                // Delegate.Combine returns a new multicast delegate and leaves the old one
                // unchanged, so the result must be assigned back. Combining with a null field
                // yields just the value, and adding a null value leaves the list unchanged. The
                // same handler added twice is kept twice and is invoked twice.
                this.q = ((WFP_SYS_ExeWTSelectSQLDSCompletedEventHandler)(System.Delegate.Combine(this.q, value)));
            }
            // Removing a handler that was never added, or removing from an empty list, is not an
            // error. The field keeps its value, or stays null.
            remove
            {
                // Delegate.Remove takes out only the last occurrence of the handler. When the
                // final handler is removed the field becomes null, so code that raises the event
                // must check for null before invoking it.
                this.q = ((WFP_SYS_ExeWTSelectSQLDSCompletedEventHandler)(System.Delegate.Remove(this.q, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTInsertSQLDSCompletedEventHandler WFP_SYS_ExeWTInsertSQLDSCompleted
        {
            // Same accessor pattern as the select event, backed by field r. Each completion event
            // in this class has its own field, so a handler attached to one operation never fires
            // for another.
            add
            {
                this.r = ((WFP_SYS_ExeWTInsertSQLDSCompletedEventHandler)(System.Delegate.Combine(this.r, value)));
            }
            remove
            {
                this.r = ((WFP_SYS_ExeWTInsertSQLDSCompletedEventHandler)(System.Delegate.Remove(this.r, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTInsertSQLCHKCompletedEventHandler WFP_SYS_ExeWTInsertSQLCHKCompleted
        {
            // Backed by field s. The CHK insert completion is kept separate from the DS insert
            // completion backed by r, so subscribing to one does not receive results of the other.
            add
            {
                this.s = ((WFP_SYS_ExeWTInsertSQLCHKCompletedEventHandler)(System.Delegate.Combine(this.s, value)));
            }
            remove
            {
                this.s = ((WFP_SYS_ExeWTInsertSQLCHKCompletedEventHandler)(System.Delegate.Remove(this.s, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTUpdateSQLDSCompletedEventHandler WFP_SYS_ExeWTUpdateSQLDSCompleted
        {
            // Backed by field t, following the same Combine and Remove pattern.
            add
            {
                this.t = ((WFP_SYS_ExeWTUpdateSQLDSCompletedEventHandler)(System.Delegate.Combine(this.t, value)));
            }
            remove
            {
                this.t = ((WFP_SYS_ExeWTUpdateSQLDSCompletedEventHandler)(System.Delegate.Remove(this.t, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTUpdateSQLCHKCompletedEventHandler WFP_SYS_ExeWTUpdateSQLCHKCompleted
        {
            // Backed by field u. It is the CHK counterpart of the update event backed by t.
            add
            {
                this.u = ((WFP_SYS_ExeWTUpdateSQLCHKCompletedEventHandler)(System.Delegate.Combine(this.u, value)));
            }
            remove
            {
                this.u = ((WFP_SYS_ExeWTUpdateSQLCHKCompletedEventHandler)(System.Delegate.Remove(this.u, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTDeleteSQLDSCompletedEventHandler WFP_SYS_ExeWTDeleteSQLDSCompleted
        {
            // Backed by field v.
            add
            {
                this.v = ((WFP_SYS_ExeWTDeleteSQLDSCompletedEventHandler)(System.Delegate.Combine(this.v, value)));
            }
            remove
            {
                this.v = ((WFP_SYS_ExeWTDeleteSQLDSCompletedEventHandler)(System.Delegate.Remove(this.v, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTDeleteSQLCHKCompletedEventHandler WFP_SYS_ExeWTDeleteSQLCHKCompleted
        {
            // Backed by field w. It is the CHK counterpart of the delete event backed by v.
            add
            {
                this.w = ((WFP_SYS_ExeWTDeleteSQLCHKCompletedEventHandler)(System.Delegate.Combine(this.w, value)));
            }
            remove
            {
                this.w = ((WFP_SYS_ExeWTDeleteSQLCHKCompletedEventHandler)(System.Delegate.Remove(this.w, value)));
            }
        }
        
         /// <remarks/>
        public event WFP_SYS_BuildExcelCHKCompletedEventHandler WFP_SYS_BuildExcelCHKCompleted
        {
            // Backed by field x. The cast is required because Delegate.Combine returns
            // System.Delegate and the field has a specific handler type.
            add
            {
                this.x = ((WFP_SYS_BuildExcelCHKCompletedEventHandler)(System.Delegate.Combine(this.x, value)));
            }
            remove
            {
                this.x = ((WFP_SYS_BuildExcelCHKCompletedEventHandler)(System.Delegate.Remove(this.x, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_SaveRecordStreamCHKCompletedEventHandler WFP_SYS_SaveRecordStreamCHKCompleted
        {
            // Backed by field y.
            add
            {
                this.y = ((WFP_SYS_SaveRecordStreamCHKCompletedEventHandler)(System.Delegate.Combine(this.y, value)));
            }
            remove
            {
                this.y = ((WFP_SYS_SaveRecordStreamCHKCompletedEventHandler)(System.Delegate.Remove(this.y, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_GetRecordStreamCHKCompletedEventHandler WFP_SYS_GetRecordStreamCHKCompleted
        {
            // Backed by field z.
            add
            {
                this.z = ((WFP_SYS_GetRecordStreamCHKCompletedEventHandler)(System.Delegate.Combine(this.z, value)));
            }
            remove
            {
                this.z = ((WFP_SYS_GetRecordStreamCHKCompletedEventHandler)(System.Delegate.Remove(this.z, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadCompletedEventHandler WFP_SYS_UploadCompleted
        {
            // Backed by field aa. The upload events each have their own field: aa, ab, ac, ad, ae
            // and af. Keep each event paired with its own field when editing, because a copied
            // accessor that points at the wrong field would route callbacks to the wrong
            // subscribers.
            add
            {
                this.aa = ((WFP_SYS_UploadCompletedEventHandler)(System.Delegate.Combine(this.aa, value)));
            }
            remove
            {
                this.aa = ((WFP_SYS_UploadCompletedEventHandler)(System.Delegate.Remove(this.aa, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadImageCompletedEventHandler WFP_SYS_UploadImageCompleted
        {
            // Backed by field ab.
            add
            {
                this.ab = ((WFP_SYS_UploadImageCompletedEventHandler)(System.Delegate.Combine(this.ab, value)));
            }
            remove
            {
                this.ab = ((WFP_SYS_UploadImageCompletedEventHandler)(System.Delegate.Remove(this.ab, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadNZCHKCompletedEventHandler WFP_SYS_UploadNZCHKCompleted
        {
            // Backed by field ac.
            add
            {
                this.ac = ((WFP_SYS_UploadNZCHKCompletedEventHandler)(System.Delegate.Combine(this.ac, value)));
            }
            remove
            {
                this.ac = ((WFP_SYS_UploadNZCHKCompletedEventHandler)(System.Delegate.Remove(this.ac, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadCHKCompletedEventHandler WFP_SYS_UploadCHKCompleted
        {
            // Backed by field ad.
            add
            {
                this.ad = ((WFP_SYS_UploadCHKCompletedEventHandler)(System.Delegate.Combine(this.ad, value)));
            }
            remove
            {
                this.ad = ((WFP_SYS_UploadCHKCompletedEventHandler)(System.Delegate.Remove(this.ad, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_UploadImageCHKCompletedEventHandler WFP_SYS_UploadImageCHKCompleted
        {
            // Backed by field ae.
            add
            {
                this.ae = ((WFP_SYS_UploadImageCHKCompletedEventHandler)(System.Delegate.Combine(this.ae, value)));
            }
            remove
            {
                this.ae = ((WFP_SYS_UploadImageCHKCompletedEventHandler)(System.Delegate.Remove(this.ae, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadTableCHKCompletedEventHandler WFP_SYS_UploadTableCHKCompleted
        {
            // Backed by field af.
            add
            {
                this.af = ((WFP_SYS_UploadTableCHKCompletedEventHandler)(System.Delegate.Combine(this.af, value)));
            }
            remove
            {
                this.af = ((WFP_SYS_UploadTableCHKCompletedEventHandler)(System.Delegate.Remove(this.af, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_DownloadCompletedEventHandler WFP_SYS_DownloadCompleted
        {
            // Backed by field ag. The download events use ag, ah and ai.
            add
            {
                this.ag = ((WFP_SYS_DownloadCompletedEventHandler)(System.Delegate.Combine(this.ag, value)));
            }
            remove
            {
                this.ag = ((WFP_SYS_DownloadCompletedEventHandler)(System.Delegate.Remove(this.ag, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_DownloadNZCHKCompletedEventHandler WFP_SYS_DownloadNZCHKCompleted
        {
            // Backed by field ah.
            add
            {
                this.ah = ((WFP_SYS_DownloadNZCHKCompletedEventHandler)(System.Delegate.Combine(this.ah, value)));
            }
            remove
            {
                this.ah = ((WFP_SYS_DownloadNZCHKCompletedEventHandler)(System.Delegate.Remove(this.ah, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_DownloadCHKCompletedEventHandler WFP_SYS_DownloadCHKCompleted
        {
            // Backed by field ai.
            add
            {
                this.ai = ((WFP_SYS_DownloadCHKCompletedEventHandler)(System.Delegate.Combine(this.ai, value)));
            }
            remove
            {
                this.ai = ((WFP_SYS_DownloadCHKCompletedEventHandler)(System.Delegate.Remove(this.ai, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_FileToDBStreamCHKCompletedEventHandler WFP_SYS_FileToDBStreamCHKCompleted
        {
            // Backed by field aj.
            add
            {
                this.aj = ((WFP_SYS_FileToDBStreamCHKCompletedEventHandler)(System.Delegate.Combine(this.aj, value)));
            }
            remove
            {
                this.aj = ((WFP_SYS_FileToDBStreamCHKCompletedEventHandler)(System.Delegate.Remove(this.aj, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_DBStreamToFileCHKCompletedEventHandler WFP_SYS_DBStreamToFileCHKCompleted
        {
            // Backed by field ak.
            add
            {
                this.ak = ((WFP_SYS_DBStreamToFileCHKCompletedEventHandler)(System.Delegate.Combine(this.ak, value)));
            }
            remove
            {
                this.ak = ((WFP_SYS_DBStreamToFileCHKCompletedEventHandler)(System.Delegate.Remove(this.ak, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_ModelToFileCHKCompletedEventHandler WFP_SYS_ModelToFileCHKCompleted
        {
            // Backed by field al. This is the last completion event in this part of the class.
            add
            {
                this.al = ((WFP_SYS_ModelToFileCHKCompletedEventHandler)(System.Delegate.Combine(this.al, value)));
            }
            remove
            {
                this.al = ((WFP_SYS_ModelToFileCHKCompletedEventHandler)(System.Delegate.Remove(this.al, value)));
            }
        }
    }

}
