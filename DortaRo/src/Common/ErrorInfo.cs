/*
 * Holds an error record: only ErrorId is public; the message and solution properties are private.
 */
#region

#endregion

namespace DortaRo.Common {
    internal class ErrorInfo {
        public string ErrorId { get; set; }
        private string ErrorENGmsg { get; set; }
        private string ErrorCHSMsg { get; set; }
        private string ErrorSolve { get; set; }
    }
}
