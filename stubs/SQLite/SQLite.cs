// Stand-in for System.Data.SQLite (ADO.NET provider for SQLite): the types the code uses, handing on to Mono's Mono.Data.Sqlite.
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

[assembly: AssemblyVersion("1.0.66.0")]

namespace System.Data.SQLite
{
    /// <summary>
    /// A connection to one SQLite database file (connection string as System.Data.SQLite: Data Source, Version, Password).
    /// </summary>
    public sealed class SQLiteConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SQLiteConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Inner.Open();
        }

        public SQLiteTransaction BeginTransaction()
        {
            return new SQLiteTransaction(Inner.BeginTransaction());
        }

        /// <summary>
        /// Sets, changes or (with an empty password) removes the password of the open database.
        /// The system SQLite library that Mono uses has no encryption codec: an empty password
        /// leaves the (plain) file as it is; any other password throws NotSupportedException.
        /// </summary>
        public void ChangePassword(string newPassword)
        {
            if (string.IsNullOrEmpty(newPassword))
            {
                return;
            }
            try
            {
                Inner.ChangePassword(newPassword);
            }
            catch (EntryPointNotFoundException)
            {
                throw new NotSupportedException("SQLite: this SQLite library has no encryption, a database password cannot be set.");
            }
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class SQLiteTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal SQLiteTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    /// <summary>
    /// A named parameter (@name) of a command.
    /// </summary>
    public sealed class SQLiteParameter
    {
        public SQLiteParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public sealed class SQLiteParameterCollection : List<SQLiteParameter>
    {
    }

    public sealed class SQLiteCommand
    {
        private readonly SQLiteParameterCollection parameters = new SQLiteParameterCollection();

        public SQLiteCommand(string commandText, SQLiteConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public SQLiteConnection Connection { get; set; }

        public SQLiteTransaction Transaction { get; set; }

        public SQLiteParameterCollection Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Builds Mono's command from this one: same text, connection, transaction and parameters.
        /// </summary>
        internal SqliteCommand CreateInner()
        {
            SqliteCommand cmd = new SqliteCommand(CommandText, Connection.Inner);
            if (Transaction != null)
            {
                cmd.Transaction = Transaction.Inner;
            }
            foreach (SQLiteParameter p in parameters)
            {
                cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            }
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = CreateInner())
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }

    public sealed class SQLiteDataAdapter
    {
        private readonly SQLiteCommand selectCommand;

        public SQLiteDataAdapter(SQLiteCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand cmd = selectCommand.CreateInner())
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
            {
                return da.Fill(dataTable);
            }
        }
    }
}
