/*
 * Stores game key/value pairs and per-level inventory counts in a local SQLite database, through
 * one MonoBehaviour reached via the static Instance. Awake builds the connection string, opens the
 * connection, makes sure the OPINFO and infos_inventory tables exist, and then loads every OPINFO
 * name/value pair into the AllOpInfo dictionary. OPINFO reads are answered from that dictionary,
 * while writes update both the dictionary and the table. Inventory calls go straight to SQL,
 * filtered by GameManager.cur_level. All methods share one connection field, one command field and
 * one reader field, so each query replaces the command text of the one before it.
 */
using System.Collections.Generic;
using System.Data;
using System;
using Mono.Data.SqliteClient;
using UnityEngine;
using System.Text;
using System.Collections;

namespace SQLiter
{
    /// <summary>
    /// How it works: attach this script to a GameObject. On Awake the script opens
    /// a SQLite database and creates the OPINFO and infos_inventory tables if they
    /// do not exist. From any other script or class you can reach it through
    /// SQLiteTT.Instance.
    /// </summary>
	public class SQLiteTT : MonoBehaviour
	{
        public bool DebugMode = false;
        /// <summary>
        /// In-memory copy of OPINFO that maps the name column to the value column, so GetValue
        /// never touches the database; every method that writes OPINFO also updates or reloads this
        /// copy.
        /// </summary>
        Dictionary<string, string> AllOpInfo = new Dictionary<string, string>();
        IDbConnection _connection;
        IDbCommand _command;
        IDataReader _reader;
        string _sqlString;
        private const string SQL_TABLE_NAME = "OPINFO";
        /// <summary>
        /// Field initializer, so GameManager.GameID is read once, when the component is
        /// constructed; each game ID therefore gets its own database file.
        /// </summary>
        private string SQL_DB_NAME = "infoBD" + GameManager.GameID;
        private const string SQL_TABLE_NAME_INVENTORY = "infos_inventory";
        private const string COL_NAME = "name";
        private const string COL_LEVEL = "level";
        private const string COL_SCENE = "scene";
        private const string COL_VALUE = "value";
        private const string COL_USETIM = "times";
        public static SQLiteTT Instance = null;
        /// <summary>
        /// Shared flag for both table-creation routines; SQLiteInit_Inventory resets it before use,
        /// so a table created by SQLiteInit does not force the inventory table to be recreated.
        /// </summary>
        bool _createNewTavle = false;
        static string _sqlDBLocation = "";

        void Awake()
        {
            if(DebugMode)
            {
                UnityEngine.Debug.Log("--- Awake ---");
            }
            // In a normal run the file sits under persistentDataPath, for example
            // "URI=file:<persistentDataPath>/infoBD7.db" when GameID is 7; DebugMode replaces this
            // with a file name alone, which has no directory.
            _sqlDBLocation = "URI=file:" + Application.persistentDataPath + "/" + SQL_DB_NAME + ".db";
            if (DebugMode)
            {
                _sqlDBLocation = "URI=file:" + SQL_DB_NAME + ".db";
            }
            UnityEngine.Debug.Log(_sqlDBLocation);
            Instance = this;	
            _connection = new SqliteConnection(_sqlDBLocation);
            // The order matters: SQLiteInit_Inventory replaces _command with a new one, and
            // initAllOpInfo needs both that command and an existing OPINFO table.
            SQLiteInit();
            SQLiteInit_Inventory();
            initAllOpInfo();
        }

        void initAllOpInfo()
        {
            AllOpInfo.Clear();
            _command.CommandText = "SELECT * FROM OPINFO";
            _reader = _command.ExecuteReader();

            while (_reader.Read())
            {
                // Column 0 is name and column 3 is value, following the OPINFO schema created in
                // SQLiteInit; the name column is declared UNIQUE, which keeps the dictionary keys
                // from repeating.
                AllOpInfo.Add(_reader.GetString(0), _reader.GetString(3));
            }
            _reader.Close();
        }
		void Start()
		{
			// Keeps this object, and with it the open connection and the cache, alive across scene
			// loads.
			DontDestroyOnLoad (gameObject);
        }

        void Test()
        {
            if(DebugMode)
            {
                UnityEngine.Debug.Log("--- Test Invoked ---");
            }
            // GetAllPlayers is not called directly here; a lambda that calls it is handed to
            // LoomManager.Loom.QueueOnMainThread.
            LoomManager.Loom.QueueOnMainThread(() =>
            {
                GetAllPlayers();
            });
            
        }

        private static string EscapeSql(string text)
        {
            // Doubles each single quote so the text stays inside its quoted SQL literal, e.g. it's
            // becomes it''s; null becomes an empty string.
            return text == null ? "" : text.Replace("'", "''");
        }

        public void SetValue(string name,string value)
        {
            if (AllOpInfo.ContainsKey(name))
                AllOpInfo[name] = value;
            else
                AllOpInfo.Add(name, value);

            // The cache always takes the value, but the UPDATE only changes a row that already has
            // this name; AddData is the method that inserts rows.
            ExecuteNonQuery("UPDATE OR REPLACE OPINFO SET value='" + EscapeSql(value) + "' WHERE name='" + EscapeSql(name) + "'");
        }

        public string GetValue(string name)
        {
            if (AllOpInfo.ContainsKey(name))
                return AllOpInfo[name];
            else
                return "-1";
        }
		public void AddData(string name,int level,int scene,string value)
		{
			// Name is UNIQUE, so this replaces the row that has the same name.
			_sqlString="INSERT OR REPLACE INTO " + SQL_TABLE_NAME + " (name,level,scene,value) VALUES ('" + EscapeSql(name) +"',"+level+","+scene+",'"+EscapeSql(value)+"');";
            // The cache is kept in step with the table before the write runs, so a later GetValue
            // sees the new value without reloading.
            if (AllOpInfo.ContainsKey(name))
                AllOpInfo[name] = value;
            else
                AllOpInfo.Add(name, value);
            if (DebugMode)
            {
			    UnityEngine.Debug.Log (_sqlString);
            }
            ExecuteNonQuery(_sqlString);
		}

        public int GetItemCount(string nameKey)
        { 
            _connection.Open();
            // level is the integer GameManager.cur_level written inside quotes, so it needs no
            // escaping; only the name goes through EscapeSql.
            _command.CommandText = "SELECT * FROM " + SQL_TABLE_NAME_INVENTORY + " WHERE name='" + EscapeSql(nameKey) + "' AND level='" + GameManager.cur_level +"'";
            _reader = _command.ExecuteReader();
           
            if (_reader.Read())
            {
                // Index 2 is times in the infos_inventory schema (name, level, times).
                int times = _reader.GetInt32(2);
                _reader.Close();
                return times;
            }
            else
            {
                MonoBehaviour.print("meiyou");
                _reader.Close();
                // A missing row counts as zero items.
                return 0;
            }
        }

        public bool UseItem(string nameKey)
        {
            // count stays 0 unless there are two or more items left, and the return value is based
            // on it: times 3 gives count 2, the row is updated and the result is false; times 1
            // deletes the row and the result is true; no row also gives true.
            int count = 0;
            _connection.Open();
            _command.CommandText = "SELECT * FROM " + SQL_TABLE_NAME_INVENTORY + " WHERE name='" + EscapeSql(nameKey) + "' AND level='" + GameManager.cur_level + "'";
            _reader = _command.ExecuteReader();
            if (_reader.Read())
            {
                int times = _reader.GetInt32(2);
                if(times > 1)
                {
                    count = times - 1;
                    ExecuteNonQuery("UPDATE OR REPLACE "+ SQL_TABLE_NAME_INVENTORY + " SET times='"+count+"' WHERE name='"+EscapeSql(nameKey)+"' AND level='" + GameManager.cur_level + "'");
                }
                else 
                {
                    // name is UNIQUE in infos_inventory, so deleting by name alone removes the
                    // single row that was just found for this level.
                    DeleteInfo(nameKey); 
                }
            }
            else
            {
                if (DebugMode)
                    UnityEngine.Debug.Log("QueryInt - nothing to read...");
            }
            _reader.Close();
            if (count == 0)
            {
                return true;
            }
            return false;
        }

        public void DeleteInfo(string nameKey)
        {
            // Matches on name only, with no level filter, so the row goes whatever its level.
            ExecuteNonQuery("DELETE FROM " + SQL_TABLE_NAME_INVENTORY + " WHERE name='" + EscapeSql(nameKey) + "'");
        }
        public void Add_inventoryItem(string name, int level,int times)
        {
            // Because name is UNIQUE, this replaces any existing row with the same name, including
            // one stored under a different level.
            _sqlString = "INSERT OR REPLACE INTO " + SQL_TABLE_NAME_INVENTORY + " (name,level,times) VALUES ('" + EscapeSql(name) + "'," + level + "," + times + ");";

            if (DebugMode)
            {
                UnityEngine.Debug.Log(_sqlString);
            }
            ExecuteNonQuery(_sqlString);
        }

        public void DeleteInfo(string nameKey,string column)
		{
			// Only "level" and "scene" lead to a delete; any other column name does nothing.
			// nameKey holds the level or scene value to match, not a name.
			switch (column) 
			{
			case COL_LEVEL:
				ExecuteNonQuery("DELETE FROM "+SQL_TABLE_NAME+" WHERE level='"+EscapeSql(nameKey)+"'");
				break;
			case COL_SCENE:
				ExecuteNonQuery("DELETE FROM "+SQL_TABLE_NAME+" WHERE scene='"+EscapeSql(nameKey)+"'");
				break;
			}
		}

		void OnDestroy()
		{
			SQLiteClose ();
		}
        private void SQLiteInit()
        {
            // This command is the one the first queries use; SQLiteInit_Inventory later replaces
            // it on the same connection.
            _command = _connection.CreateCommand();
            _connection.Open();
            //==-- Set SQLite parameters --==--
            _command.CommandText = "PRAGMA journal_mode = WAL;";
            _command.ExecuteNonQuery();

            _command.CommandText = "PRAGMA journal_mode";
            _reader = _command.ExecuteReader();
            if (DebugMode)
            {
                if (_reader.Read())
                {
                    UnityEngine.Debug.Log("SQLiter - WAL value is: " + _reader.GetString(0));
                }
            }
            _reader.Close();

            _command.CommandText = "PRAGMA synchronous = ON";
            _command.ExecuteNonQuery();

            _command.CommandText = "PRAGMA synchronous";
            _reader = _command.ExecuteReader();
            if (DebugMode)
            {
                if (_reader.Read())
                {
                    UnityEngine.Debug.Log("SQLiter - synchronous value is: " + _reader.GetInt32(0));
                }
            }
            _reader.Close();

            //==-- Create new SQLite table if it does not exist --==--
            _command.CommandText = "SELECT name FROM sqlite_master WHERE name='" + SQL_TABLE_NAME + "'";
            _reader = _command.ExecuteReader();
            if (!_reader.Read())
            {
                UnityEngine.Debug.Log("SQLiter - Could not find SQLite table " + SQL_TABLE_NAME);
                _createNewTavle = true;
            }
            _reader.Close();
            if (_createNewTavle)
            {
                UnityEngine.Debug.Log("SQLiter - Creating new SQLite table " + SQL_TABLE_NAME);
                _command.CommandText = "DROP TABLE IF EXISTS " + SQL_TABLE_NAME;
                _command.ExecuteNonQuery();
                // name is UNIQUE so that INSERT OR REPLACE in AddData overwrites by name instead
                // of adding duplicates.
                _sqlString = "CREATE TABLE IF NOT EXISTS " + SQL_TABLE_NAME + " (name TEXT UNIQUE, level INTEGER, scene INTEGER, value TEXT)";
                _command.CommandText = _sqlString;
                _command.ExecuteNonQuery();
            }
            else
            {
                if(DebugMode)
                {
                    UnityEngine.Debug.Log("SQLiter - SQLite table " + SQL_TABLE_NAME + " was found");
                }
            }
        }

        private void SQLiteInit_Inventory()
        {
            UnityEngine.Debug.Log("SQLiter - Opening SQLite Connection");
            _command = _connection.CreateCommand();
            _connection.Open();
            //==-- Set SQLite parameters --==--
            _command.CommandText = "PRAGMA journal_mode = WAL;";
            _command.ExecuteNonQuery();

            _command.CommandText = "PRAGMA journal_mode";
            _reader = _command.ExecuteReader();
            if (DebugMode)
            {
                if (_reader.Read())
                {
                    UnityEngine.Debug.Log("SQLiter - WAL value is: " + _reader.GetString(0));
                }
            }
            _reader.Close();

            // synchronous applies to the connection, and this runs after SQLiteInit on the same
            // one, so OFF is the setting in effect once Awake finishes.
            _command.CommandText = "PRAGMA synchronous = OFF";
            _command.ExecuteNonQuery();

            _command.CommandText = "PRAGMA synchronous";
            _reader = _command.ExecuteReader();
            if (DebugMode)
            {
                if (_reader.Read())
                {
                    UnityEngine.Debug.Log("SQLiter - synchronous value is: " + _reader.GetInt32(0));
                }
            }
            _reader.Close();

            //==-- Create new SQLite table if it does not exist --==--
            _createNewTavle = false;
            _command.CommandText = "SELECT name FROM sqlite_master WHERE name='" + SQL_TABLE_NAME_INVENTORY + "'";
            _reader = _command.ExecuteReader();
            if (!_reader.Read())
            {
                UnityEngine.Debug.Log("SQLiter - Could not find SQLite table " + SQL_TABLE_NAME_INVENTORY);
                _createNewTavle = true;
            }
            _reader.Close();
            if (_createNewTavle)
            {
                UnityEngine.Debug.Log("SQLiter - Creating new SQLite table " + SQL_TABLE_NAME_INVENTORY);
                _command.CommandText = "DROP TABLE IF EXISTS " +SQL_TABLE_NAME_INVENTORY;
                _command.ExecuteNonQuery();
                // The column order (name, level, times) is what GetItemCount and UseItem depend on
                // when they read index 2.
                _sqlString = "CREATE TABLE IF NOT EXISTS " + SQL_TABLE_NAME_INVENTORY + " (name TEXT UNIQUE, level INTEGER, times INTEGER)";
                _command.CommandText = _sqlString;
                _command.ExecuteNonQuery();
            }
            else
            {
                if (DebugMode)
                {
                    UnityEngine.Debug.Log("SQLiter - SQLite table " + SQL_TABLE_NAME_INVENTORY + " was found");
                }
            }
        }


        public ArrayList GetAllInventory()
        {

            ArrayList arr = new ArrayList();
            _connection.Open();
            _command.CommandText = "SELECT * FROM " + SQL_TABLE_NAME_INVENTORY +" WHERE level='" + GameManager.cur_level + "'" ;
            _reader = _command.ExecuteReader();
            while (_reader.Read())
            {
                // Only the item names (column 0) of the current level are returned, boxed as
                // strings in the ArrayList.
                arr.Add(_reader.GetString(0));
            }
            _reader.Close();
            return arr;
        }


        public void DeleteAllTableInfo(int level)
        {
            ExecuteNonQuery("DELETE FROM OPINFO WHERE level='" + level + "'");
            ExecuteNonQuery("DELETE FROM " + SQL_TABLE_NAME_INVENTORY + " WHERE level='" + level + "'");
            // The cache is rebuilt from the table because rows were removed by level, which the
            // dictionary does not record.
            initAllOpInfo();
        }
        public void DeleteAll()
        {
            ExecuteNonQuery("DELETE FROM " + SQL_TABLE_NAME_INVENTORY);
            ExecuteNonQuery("DELETE FROM " + SQL_TABLE_NAME);
            // Both tables are now empty, so clearing the dictionary matches them without another
            // query.
            AllOpInfo.Clear();
        }
        /// <summary>
        /// Logs all rows of the OPINFO table
        /// </summary>
        public void GetAllPlayers()
        {
            StringBuilder s = new StringBuilder ();
            _connection.Open ();
            _command.CommandText = "SELECT * FROM OPINFO";
			_reader = _command.ExecuteReader();

			while (_reader.Read ()) {
				// Resetting Length reuses one builder, so each logged line holds exactly one row:
				// name, level, scene, value.
				s.Length = 0;
				s.Append (_reader.GetString (0)).Append (" ");
				s.Append (_reader.GetInt32 (1)).Append(" ");
				s.Append (_reader.GetInt32 (2)).Append(" ");
				s.Append (_reader.GetString (3)).Append (" ");
				s.AppendLine ();
                if(DebugMode)
                {
                    UnityEngine.Debug.Log(s);
                }
			}
			_reader.Close ();
		}

		/// <summary>
		/// Execute a manual non-query command 
		/// </summary>
		/// <param name="commandText">execute string</param>
		public void ExecuteNonQuery(string commandText)
		{
			// Every write goes through the shared _command, so its previous CommandText is
			// overwritten.
			_connection.Open ();
			_command.CommandText = commandText;
			_command.ExecuteNonQuery ();
		}

		/// <summary>
		/// Cracefully close all SQLite connections
		/// </summary>
		private void SQLiteClose()
		{
			// Released in the order reader, command, connection, and each field is set to null
			// afterwards; this runs from OnDestroy.
			if (_reader != null && !_reader.IsClosed) {
				_reader.Close ();
			}
			_reader = null;
			
			if (_command != null) {
				_command.Dispose ();
			}
			_command = null;
			
			if (_connection != null && _connection.State != System.Data.ConnectionState.Closed) {
				_connection.Close ();
			}
			_connection = null;
		}
	}
}
