namespace KTCommon.v2.Models
{
    /// <summary>
    /// What a processor hands to the caller's callback: the outcome and, for a warning or an
    /// error, the message to show.
    /// </summary>
    public class ResultInfo
    {
        public ResultInfo(OperationResult operationResult, string message)
        {
            OperationResult = operationResult;
            Message = message;
        }

        public OperationResult OperationResult { get; private set; }

        public string Message { get; private set; }
    }
}
