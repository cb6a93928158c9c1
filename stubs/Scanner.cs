// Stand-in for the terminal's barcode scanner, a device that this machine lacks: each non-empty
// line on the program's standard input is taken as one scanned code.
using System;
using System.Threading;

namespace KTCommon
{
    public class Scanner
    {
        public delegate void OnScanCodeHandler(string code);

        public delegate void OnErrorHandler(string message);

        public event OnScanCodeHandler OnScanCode;

        /// <summary>
        /// A failure to read the input before Terminate.
        /// </summary>
        public event OnErrorHandler OnError;

        private volatile bool running;

        /// <summary>
        /// Reads scans from standard input on a background thread until Terminate or the input ends.
        /// </summary>
        public void Start()
        {
            running = true;
            new Thread(Read) { IsBackground = true }.Start();
        }

        public void Terminate()
        {
            running = false;
        }

        private void Read()
        {
            try
            {
                string line;
                while (running && (line = Console.In.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (running && line.Length > 0)
                    {
                        OnScanCode?.Invoke(line);
                    }
                }
            }
            catch (Exception exc) when (running)
            {
                OnError?.Invoke(exc.Message);
            }
        }
    }
}
