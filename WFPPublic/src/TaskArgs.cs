/*
 * Carries the details of a task request as settable properties: type, object and function names,
 * user and tenant identity, string parameters, a DataSet and two key strings. ToBytes flattens
 * them into one byte array. It writes a version byte followed by each field as a type-tagged value
 * through Record.WriteTypeValue, in a fixed order that any reader of the bytes must follow field
 * by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using WFPPublic.BytesCQuery;

namespace WFPPublic
{
    public class TaskArgs
    {
        private TaskType objectType;
        public TaskType ObjectType
        {
            get
            {
                return objectType;
            }
            set
            {
                objectType = value;
            }
        }

        private string eventID;

        private string objectName;
        public string ObjectName
        {
            get
            {
                return objectName;
            }
            set
            {
                objectName = value;
            }
        }

        private string functionName;
        public string FunctionName
        {
            get
            {
                return functionName;
            }
            set
            {
                functionName = value;
            }
        }

        /// <summary>
        /// Starts empty; if it is replaced with null through Parms, ToBytes throws at parms.Count.
        /// </summary>
        private Dictionary<string, string> parms = new Dictionary<string, string>();
        public Dictionary<string, string> Parms
        {
            get
            {
                return parms;
            }
            set
            {
                parms = value;
            }
        }
        /// <summary>
        /// Starts as an empty DataSet with no tables, which ToBytes writes as a null byte array; a
        /// null Myset makes ToBytes throw.
        /// </summary>
        private DataSet myset = new DataSet();
        public DataSet Myset
        {
            get
            {
                return myset;
            }
            set
            {
                myset = value;
            }
        }
        private string userName;
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }
        private string tenantName;
        public string TenantName
        {
            get
            {
                return tenantName;
            }
            set
            {
                tenantName = value;
            }
        }

        private string encryptKey1;
        public string EncryptKey1
        {
            get
            {
                return encryptKey1;
            }
            set
            {
                encryptKey1 = value;
            }
        }
        private string encryptKey2;
        public string EncryptKey2
        {
            get
            {
                return encryptKey2;
            }
            set
            {
                encryptKey2 = value;
            }
        }
        private string userid;
        public string UserID
        {
            get
            {
                return userid;
            }
            set
            {
                userid = value;
            }
        }
        private long ticks;
        public byte[] ToBytes()
        {
            byte[] data;
            using (MemoryStream stream = new MemoryStream())
            {
                // The leading byte is Record.Version, written without a type tag before any typed
                // value.
                stream.WriteByte(Record.Version);

                // The enum is written as its Int32 number, so renumbering TaskType members changes
                // what existing bytes mean.
                Record.WriteTypeValue(stream, DataType.Int32, (int)objectType);
                Record.WriteTypeValue(stream, DataType.String, eventID);
                Record.WriteTypeValue(stream, DataType.String, objectName);
                Record.WriteTypeValue(stream, DataType.String, functionName);
                Record.WriteTypeValue(stream, DataType.String, userName);
                Record.WriteTypeValue(stream, DataType.String, tenantName);
                Record.WriteTypeValue(stream, DataType.String, userid);

                // The pair count precedes the pairs so a reader knows how many key and value
                // strings follow. Pairs come in the dictionary's enumeration order, so two
                // dictionaries with equal contents may serialize differently.
                Record.WriteTypeValue(stream, DataType.Int32, parms.Count);
                foreach (KeyValuePair<string, string> item in parms)
                {
                    Record.WriteTypeValue(stream, DataType.String, item.Key);
                    Record.WriteTypeValue(stream, DataType.String, item.Value);
                }

                // Only a DataSet with at least one table is converted by OperatBytes.ToArrayJ;
                // with zero tables, null is passed to WriteTypeValue as the Bytes value.
                byte[] bs = myset.Tables.Count < 1 ? null : OperatBytes.ToArrayJ(myset);
                Record.WriteTypeValue(stream, DataType.Bytes, bs);

                // The two key strings are written last, after the table bytes.
                Record.WriteTypeValue(stream, DataType.String, encryptKey1);
                Record.WriteTypeValue(stream, DataType.String, encryptKey2);
                data = stream.ToArray();

            }
            return data;
        }
    }
}
