namespace KTCommon
{
    /// <summary>
    /// Звуковые сигналы терминала
    /// </summary>
    public enum BeepType
    {
        Good,
        Warning,
        Error,
        Information
    }
}
