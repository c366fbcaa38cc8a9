// Stand-in for System.Data.OleDb over the Access/Jet driver (Windows only): the OleDb names the
// code uses are handed on to the SQLite ADO.NET provider (package System.Data.SQLite), which opens
// an SQLite file named by the connection string's Data Source and binds ? parameters by position.
global using OleDbConnection = System.Data.SQLite.SQLiteConnection;
global using OleDbDataAdapter = System.Data.SQLite.SQLiteDataAdapter;
global using OleDbCommand = System.Data.SQLite.SQLiteCommand;
