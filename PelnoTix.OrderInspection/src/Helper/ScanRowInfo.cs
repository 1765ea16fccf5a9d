namespace PelnoTix.Helper
{
    /// <summary>
    /// 条形码类别
    /// </summary>
    public enum BarcodeType
    {
        无,
        单品,
        套装,
        套装单品,
        配货员,
        强制验货
    }

    /// <summary>
    /// 扫描条形码的结果:类别标识、是否备用条码、所在行(bsProduct、bsSetCode或bsBackupBarcode的行号)
    /// </summary>
    public class ScanRowInfo
    {
        public ScanRowInfo(string scanString, bool isBackupBarcode, BarcodeType barcodeType, int rowIndex)
        {
            ScanString = scanString;
            IsBackupBarcode = isBackupBarcode;
            BarcodeType = barcodeType;
            RowIndex = rowIndex;
        }

        /// <summary>
        /// suit、suit-single、product、Find、NoFind或配货员/强制验货的标识
        /// </summary>
        public string ScanString { get; private set; }

        public bool IsBackupBarcode { get; private set; }

        public BarcodeType BarcodeType { get; private set; }

        public int RowIndex { get; private set; }
    }
}
