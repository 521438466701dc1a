/*
 * Wraps SQL Server access for the application. The connection string is built from serverip in
 * config.ini with port 8829. Calls either share the static conn (SqlConnDb, connClose) or take a
 * connection of their own from CreateConn, which is the default for query and update. When given a
 * message, update, openTrans and openTransWithPar write an audit row to sqllog through addLog on
 * the same connection, with the outcome text and global.Static_UserName. openTrans and
 * openTransWithPar run a list of statements in one transaction.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace 会员管理系统
{
    public class SqlHelp
    {

        /// <summary>
        /// Static, so every SqlHelp instance shares it. It is built from the conString of whichever
        /// instance first calls SqlConnDb.
        /// </summary>
        public static SqlConnection conn = null;
        public string conString;
        public SqlHelp()
        {
            string serverip = SetIni.ReadString("server", "serverip", "127.0.0.1");
            conString = "Data Source=" + serverip + ",8829;Initial Catalog=huiyuansoft_Data;"+"user id=sa;pwd=<password>";
        }

        /// <summary>
        /// The connection is reopened only when it is Closed; any other state is left as it is.
        /// </summary>
        public void SqlConnDb()
        {
            if (conn == null)
                conn = new SqlConnection(conString);
            if (conn.State == ConnectionState.Closed)
            {
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

        }
        /// <summary>
        /// With withNewConn true the query opens and closes a connection of its own. With false it
        /// uses the shared conn and closes it afterwards unless closedConn is false, which lets a
        /// caller keep conn open across calls. localConn starts as an unopened placeholder so the
        /// catch always has an object to close.
        /// </summary>
        public DataSet query(string sql, bool closedConn = true, bool withNewConn = true)//查询SQL
        {
            SqlConnection localConn = new SqlConnection();
            if (!withNewConn)
            {
                try { SqlConnDb(); } catch (Exception ex) { throw ex; }
            }
            else
            {
                try { localConn = CreateConn(); } catch (Exception ex) { throw ex; }
            }
            try
            {
                DataSet ds = new DataSet();
                // Fill leaves an already open connection open, which is why the connection is
                // closed explicitly afterwards.
                SqlDataAdapter da = new SqlDataAdapter(sql, withNewConn ? localConn : conn);
                da.Fill(ds);
                if (withNewConn)
                {
                    if (localConn.State == System.Data.ConnectionState.Open)
                    {
                        localConn.Close();
                    }
                }
                else
                {
                    if (closedConn )
                        connClose();
                }
                return ds;
            }
            catch (Exception ex)
            {
                // In shared mode this closes only the placeholder, so conn keeps whatever state it
                // had.
                localConn.Close();
                throw ex;
            }
        }
        /// <summary>
        /// The query goes through global.sqlhelp, not this instance, using that object's defaults.
        /// selItem is a column index. An optional first_item goes first, and index 0 is selected
        /// whenever any item exists.
        /// </summary>
        public void queryAddCombox(string sql, ComboBox combox, int selItem, string first_item = "")
        {
            try
            {
                combox.Items.Clear();
                DataSet ds = global.sqlhelp.query(sql);
                if (first_item != "")
                    combox.Items.Add(first_item);
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    combox.Items.Add(item[selItem].ToString());
                }
                if (combox.Items.Count > 0)
                    combox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void update(string sql, bool closedConn = true, string message = "", bool withNewConn = true)  //添加 修改 删除 都需要执行的SQL
        {
            SqlConnection localConn = new SqlConnection();
            if (!withNewConn)
            {
                try { SqlConnDb(); } catch (Exception ex) { throw ex; }
            }
            else
            {
                try { localConn = CreateConn(); } catch (Exception ex) { throw ex; }
            }
            // retMsg ends up as the success text or the exception message, and the finally block
            // logs it on the same connection before that connection is closed. If addLog throws,
            // its exception replaces the original one.
            string retMsg = "";
            try
            {
                SqlCommand sc = new SqlCommand();//apply a SqlComand,whitch can be used to execute the sql
                sc.CommandText = sql;
                sc.CommandType = CommandType.Text;
                sc.Connection = withNewConn ? localConn : conn;
                sc.ExecuteNonQuery();

                retMsg = "操作成功";
            }
            catch (Exception ex)
            {
                retMsg = ex.Message;
                throw ex;
            }
            finally
            {
                if (message != "")
                {
                    try
                    {
                        addLog(message, withNewConn ? localConn : conn, retMsg);
                    }
                    catch (Exception ex)
                    {
                        localConn.Close();
                        throw ex;
                    }
                }
                if (withNewConn)
                {
                    if (localConn.State == System.Data.ConnectionState.Open)
                    {
                        localConn.Close();
                    }
                }
                else
                {
                    if (closedConn )
                        connClose();
                }
            }
        }

        /// <summary>
        /// Statements run in list order on a fresh connection. The first failure rolls back all of
        /// them, logs the error and rethrows. The log row is written after the commit or rollback,
        /// outside the transaction, so it stays even when the work is undone. An empty list commits
        /// nothing.
        /// </summary>
        public void openTrans(List<string> lst, string message = "")
        {
            //local connection, close with using
            using (SqlConnection localConn = new SqlConnection(conString))
            {
                string retMsg = "";
                localConn.Open();

                SqlTransaction localtran = localConn.BeginTransaction();

                SqlCommand com = new SqlCommand();
                com.Connection = localConn;
                com.Transaction = localtran;
                try
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        com.CommandText = lst[i];
                        com.ExecuteNonQuery();
                    }
                    localtran.Commit();
                    retMsg = "操作成功";
                }
                catch (Exception ex)
                {
                    localtran.Rollback();
                    retMsg = ex.Message;
                    throw ex;
                }
                finally
                {
                    if (message != "")
                    {
                        try
                        {
                            addLog(message, localConn, retMsg);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    localConn.Close();
                    
                }
            }
        }
       
        /// <summary>
        /// This always uses the shared conn and always closes it in finally, even if the caller
        /// left conn open.
        /// </summary>
        public void updateWithPar(string sql, SqlParameter[] par)  //添加 修改 删除 都需要执行的SQL
        {
            try
            {
                SqlConnDb();
                SqlCommand sc = new SqlCommand();//apply a SqlComand,whitch can be used to execute the sql
                sc.CommandText = sql;
                sc.CommandType = CommandType.Text;
                sc.Connection = conn;
                sc.Parameters.AddRange(par);
                sc.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                connClose();
            }
        }

        /// <summary>
        /// A query whose values travel as parameters, on a connection of its own.
        /// </summary>
        public DataSet queryWithPar(string sql, params SqlParameter[] par)
        {
            // The using block disposes the connection after Fill, on success or on an exception.
            using (SqlConnection localConn = CreateConn())
            {
                SqlCommand sc = new SqlCommand(sql, localConn);
                sc.Parameters.AddRange(par);
                DataSet ds = new DataSet();
                new SqlDataAdapter(sc).Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// As openTrans, for statements whose values travel as parameters: all commit or none.
        /// </summary>
        public void openTransWithPar(List<KeyValuePair<string, SqlParameter[]>> lst, string message = "")
        {
            // CreateConn returns an open connection, so the transaction can begin at once. throw;
            // keeps the original stack trace, and the log is written after the rollback.
            using (SqlConnection localConn = CreateConn())
            {
                string retMsg = "操作成功";
                SqlTransaction localtran = localConn.BeginTransaction();
                try
                {
                    foreach (var item in lst)
                    {
                        SqlCommand com = new SqlCommand(item.Key, localConn, localtran);
                        com.Parameters.AddRange(item.Value);
                        com.ExecuteNonQuery();
                    }
                    localtran.Commit();
                }
                catch (Exception ex)
                {
                    localtran.Rollback();
                    retMsg = ex.Message;
                    throw;
                }
                finally
                {
                    if (message != "")
                        addLog(message, localConn, retMsg);
                }
            }
        }

        /// <summary>
        /// Returns an opened connection, which the caller must close or dispose. A newly built
        /// connection is always Closed, so the open step always runs.
        /// </summary>
        public SqlConnection CreateConn()
        {
            SqlConnection localConn= new SqlConnection();//local connection, close with using
            try
            {
                localConn = new SqlConnection(conString);
                if (localConn.State == ConnectionState.Closed)
                {
                    localConn.Open();
                }
            }
            catch (Exception ex) { throw ex; }
            return localConn;
        }
        /// <summary>
        /// connname must already be open. Single quotes in returnInfo become double quotes, and a
        /// null returnInfo throws. A null message or user name is stored as "".
        /// </summary>
        public void addLog(string message, SqlConnection connname,string returnInfo)
        {
            try {
                returnInfo = returnInfo.Replace("'", "\"");
                SqlCommand sc = new SqlCommand();//apply a SqlComand,whitch can be used to execute the sql
                sc.CommandText = "insert into sqllog (操作记录,操作结果,操作人) values (@message,@returnInfo,@userName)";
                sc.Parameters.AddWithValue("@message", message ?? "");
                sc.Parameters.AddWithValue("@returnInfo", returnInfo);
                sc.Parameters.AddWithValue("@userName", global.Static_UserName ?? "");
                sc.CommandType = CommandType.Text;
                sc.Connection = connname;
                sc.ExecuteNonQuery();
            }
            catch(Exception ex) { throw ex; }
            
        }

        /// <summary>
        /// This is the same insert as addLog, but on a connection of its own that is closed
        /// afterwards.
        /// </summary>
        public void addLogBySendMessage(string message, string returnInfo)
        {
            SqlConnection connname = new SqlConnection();
            try
            {
                connname = CreateConn();
                returnInfo = returnInfo.Replace("'", "\"");
                SqlCommand sc = new SqlCommand();//apply a SqlComand,whitch can be used to execute the sql
                sc.CommandText = "insert into sqllog (操作记录,操作结果,操作人) values (@message,@returnInfo,@userName)";
                sc.Parameters.AddWithValue("@message", message ?? "");
                sc.Parameters.AddWithValue("@returnInfo", returnInfo);
                sc.Parameters.AddWithValue("@userName", global.Static_UserName ?? "");
                sc.CommandType = CommandType.Text;
                sc.Connection = connname;
                sc.ExecuteNonQuery();
                if (connname.State == System.Data.ConnectionState.Open)
                {
                    connname.Close();
                }
            }
            catch (Exception ex) { connname.Close(); throw ex; }

        }





        public void connClose()
        {
            // This needs conn to exist, so calling it before any SqlConnDb throws
            // NullReferenceException.
            if (conn.State == System.Data.ConnectionState.Open)
            {
                conn.Close();
            }
        }
    }
}
