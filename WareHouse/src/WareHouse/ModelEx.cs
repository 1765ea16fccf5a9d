/*
 * Holds plain string properties for one warehouse interface operation: the warehouse and product,
 * the interface and operation type, the returned and error messages, and the user and database
 * switch. Each property is a bare get and set over its own field with no checks, so any value,
 * including null, is stored as given.
 */
namespace WareHouse
{
    public class ModelEx
    {
        string wareHouseName;
        public string WareHouseName
        {
            get { return wareHouseName; }
            set { wareHouseName = value; }
        }
        string sku;
        public string Sku
        {
            get { return sku; }
            set { sku = value; }
        }
        string prodName;
        public string ProdName
        {
            get { return prodName; }
            set { prodName = value; }
        }
        string interFaceName;
        public string InterFaceName
        {
            get { return interFaceName; }
            set { interFaceName = value; }
        }
        string backMsg;
        public string BackMsg
        {
            get { return backMsg; }
            set { backMsg = value; }
        }
        string errorMsg;
        public string ErrorMsg
        {
            get { return errorMsg; }
            set { errorMsg = value; }
        }
        string operationType;
        public string OperationType
        {
            get { return operationType; }
            set { operationType = value; }
        }
        /// <summary>
        /// Stored separately from OperationType. Nothing here links the two values.
        /// </summary>
        string operTypeList;
        public string OperTypeList
        {
            get { return operTypeList; }
            set { operTypeList = value; }
        }

        string userName;
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        string dBSwitch;
        public string DBSwitch
        {
            get { return dBSwitch; }
            set { dBSwitch = value; }
        }
        /// <summary>
        /// This is a string, not a bool, and nothing here limits which values it takes.
        /// </summary>
        string showError;
        public string ShowError
        {
            get { return showError; }
            set { showError = value; }
        }
    }
}
