using System;
using System.Configuration;
using System.Data;
using Microsoft.Data.SqlClient;

namespace FuzzyDALREBEX.Model.Storage
{
    /// <summary>
    /// Runs SQL text on SQL Server
    /// </summary>
    public sealed class DataBaseModel
    {
        #region Singleton

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static readonly DataBaseModel instance = new DataBaseModel();

        // Class constructor
        static DataBaseModel()
        {
        }

        /// <summary>
        /// Private instance type constructor
        /// </summary>
        private DataBaseModel()
        {
        }

        /// <summary>
        /// Get instance of this class type
        /// </summary>
        public static DataBaseModel Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// The connection string is read at each call, so a change made by Database > Connection
        /// takes effect on the next statement.
        /// </summary>
        private static SqlConnection Connect()
        {
            SqlConnection connection = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Execute SQL text and return its rows
        /// </summary>
        /// <param name="sql">SQL text</param>
        /// <returns>The first result set; an empty table for a statement that returns no rows</returns>
        public DataTable Execute(string sql)
        {
            DataTable table = new DataTable();
            using (SqlConnection connection = Connect())
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Execute SQL text that returns no rows
        /// </summary>
        /// <param name="sql">SQL text</param>
        /// <returns>Number of rows affected</returns>
        public int ExecuteNonQuery(string sql)
        {
            using (SqlConnection connection = Connect())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                return command.ExecuteNonQuery();
            }
        }
    }
}
