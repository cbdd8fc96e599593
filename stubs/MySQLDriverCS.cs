// Plain stand-in of the MySQLDriverCS library: the classes the code calls, handing on to MySqlConnector.
using System;
using System.Globalization;
using MySqlConnector;

namespace MySQLDriverCS
{
	public class MySQLConnectionString
	{
		private string text;

		public MySQLConnectionString(string server, string database, string user, string password)
		{
			MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder();
			b.Server = server;
			b.Database = database;
			b.UserID = user;
			b.Password = password;
			text = b.ConnectionString;
		}

		public string AsString
		{
			get { return text; }
		}
	}

	public class MySQLConnection : IDisposable
	{
		internal MySqlConnection conexiune;

		public MySQLConnection(string connectionString)
		{
			conexiune = new MySqlConnection(connectionString);
		}

		public void Open() { conexiune.Open(); }
		public void Close() { conexiune.Close(); }
		public void Dispose() { conexiune.Dispose(); }
	}

	public class MySQLCommand : IDisposable
	{
		private MySqlCommand comanda;

		public MySQLCommand(string sql, MySQLConnection connection)
		{
			comanda = new MySqlCommand(sql, connection.conexiune);
		}

		public int ExecuteNonQuery() { return comanda.ExecuteNonQuery(); }
		public MySQLDataReader ExecuteReaderEx() { return new MySQLDataReader(comanda.ExecuteReader()); }
		public void Dispose() { comanda.Dispose(); }
	}

	public class MySQLDataReader : IDisposable
	{
		private MySqlDataReader cititor;

		internal MySQLDataReader(MySqlDataReader reader)
		{
			cititor = reader;
		}

		public bool Read() { return cititor.Read(); }

		// The driver read every column as text: a number comes back as its digits, NULL as "".
		public string GetString(int i) { return Convert.ToString(cititor.GetValue(i), CultureInfo.InvariantCulture); }

		public void Close() { cititor.Close(); }
		public void Dispose() { cititor.Dispose(); }
	}
}
