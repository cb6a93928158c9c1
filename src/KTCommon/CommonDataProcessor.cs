namespace KTCommon.v2
{
    /// <summary>
    /// The base of processors: the terminal's scanner, the data fetcher, and whether a call runs.
    /// </summary>
    public abstract class CommonDataProcessor
    {
        public delegate void OnErrorEventHandler(string message);

        /// <summary>
        /// Errors that no callback carries, such as the scanner's.
        /// </summary>
        public event OnErrorEventHandler OnError;

        private volatile bool dataProcessing;

        protected CommonDataProcessor()
        {
            Scanner = new Scanner();
            DataFetcher = new DataFetcher();
            DataFetcher.OnProcessing += processing => dataProcessing = processing;
            Scanner.OnError += message => OnError?.Invoke(message);
        }

        public Scanner Scanner { get; private set; }

        public DataFetcher DataFetcher { get; private set; }

        /// <summary>
        /// True while the data fetcher runs a call.
        /// </summary>
        public bool DataProcessing
        {
            get { return dataProcessing; }
        }
    }
}
