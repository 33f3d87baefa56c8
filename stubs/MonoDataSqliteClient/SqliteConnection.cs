// Stand-in for Mono.Data.SqliteClient (the Mono SQLite client that Unity ships): SqliteConnection, handed
// on to the served package Microsoft.Data.Sqlite. The game uses only the constructor and then works
// through System.Data's IDbConnection/IDbCommand/IDataReader, which Microsoft.Data.Sqlite provides.
// Behaviour is Microsoft.Data.Sqlite's own, but for one thing Mono's client allowed: a command may take new
// text while its last reader is still open (that reader is closed first).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Mono.Data.SqliteClient
{
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		/// <param name="connectionString">Mono's form "URI=file:PATH", optionally followed by ",version=3" style options.</param>
		public SqliteConnection(string connectionString) : base(Translate(connectionString)) { }

		protected override DbCommand CreateDbCommand() => new Command { Connection = this };

		sealed class Command : Microsoft.Data.Sqlite.SqliteCommand
		{
			DbDataReader open;
			void CloseReader() { if (open != null && !open.IsClosed) open.Close(); open = null; }
			public override string CommandText { get => base.CommandText; set { CloseReader(); base.CommandText = value; } }
			protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { CloseReader(); return open = base.ExecuteDbDataReader(behavior); }
			public override int ExecuteNonQuery() { CloseReader(); return base.ExecuteNonQuery(); }
		}

		/// <summary>"URI=file:PATH[,key=value…]" → "Data Source=PATH".</summary>
		internal static string Translate(string monoConnectionString)
		{
			if (string.IsNullOrEmpty(monoConnectionString)) return monoConnectionString;
			string s = monoConnectionString.Trim();
			const string uri = "URI=";
			if (!s.StartsWith(uri, StringComparison.OrdinalIgnoreCase)) return monoConnectionString;
			s = s.Substring(uri.Length);
			// Split off trailing ",key=value" options (version, encoding, busy_timeout …); a comma that is
			// not followed by such an option stays part of the path.
			var parts = s.Split(',');
			var path = new List<string>();
			foreach (var p in parts)
			{
				if (path.Count > 0 && IsOption(p)) break;
				path.Add(p);
			}
			string file = string.Join(",", path);
			if (file.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) file = file.Substring("file://".Length);
			else if (file.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) file = file.Substring("file:".Length);
			return new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder { DataSource = file }.ToString();
		}

		static bool IsOption(string part)
		{
			int eq = part.IndexOf('=');
			if (eq <= 0) return false;
			string key = part.Substring(0, eq).Trim().ToLowerInvariant();
			return key == "version" || key == "encoding" || key == "busy_timeout" || key == "synchronous" || key == "journal_mode";
		}
	}
}
