using System.Configuration;
using System.Data;
using Npgsql;

namespace KTCommon.v2
{
    /// <summary>
    /// Runs parameterised SQL on the accounting database named "Cashflow" in App.config.
    /// </summary>
    public class DataFetcher
    {
        public delegate void OnProcessingHandler(bool processing);

        /// <summary>
        /// Raised with true before each call and with false after it, whether it succeeded or not.
        /// </summary>
        public event OnProcessingHandler OnProcessing;

        /// <summary>
        /// Runs the statement with its parameters and returns the rows it gives.
        /// </summary>
        public DataTable Fetch(string sql, params NpgsqlParameter[] parameters)
        {
            OnProcessing?.Invoke(true);
            try
            {
                using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Cashflow"].ConnectionString))
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    command.Parameters.AddRange(parameters);
                    connection.Open();
                    var table = new DataTable();
                    using (var reader = command.ExecuteReader())
                    {
                        table.Load(reader);
                    }
                    return table;
                }
            }
            finally
            {
                OnProcessing?.Invoke(false);
            }
        }
    }
}
