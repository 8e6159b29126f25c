// Stand-in for Enterprise Library's data block (Microsoft.Practices.EnterpriseLibrary.Data), which no registry
// here serves: only the members the site calls, running stored procedures on MariaDB through MySqlConnector.
using System.Configuration;
using System.Data;
using System.Linq;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name, bool unused)
        {
            return new Database(ConfigurationManager.ConnectionStrings[name].ConnectionString);
        }
    }

    public class Database
    {
        private readonly string connectionString;

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            using (var connection = new MySqlConnection(connectionString))
            using (var command = new MySqlCommand("CALL " + storedProcedureName + "("
                + string.Join(",", parameterValues.Select((value, i) => "@p" + i)) + ")", connection))
            {
                // Values bind by position with no count check, unlike Enterprise Library, which
                // discovers the procedure's parameters and throws on a mismatch.
                for (int i = 0; i < parameterValues.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, parameterValues[i]);
                var dataSet = new DataSet();
                new MySqlDataAdapter(command).Fill(dataSet);
                return dataSet;
            }
        }
    }
}
