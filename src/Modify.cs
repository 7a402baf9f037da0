/*
 * Runs a caller-supplied SQL statement against a password-protected Access database file, binding
 * tag as its only parameter. The database password is the ShortHash of pass, and any failure is
 * shown in a message box instead of being thrown.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Password_Manager
{
    class Modify
    {
        HashPhrase hash = new HashPhrase();

        public void DeleteData (string sql, string tag, string user, string pass, string filePath)
        {            
            String dbPassword = hash.ShortHash(pass);

            // {0} receives filePath and {1} the hashed password in the string.Format call below.
            string access2007ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0; Data Source={0};
                  Persist Security Info=False; Jet OLEDB:Database Password={1};";

            using (OleDbConnection conn = new OleDbConnection())
            {
                conn.ConnectionString = string.Format(access2007ConnectionString, filePath, dbPassword);
                
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    //command object acting as a parameter to pass as variable for DataID Key                    
                    OleDbParameter para = new OleDbParameter("@DataID", tag);
                    
                    // OLE DB binds parameters by position, not by name, so tag fills the first
                    // placeholder in sql.
                    cmd.Parameters.Add(para);

                    try
                    {
                        conn.Open();
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // The exception is not rethrown, so the caller cannot tell whether the
                        // statement ran.
                        MessageBox.Show("Error: " + ex.Message);
                    }
                }
            }
        }
    }
}
