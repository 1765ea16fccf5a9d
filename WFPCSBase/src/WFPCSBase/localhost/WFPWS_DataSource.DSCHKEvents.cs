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
            // Explicit add/remove accessors store subscribers in the private delegate field exeWTSelectSQLDSCompleted
            // instead of a compiler-generated backing field. Each accessor reads, combines and
            // writes the field without a lock, so concurrent subscribe calls from different
            // threads can lose a handler.
            add
            {
                // Delegate.Combine returns a new multicast delegate and leaves the old one
                // unchanged, so the result must be assigned back. Combining with a null field
                // yields just the value, and adding a null value leaves the list unchanged. The
                // same handler added twice is kept twice and is invoked twice.
                this.exeWTSelectSQLDSCompleted = ((WFP_SYS_ExeWTSelectSQLDSCompletedEventHandler)(System.Delegate.Combine(this.exeWTSelectSQLDSCompleted, value)));
            }
            // Removing a handler that was never added, or removing from an empty list, is not an
            // error. The field keeps its value, or stays null.
            remove
            {
                // Delegate.Remove takes out only the last occurrence of the handler. When the
                // final handler is removed the field becomes null, so code that raises the event
                // must check for null before invoking it.
                this.exeWTSelectSQLDSCompleted = ((WFP_SYS_ExeWTSelectSQLDSCompletedEventHandler)(System.Delegate.Remove(this.exeWTSelectSQLDSCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTInsertSQLDSCompletedEventHandler WFP_SYS_ExeWTInsertSQLDSCompleted
        {
            // Same accessor pattern as the select event, backed by field exeWTInsertSQLDSCompleted. Each completion event
            // in this class has its own field, so a handler attached to one operation never fires
            // for another.
            add
            {
                this.exeWTInsertSQLDSCompleted = ((WFP_SYS_ExeWTInsertSQLDSCompletedEventHandler)(System.Delegate.Combine(this.exeWTInsertSQLDSCompleted, value)));
            }
            remove
            {
                this.exeWTInsertSQLDSCompleted = ((WFP_SYS_ExeWTInsertSQLDSCompletedEventHandler)(System.Delegate.Remove(this.exeWTInsertSQLDSCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTInsertSQLCHKCompletedEventHandler WFP_SYS_ExeWTInsertSQLCHKCompleted
        {
            // Backed by field exeWTInsertSQLCHKCompleted. The CHK insert completion is kept separate from the DS insert
            // completion backed by exeWTInsertSQLDSCompleted, so subscribing to one does not receive results of the other.
            add
            {
                this.exeWTInsertSQLCHKCompleted = ((WFP_SYS_ExeWTInsertSQLCHKCompletedEventHandler)(System.Delegate.Combine(this.exeWTInsertSQLCHKCompleted, value)));
            }
            remove
            {
                this.exeWTInsertSQLCHKCompleted = ((WFP_SYS_ExeWTInsertSQLCHKCompletedEventHandler)(System.Delegate.Remove(this.exeWTInsertSQLCHKCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTUpdateSQLDSCompletedEventHandler WFP_SYS_ExeWTUpdateSQLDSCompleted
        {
            // Backed by field exeWTUpdateSQLDSCompleted, following the same Combine and Remove pattern.
            add
            {
                this.exeWTUpdateSQLDSCompleted = ((WFP_SYS_ExeWTUpdateSQLDSCompletedEventHandler)(System.Delegate.Combine(this.exeWTUpdateSQLDSCompleted, value)));
            }
            remove
            {
                this.exeWTUpdateSQLDSCompleted = ((WFP_SYS_ExeWTUpdateSQLDSCompletedEventHandler)(System.Delegate.Remove(this.exeWTUpdateSQLDSCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTUpdateSQLCHKCompletedEventHandler WFP_SYS_ExeWTUpdateSQLCHKCompleted
        {
            // Backed by field exeWTUpdateSQLCHKCompleted. It is the CHK counterpart of the update event backed by exeWTUpdateSQLDSCompleted.
            add
            {
                this.exeWTUpdateSQLCHKCompleted = ((WFP_SYS_ExeWTUpdateSQLCHKCompletedEventHandler)(System.Delegate.Combine(this.exeWTUpdateSQLCHKCompleted, value)));
            }
            remove
            {
                this.exeWTUpdateSQLCHKCompleted = ((WFP_SYS_ExeWTUpdateSQLCHKCompletedEventHandler)(System.Delegate.Remove(this.exeWTUpdateSQLCHKCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTDeleteSQLDSCompletedEventHandler WFP_SYS_ExeWTDeleteSQLDSCompleted
        {
            // Backed by field exeWTDeleteSQLDSCompleted.
            add
            {
                this.exeWTDeleteSQLDSCompleted = ((WFP_SYS_ExeWTDeleteSQLDSCompletedEventHandler)(System.Delegate.Combine(this.exeWTDeleteSQLDSCompleted, value)));
            }
            remove
            {
                this.exeWTDeleteSQLDSCompleted = ((WFP_SYS_ExeWTDeleteSQLDSCompletedEventHandler)(System.Delegate.Remove(this.exeWTDeleteSQLDSCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_ExeWTDeleteSQLCHKCompletedEventHandler WFP_SYS_ExeWTDeleteSQLCHKCompleted
        {
            // Backed by field exeWTDeleteSQLCHKCompleted. It is the CHK counterpart of the delete event backed by exeWTDeleteSQLDSCompleted.
            add
            {
                this.exeWTDeleteSQLCHKCompleted = ((WFP_SYS_ExeWTDeleteSQLCHKCompletedEventHandler)(System.Delegate.Combine(this.exeWTDeleteSQLCHKCompleted, value)));
            }
            remove
            {
                this.exeWTDeleteSQLCHKCompleted = ((WFP_SYS_ExeWTDeleteSQLCHKCompletedEventHandler)(System.Delegate.Remove(this.exeWTDeleteSQLCHKCompleted, value)));
            }
        }
        
         /// <remarks/>
        public event WFP_SYS_BuildExcelCHKCompletedEventHandler WFP_SYS_BuildExcelCHKCompleted
        {
            // Backed by field buildExcelCHKCompleted. The cast is required because Delegate.Combine returns
            // System.Delegate and the field has a specific handler type.
            add
            {
                this.buildExcelCHKCompleted = ((WFP_SYS_BuildExcelCHKCompletedEventHandler)(System.Delegate.Combine(this.buildExcelCHKCompleted, value)));
            }
            remove
            {
                this.buildExcelCHKCompleted = ((WFP_SYS_BuildExcelCHKCompletedEventHandler)(System.Delegate.Remove(this.buildExcelCHKCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_SaveRecordStreamCHKCompletedEventHandler WFP_SYS_SaveRecordStreamCHKCompleted
        {
            // Backed by field saveRecordStreamCHKCompleted.
            add
            {
                this.saveRecordStreamCHKCompleted = ((WFP_SYS_SaveRecordStreamCHKCompletedEventHandler)(System.Delegate.Combine(this.saveRecordStreamCHKCompleted, value)));
            }
            remove
            {
                this.saveRecordStreamCHKCompleted = ((WFP_SYS_SaveRecordStreamCHKCompletedEventHandler)(System.Delegate.Remove(this.saveRecordStreamCHKCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_GetRecordStreamCHKCompletedEventHandler WFP_SYS_GetRecordStreamCHKCompleted
        {
            // Backed by field getRecordStreamCHKCompleted.
            add
            {
                this.getRecordStreamCHKCompleted = ((WFP_SYS_GetRecordStreamCHKCompletedEventHandler)(System.Delegate.Combine(this.getRecordStreamCHKCompleted, value)));
            }
            remove
            {
                this.getRecordStreamCHKCompleted = ((WFP_SYS_GetRecordStreamCHKCompletedEventHandler)(System.Delegate.Remove(this.getRecordStreamCHKCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadCompletedEventHandler WFP_SYS_UploadCompleted
        {
            // Backed by field uploadCompleted. The upload events each have their own field: uploadCompleted
            // to uploadTableCHKCompleted. Keep each event paired with its own field when editing, because a copied
            // accessor that points at the wrong field would route callbacks to the wrong
            // subscribers.
            add
            {
                this.uploadCompleted = ((WFP_SYS_UploadCompletedEventHandler)(System.Delegate.Combine(this.uploadCompleted, value)));
            }
            remove
            {
                this.uploadCompleted = ((WFP_SYS_UploadCompletedEventHandler)(System.Delegate.Remove(this.uploadCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadImageCompletedEventHandler WFP_SYS_UploadImageCompleted
        {
            // Backed by field uploadImageCompleted.
            add
            {
                this.uploadImageCompleted = ((WFP_SYS_UploadImageCompletedEventHandler)(System.Delegate.Combine(this.uploadImageCompleted, value)));
            }
            remove
            {
                this.uploadImageCompleted = ((WFP_SYS_UploadImageCompletedEventHandler)(System.Delegate.Remove(this.uploadImageCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadNZCHKCompletedEventHandler WFP_SYS_UploadNZCHKCompleted
        {
            // Backed by field uploadNZCHKCompleted.
            add
            {
                this.uploadNZCHKCompleted = ((WFP_SYS_UploadNZCHKCompletedEventHandler)(System.Delegate.Combine(this.uploadNZCHKCompleted, value)));
            }
            remove
            {
                this.uploadNZCHKCompleted = ((WFP_SYS_UploadNZCHKCompletedEventHandler)(System.Delegate.Remove(this.uploadNZCHKCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadCHKCompletedEventHandler WFP_SYS_UploadCHKCompleted
        {
            // Backed by field uploadCHKCompleted.
            add
            {
                this.uploadCHKCompleted = ((WFP_SYS_UploadCHKCompletedEventHandler)(System.Delegate.Combine(this.uploadCHKCompleted, value)));
            }
            remove
            {
                this.uploadCHKCompleted = ((WFP_SYS_UploadCHKCompletedEventHandler)(System.Delegate.Remove(this.uploadCHKCompleted, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_UploadImageCHKCompletedEventHandler WFP_SYS_UploadImageCHKCompleted
        {
            // Backed by field uploadImageCHKCompleted.
            add
            {
                this.uploadImageCHKCompleted = ((WFP_SYS_UploadImageCHKCompletedEventHandler)(System.Delegate.Combine(this.uploadImageCHKCompleted, value)));
            }
            remove
            {
                this.uploadImageCHKCompleted = ((WFP_SYS_UploadImageCHKCompletedEventHandler)(System.Delegate.Remove(this.uploadImageCHKCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_UploadTableCHKCompletedEventHandler WFP_SYS_UploadTableCHKCompleted
        {
            // Backed by field uploadTableCHKCompleted.
            add
            {
                this.uploadTableCHKCompleted = ((WFP_SYS_UploadTableCHKCompletedEventHandler)(System.Delegate.Combine(this.uploadTableCHKCompleted, value)));
            }
            remove
            {
                this.uploadTableCHKCompleted = ((WFP_SYS_UploadTableCHKCompletedEventHandler)(System.Delegate.Remove(this.uploadTableCHKCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_DownloadCompletedEventHandler WFP_SYS_DownloadCompleted
        {
            // Backed by field downloadCompleted. The download events use downloadCompleted, downloadNZCHKCompleted and downloadCHKCompleted.
            add
            {
                this.downloadCompleted = ((WFP_SYS_DownloadCompletedEventHandler)(System.Delegate.Combine(this.downloadCompleted, value)));
            }
            remove
            {
                this.downloadCompleted = ((WFP_SYS_DownloadCompletedEventHandler)(System.Delegate.Remove(this.downloadCompleted, value)));
            }
        }
        
        /// <remarks/>
        public event WFP_SYS_DownloadNZCHKCompletedEventHandler WFP_SYS_DownloadNZCHKCompleted
        {
            // Backed by field downloadNZCHKCompleted.
            add
            {
                this.downloadNZCHKCompleted = ((WFP_SYS_DownloadNZCHKCompletedEventHandler)(System.Delegate.Combine(this.downloadNZCHKCompleted, value)));
            }
            remove
            {
                this.downloadNZCHKCompleted = ((WFP_SYS_DownloadNZCHKCompletedEventHandler)(System.Delegate.Remove(this.downloadNZCHKCompleted, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_DownloadCHKCompletedEventHandler WFP_SYS_DownloadCHKCompleted
        {
            // Backed by field downloadCHKCompleted.
            add
            {
                this.downloadCHKCompleted = ((WFP_SYS_DownloadCHKCompletedEventHandler)(System.Delegate.Combine(this.downloadCHKCompleted, value)));
            }
            remove
            {
                this.downloadCHKCompleted = ((WFP_SYS_DownloadCHKCompletedEventHandler)(System.Delegate.Remove(this.downloadCHKCompleted, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_FileToDBStreamCHKCompletedEventHandler WFP_SYS_FileToDBStreamCHKCompleted
        {
            // Backed by field fileToDBStreamCHKCompleted.
            add
            {
                this.fileToDBStreamCHKCompleted = ((WFP_SYS_FileToDBStreamCHKCompletedEventHandler)(System.Delegate.Combine(this.fileToDBStreamCHKCompleted, value)));
            }
            remove
            {
                this.fileToDBStreamCHKCompleted = ((WFP_SYS_FileToDBStreamCHKCompletedEventHandler)(System.Delegate.Remove(this.fileToDBStreamCHKCompleted, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_DBStreamToFileCHKCompletedEventHandler WFP_SYS_DBStreamToFileCHKCompleted
        {
            // Backed by field dbStreamToFileCHKCompleted.
            add
            {
                this.dbStreamToFileCHKCompleted = ((WFP_SYS_DBStreamToFileCHKCompletedEventHandler)(System.Delegate.Combine(this.dbStreamToFileCHKCompleted, value)));
            }
            remove
            {
                this.dbStreamToFileCHKCompleted = ((WFP_SYS_DBStreamToFileCHKCompletedEventHandler)(System.Delegate.Remove(this.dbStreamToFileCHKCompleted, value)));
            }
        }

        /// <remarks/>
        public event WFP_SYS_ModelToFileCHKCompletedEventHandler WFP_SYS_ModelToFileCHKCompleted
        {
            // Backed by field modelToFileCHKCompleted. This is the last completion event in this part of the class.
            add
            {
                this.modelToFileCHKCompleted = ((WFP_SYS_ModelToFileCHKCompletedEventHandler)(System.Delegate.Combine(this.modelToFileCHKCompleted, value)));
            }
            remove
            {
                this.modelToFileCHKCompleted = ((WFP_SYS_ModelToFileCHKCompletedEventHandler)(System.Delegate.Remove(this.modelToFileCHKCompleted, value)));
            }
        }
    }

}
