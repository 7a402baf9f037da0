/*
 * Checks that DeleteData removes one row and leaves the rest. The test builds a temporary SQLite
 * file holding a password table and three Data rows, then deletes entry 2 as alice with password
 * s3cret. It then reads the remaining IDs back through a fresh connection. The file is removed
 * even when an assertion fails.
 */
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace Password_Manager.Tests
{
    public class ModifyTests
    {
        [Fact]
        public void DeleteDataRemovesJustTheChosenEntry()
        {
            string file = Path.GetTempFileName();
            try
            {
                // The using block closes this setup connection before DeleteData opens the file
                // itself.
                using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
                {
                    conn.Open();
                    //the database password is ShortHash("s3cret"), written out so that a changed hash fails
                    new SqliteCommand(@"CREATE TABLE DatabasePassword (Password TEXT);
                        INSERT INTO DatabasePassword VALUES ('1ec1c26b50d5d3c58d95');
                        CREATE TABLE Data (DataID INTEGER PRIMARY KEY, Entry TEXT);
                        INSERT INTO Data (Entry) VALUES ('mail'), ('bank'), ('shop');", conn).ExecuteNonQuery();
                }

                new Modify().DeleteData("DELETE FROM Data WHERE DataID = @DataID", "2", "alice", "s3cret", file);

                List<long> left = new List<long>();
                using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
                {
                    conn.Open();
                    using (SqliteDataReader reader = new SqliteCommand("SELECT DataID FROM Data ORDER BY DataID", conn).ExecuteReader())
                        while (reader.Read())
                            left.Add(reader.GetInt64(0));
                }
                // If ID 1 or 3 also vanished, or ID 2 remained, this comparison fails.
                Assert.Equal(new long[] { 1, 3 }, left);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
