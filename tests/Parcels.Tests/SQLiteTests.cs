/*
 * Tests the ClsSQLiteDB.SQLite wrapper on a database file in the temp folder. xUnit builds a new
 * instance of this class for each test. So for every test the constructor opens a new file and
 * creates table T (ID, NAME), and Dispose closes the connection and deletes the file. The
 * wrapper's calls report failure by their return value (false, null or -1) and put the error text
 * into the ref msg string; the tests check both.
 */
using System;
using System.Data;
using System.IO;
using ClsSQLiteDB;
using Xunit;

namespace Parcels.Tests
{
    // Jobs of the SQLite helper library (ClsSQLiteDB).
    public class SQLiteTests : IDisposable
    {
        /// <summary>
        /// A Guid name per instance, so each test gets its own file.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "clssqlite_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly SQLite db = new SQLite();
        /// <summary>
        /// Shared ref target for error text; passing it as the assert message shows the reason when
        /// a setup call fails.
        /// </summary>
        private string msg = "";

        public SQLiteTests()
        {
            Assert.True(db.Connect("Data Source=" + file + ";Version=3"));
            Assert.True(db.ExecuteSQL("CREATE TABLE T (ID INTEGER, NAME TEXT)", ref msg), msg);
        }

        public void Dispose()
        {
            db.Close();
            File.Delete(file);
        }

        [Fact]
        public void Connect_BothForms_OpenAndClose()
        {
            // Connect() without arguments uses the ConnectionString given in the initializer, and
            // the two handlers record that the open and close events fired.
            var other = new SQLite { ConnectionString = "Data Source=" + file + ";Version=3" };
            bool established = false, closed = false;
            other.ConnectionStablished += () => established = true;
            other.ConnectionClosed += () => closed = true;
            Assert.True(other.Connect());
            Assert.True(other.IsOpen && established);
            other.Close();
            Assert.False(other.IsOpen);
            Assert.True(closed);

            Assert.False(new SQLite { ConnectionString = "" }.Connect());
        }

        [Fact]
        public void Connect_PathThatCannotOpen_RaisesErrConnection()
        {
            var bad = new SQLite();
            string err = null;
            bad.ErrConnection += m => err = m;
            // The Guid folder does not exist and FailIfMissing=True keeps SQLite from creating the
            // file, so Connect has to fail and report through ErrConnection.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "none.db");
            Assert.False(bad.Connect("Data Source=" + path + ";Version=3;FailIfMissing=True"));
            Assert.False(bad.IsOpen);
            Assert.False(string.IsNullOrEmpty(err));
        }

        [Fact]
        public void GetReader_ReturnsRowsAndCount_BadSqlGivesMinusOne()
        {
            // The string-array overload runs both inserts.
            Assert.True(db.ExecuteSQL(new[] { "INSERT INTO T VALUES (1,'a')", "INSERT INTO T VALUES (2,'b')" }, ref msg), msg);
            int n = 0;
            // n receives the row count together with the reader: 2 rows, read in ID order, so "a"
            // comes first.
            var rd = db.GetReader("SELECT NAME FROM T ORDER BY ID", ref n, ref msg);
            Assert.Equal(2, n);
            Assert.True(rd.Read());
            Assert.Equal("a", rd.GetString(0));
            rd.Close();
            Assert.Equal(2, db.CountRows("SELECT * FROM T"));
            Assert.Equal(0, db.CountRows("SELECT * FROM T WHERE ID > 5"));

            // A missing table gives a null reader, n set to -1, and a message naming the table.
            Assert.Null(db.GetReader("SELECT * FROM NOPE", ref n, ref msg));
            Assert.Equal(-1, n);
            Assert.Contains("NOPE", msg);
        }

        [Fact]
        public void GetDataSet_FillsTable()
        {
            Assert.True(db.ExecuteSQL("INSERT INTO T VALUES (7,'x')", ref msg), msg);
            int n = 0;
            // The last two arguments name the DataSet and its table, which is why the table is
            // looked up as "rows".
            DataSet ds = db.GetDataSet("SELECT * FROM T", ref n, ref msg, "myds", "rows");
            Assert.Equal(1, n);
            Assert.Equal("myds", ds.DataSetName);
            Assert.Equal("x", ds.Tables["rows"].Rows[0]["NAME"]);
            Assert.Null(db.GetDataSet("SELECT * FROM NOPE", ref n, ref msg));
            Assert.NotEqual("", msg);
        }

        [Fact]
        public void GetMaxFromTable_EmptyNullOnlyAndFilled_WithAndWithoutPlusOne()
        {
            // Empty table: with the bool true the result is 1, with it false it is 0.
            Assert.Equal(1, db.GetMaxFromTable("T", "ID", true, ref msg));
            Assert.Equal(0, db.GetMaxFromTable("T", "ID", false, ref msg));
            // Rows whose field is NULL in every row: no maximum, as for an empty table.
            Assert.True(db.ExecuteSQL("INSERT INTO T VALUES (NULL,'n')", ref msg), msg);
            Assert.Equal(1, db.GetMaxFromTable("T", "ID", true, ref msg));
            Assert.True(db.ExecuteSQL(new[] { "INSERT INTO T VALUES (4,'a')", "INSERT INTO T VALUES (9,'b')" }, ref msg), msg);
            // The maximum ID is 9, so true gives 9 + 1 = 10 and false gives 9; the NULL row is
            // ignored.
            Assert.Equal(10, db.GetMaxFromTable("T", "ID", true, ref msg));
            Assert.Equal(9, db.GetMaxFromTable("T", "ID", false, ref msg));
            // A missing table gives -1 with the error in msg.
            Assert.Equal(-1, db.GetMaxFromTable("NOPE", "ID", true, ref msg));
            Assert.NotEqual("", msg);
        }

        [Fact]
        public void ExecuteSQL_Single_ReportsError()
        {
            Assert.True(db.ExecuteSQL("INSERT INTO T VALUES (1,'a')", ref msg));
            // On success msg is set to an empty string.
            Assert.Equal("", msg);
            Assert.False(db.ExecuteSQL("INSERT INTO NOPE VALUES (1)", ref msg));
            Assert.StartsWith("[Error]", msg);
        }

        [Fact]
        public void ExecuteSQL_Many_RollsBackOnFirstFailure()
        {
            // The second statement fails, so the first insert is rolled back and the third never
            // runs: T ends with 0 rows.
            Assert.False(db.ExecuteSQL(new[] { "INSERT INTO T VALUES (1,'a')", "INSERT INTO NOPE VALUES (1)", "INSERT INTO T VALUES (2,'b')" }, ref msg));
            Assert.Contains("NOPE", msg);
            Assert.Equal(0, db.CountRows("SELECT * FROM T"));

            // The cast picks the string[] overload, and a null array is refused with a message.
            Assert.False(db.ExecuteSQL((string[])null, ref msg));
            Assert.NotEqual("", msg);
        }

        [Fact]
        public void Zap_WithAndWithoutWhere()
        {
            Assert.True(db.ExecuteSQL(new[] { "INSERT INTO T VALUES (1,'a')", "INSERT INTO T VALUES (2,'b')", "INSERT INTO T VALUES (3,'c')" }, ref msg), msg);
            // The where clause removes only ID 2: 3 rows minus 1 leaves 2, and the call without it
            // then empties T.
            Assert.True(db.Zap("T", ref msg, "WHERE ID = 2"));
            Assert.Equal(2, db.CountRows("SELECT * FROM T"));
            Assert.True(db.Zap("T", ref msg));
            Assert.Equal(0, db.CountRows("SELECT * FROM T"));
            Assert.False(db.Zap("NOPE", ref msg));
            Assert.NotEqual("", msg);
        }
    }
}
