using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace FuelFunctions.Tests
{
    /// <summary>Connection strings to the SQL Server stand-in, and parameterised inserts through it.</summary>
    static class Db
    {
        public static readonly string Port = Environment.GetEnvironmentVariable("SQLSTANDIN_PORT") ?? "14330";
        public static readonly string Globe = Connection("GlobeRSU", Port);
        public static readonly string Universal = Connection("UniversalRSU", Port);

        static readonly HashSet<string> seeded = new HashSet<string>();

        /// <summary>Runs a test class's seed once per test run.</summary>
        public static void SeedOnce(string name, Action seed)
        {
            lock (seeded)
            {
                if (seeded.Add(name)) seed();
            }
        }

        public static string Connection(string database, string port)
        {
            return "Data Source=127.0.0.1," + port + ";Initial Catalog=" + database + ";User ID=fuel;Password=fuel;Connect Timeout=5";
        }

        /// <summary>Runs sql with the values as @p0, @p1, ...</summary>
        public static int Exec(string connection, string sql, params object[] values)
        {
            using (var con = new SqlConnection(connection))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

    }
}
