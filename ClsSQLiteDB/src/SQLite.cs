using System;
using System.Data;
using System.Data.SQLite;

namespace ClsSQLiteDB
{
    /// <summary>
    /// Classe para operar un database sqlite.
    /// </summary>
    public class SQLite
    {
        #region "events"
        public delegate void ErrConnectionEventHandler(string msg);
        public event ErrConnectionEventHandler ErrConnection;

        public delegate void ConnectionStablishedEventHandler();
        public event ConnectionStablishedEventHandler ConnectionStablished;

        public delegate void ConnectionClosedEventHandler();
        public event ConnectionClosedEventHandler ConnectionClosed;
        #endregion

        #region Class Propeties
        private string _ConnectionString;
        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        private SQLiteConnection _SQLiteConn = null;
        public SQLiteConnection SQLiteConn
        {
            get { return _SQLiteConn; }
            set { _SQLiteConn = value; }
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Establece la conexión con un db sqlite.
        /// </summary>
        /// <param name="ConnString">Cadena de conexión</param>
        /// <returns>True si la conexión se estalbece exitosamente o False en caso contrario.</returns>
        public bool Connect(string ConnString)
        {
            try
            {
                ConnectionString = ConnString;
                SQLiteConn = new SQLiteConnection(ConnectionString);
                SQLiteConn.Open();
                if (ConnectionStablished != null)
                {
                    ConnectionStablished();
                }

                return true;
            }
            catch (Exception ex)
            {
                if (ErrConnection != null)
                {
                    ErrConnection(ex.Message);
                }

                return false;
            }
        }

        /// <summary>
        /// Establece la conexión con la database sqlite usando la cadena de conexión en <i>ConnectionString</i>
        /// </summary>
        /// <returns>True or False</returns>
        public bool Connect()
        {
            try
            {
                // A null ConnectionString is not caught by this check; it reaches the
                // SQLiteConnection constructor or Open and is then reported through the catch
                // block.
                if (ConnectionString == "")
                {
                    return false;
                }

                SQLiteConn = new SQLiteConnection(ConnectionString);
                SQLiteConn.Open();
                if (ConnectionStablished != null)
                {
                    ConnectionStablished();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (ErrConnection != null)
                {
                    ErrConnection(ex.Message);
                }

                return false;
            }
        }

        public bool IsOpen
        {
            get
            {
                if (SQLiteConn == null)
                {
                    return false;
                }
                return SQLiteConn.State == ConnectionState.Open;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Sin parámetros.
        /// </summary>
        public SQLite() { }

        /// <summary>
        /// Cadena de conexión.
        /// </summary>
        public SQLite(string ConnString)
        {
            if (string.IsNullOrEmpty(ConnString))
            {
                ErrConnection?.Invoke("Invalid connection string.");
                return;
            }

            try
            {
                if (Connect(ConnString))
                {
                    ConnectionStablished?.Invoke();
                }
                else
                {
                    ErrConnection?.Invoke("Error connecting to db");
                }
            }
            catch (Exception ex)
            {
                ErrConnection?.Invoke(ex.Message);
            }
        }
        #endregion

        public void Close()
        {
            // ConnectionClosed is raised only when an open connection is actually closed.
            if (SQLiteConn != null && SQLiteConn.State != ConnectionState.Closed)
            {
                SQLiteConn.Close();
                ConnectionClosed?.Invoke();
            }
        }

        /// <summary>
        /// Regresa un DataReader.
        /// </summary>
        /// <param name="StrSQL">Query SQL (por ejemplo: "SELECT * FROM Customers").</param>
        /// <param name="NumRegs">Total de regs</param>
        /// <param name="Msg">Mensaje de error</param>
        /// <returns>Un DataReader</returns>
        public SQLiteDataReader GetReader(string StrSQL, ref int NumRegs, ref string Msg)
        {
            try
            {
                Msg = "";
                // count the rows
                NumRegs = CountRows(StrSQL);
                // CountRows returns -1 on failure; the reader is then not created and Msg stays
                // empty.
                if (NumRegs == -1)
                {
                    return null;
                }

                SQLiteCommand CommandAux = new SQLiteCommand(StrSQL, this.SQLiteConn);
                return CommandAux.ExecuteReader();
                
            }
            catch (Exception Ex)
            {
                Msg = "[Error] Al cargar datos: " + Ex.Message;
                NumRegs = -1;
                return null;
            }
        }

        /// <summary>
        /// Obtiene un conjunto de datos (ADO.NET Dataset) usando el query SQL proporcionado.
        /// </summary>
        /// <param name="StrSQL">Query SQL (por ejemplo: "SELECT * FROM Customers</param>
        /// <param name="NumRegs">Total de regs</param>
        /// <param name="Msg">Mensaje de error</param>
        /// <param name="DsName">Nombre del Dataset</param>
        /// <param name="srcTable">Nombre de la tabla (por default es Table01</param>
        /// <returns>Dataset</returns>
        public DataSet GetDataSet(string StrSQL, ref int NumRegs, ref string Msg, string DsName = "ds1", string srcTable = "Table01")
        {
            SQLiteDataAdapter sqlAdapter = new SQLiteDataAdapter(StrSQL, this.SQLiteConn);
            DataSet Ds = new DataSet();

            try {
                // Removemos espacios del DataSetName
                DsName = DsName.Trim();
                // Le asignamos el nombre al DataSetName (por default lo ponemos ds1)
                Ds.DataSetName = DsName;

                NumRegs = sqlAdapter.Fill(Ds, srcTable);
                Msg = "";

                return Ds;
            }
            catch (Exception ex)
            {
                Msg = ex.GetType().ToString() + " " + ex.Message;
                return null;
            }
            finally
            {
                sqlAdapter.Dispose();
            }
        }

        /// <summary>
        /// Función para obtener el valor más alto en el campo FldName de la tabla TblNme.
        /// </summary>
        /// <param name="TblName">Nombre de la tabla</param>
        /// <param name="FldName">Nombre del campo sobre el cual calcularemos el valor máximo.</param>
        /// <param name="PlusOne">Si es true, se le suma 1 al máx encontrado.</param> 
        /// <param name="ErrMsg">Mensaje de error si existe</param>
        /// <returns>Un entero con el valor máximo.</returns>
        public int GetMaxFromTable(string TblName, string FldName, bool PlusOne, ref string ErrMsg)
        {
            string StrMsg = "";
            SQLiteDataReader sReader;
            int intNumRows = 0;
            int intResult = 0;

            // primero tenemos que validar si hay reg en la tabla TbLName
            // si hay reg regresamos la función 1
            string strSQL = "SELECT COUNT(*) FROM " + TblName;
            sReader = this.GetReader(strSQL, ref intNumRows, ref StrMsg);
            if (intNumRows == -1)
            {
                ErrMsg = StrMsg;
                return (-1);
            }
            else if (intNumRows == 0)
            {
                if (PlusOne)
                {
                    return (1);
                }
                else
                {
                    return (0);
                }
            }

            if (intNumRows != 0)
            {
                sReader.Read();
                object count = sReader[0];
                // The first reader is closed before any return and before the second query is issued.
                sReader.Close();
                if (count == null)
                {
                    if (PlusOne)
                    {
                        return (1);
                    }
                    else
                    {
                        return (0);
                    }
                }
                else if (Convert.ToInt32(count) == 0)
                {
                    if (PlusOne)
                    {
                        return (1);
                    }
                    else
                    {
                        return (0);
                    }
                }
            }

            intNumRows = 0;
            StrMsg = "";

            strSQL = "SELECT MAX (" + FldName + ") FROM " + TblName;
            sReader = this.GetReader(strSQL, ref intNumRows, ref StrMsg);
            if (intNumRows == -1)
            {
                ErrMsg = StrMsg;
                return (-1);
            }
            else if (intNumRows == 0)
            {
                intResult = 0;
            }
            else
            {
                sReader.Read();
                // A column holding only NULL values has no maximum: it counts as 0, as an empty
                // table does. A value too large for an int overflows and throws.
                intResult = sReader[0] is DBNull ? 0 : Convert.ToInt32(sReader[0]);
                sReader.Close();
            }

            if (PlusOne)
            {
                intResult += 1;
            }

            return (intResult);
        }

        /// <summary>
        /// Ejecuta un comando SQl. Ideal para Update, Insert, Delete y otros.
        /// </summary>
        /// <param name="StrSQL">Query SQL (por ejemplo: "SELECT * FROM Customers</param>
        /// <param name="Msg">Mensaje (en caso de error).</param>
        /// <returns>True=Exito, False=Error</returns>
        public bool ExecuteSQL(string StrSQL, ref string Msg)
        {
            SQLiteCommand CommandAux = new SQLiteCommand(StrSQL, this.SQLiteConn);

            try {
                CommandAux.ExecuteNonQuery();
                Msg = "";
                return true;
            }
            catch (Exception Ex)
            {
                Msg = "[Error] al ejecutar SQL: " + Ex.Message;
                return false;
            }
            finally
            {
                CommandAux.Dispose();
            }
        }

        /// <summary>
        /// Ejecuta uno o más comandos SQl dentro de una transacción. Ideal para Update, Insert, Delete y otros.
        /// </summary>
        /// <param name="StrSQL">Query SQL (por ejemplo: "SELECT * FROM Customers</param>
        /// <returns>True=Si el proceso se ejecutó dentro de la transacción, False=Error</returns>
        public bool ExecuteSQL(string[] StrSQL, ref string Msg)
        {
            try
            {
                int i;

                if (StrSQL == null)
                {
                    Msg = "[Error] Lista de comandos SQL vacía.";
                    return false;
                }

                // Obtenemos un commandbuilder
                SQLiteCommand cmd = SQLiteConn.CreateCommand();
                // iniciamos el Transcaction
                SQLiteTransaction transaction = SQLiteConn.BeginTransaction();

                // asociamos la conexión con el commandbuilder
                cmd.Connection = SQLiteConn;
                // construimos el transaction
                cmd.Transaction = transaction;

                try
                {
                    // agregamos los comandos al transcation
                    for (i = 0; i <= StrSQL.Length - 1; i++)
                    {
                        cmd.CommandText = StrSQL[i];
                        cmd.ExecuteNonQuery();
                    }

                    // All commands were successful, so commit our changes to the database.
                    transaction.Commit();

                    Msg = "";
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        Msg = ex.GetType().ToString() + " " + ex.Message;
                        // Msg is set before Rollback so the original error is kept when rollback
                        // succeeds; if rollback itself throws, Msg is replaced by the rollback
                        // error.
                        transaction.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        Msg = ex2.GetType().ToString() + " " + ex2.Message;
                    }
                    return false;
                }
                finally
                {
                    cmd.Dispose();
                    transaction.Dispose();
                }

            }
            catch (Exception ex)
            {
                Msg = ex.GetType().ToString() + " " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes all rows in table.
        /// </summary>
        /// <param name="TblName">The table name from which all rows will be deleted.</param>
        /// <param name="ErrMsg">Error message</param>
        /// <param name="StrWhere">An optional WHERE clause</param> 
        public bool Zap(string TblName, ref string ErrMsg, string StrWhere = "")
        {
            try
            {
                string _ErrMsg = "";
                string strSQL = "DELETE FROM " + TblName;
                if (!string.IsNullOrWhiteSpace(StrWhere)) strSQL += " " + StrWhere;

                if (!ExecuteSQL(strSQL, ref _ErrMsg))
                {
                    ErrMsg = _ErrMsg;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Regresa el número de rows en el query original.
        /// </summary>
        /// <param name="StrSQL">El query sql original. (por ejemplo: "SELECT * FROM Customers")</param>
        /// <returns>El número de rows.</returns>
        public int CountRows(string StrSQL)
        {
            int Num = 0;

            SQLiteCommand sCmd = new SQLiteCommand(StrSQL, this.SQLiteConn);
            SQLiteDataReader sReader = sCmd.ExecuteReader();
            try
            {
                if (sReader == null)
                {
                    return -1;
                }

                if (!sReader.HasRows)
                {
                    return 0;
                }

                while (sReader.Read())
                {
                    Num++;
                }

                return Num;
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {
                if ((sReader != null) && !sReader.IsClosed)
                {
                    sReader.Close();
                }

                // Dispose runs unconditionally after the close check; that check only guards
                // Close.
                sReader.Dispose();
                sCmd.Dispose();
            }
        }
    }
}
