using System;
using System.Windows.Forms;

namespace Cashflow
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The form's constructor creates the processor and subscribes to scanner events before
            // the message loop starts.
            Application.Run(new CashflowForm());
        }
    }
}
