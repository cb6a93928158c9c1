namespace KTCommon.v2.Models
{
    /// <summary>
    /// Итог операции, передаваемый в обратный вызов
    /// </summary>
    public enum OperationResult
    {
        Success,
        Warning,
        Error
    }
}
