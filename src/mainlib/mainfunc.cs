/*
 * Runs parameterized queries on the SQLite database named by the "STK" connection string. Each
 * query opens and disposes its own connection. NULL results come back as empty strings.
 */
using System;
using System.Configuration;
using Mono.Data.Sqlite;
using dblib;

namespace mainlib
{
public class mainfunc
{
    object ExecuteScalar(string sql, params object[] values)
    {
        using (var cn = new SqliteConnection(ConfigurationManager.ConnectionStrings["STK"].ConnectionString))
        {
            var cmd = new SqliteCommand(sql, cn);
            // Arguments bind by position: values[0] becomes @p0, values[1] becomes @p1, so the SQL
            // must use placeholders in that order.
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
            cn.Open();
            return cmd.ExecuteScalar();
        }
    }
    public int CheckUserMenu(string userId, string menuId)
    {
        return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM USER_MENU WHERE USER_ID=@p0 AND MENU_ID=@p1", userId, menuId));
    }
    public string ISDBNULLT(object value)
    {
        return value == null || value is DBNull ? "" : value.ToString();
    }
    public STK_CLASS getSTK_CLASS(STK_CLASS data)
    {
        // A class number with no matching row leaves MsgId empty, because ExecuteScalar then
        // returns null.
        data.MsgId = ISDBNULLT(ExecuteScalar("SELECT MsgId FROM STK_CLASS WHERE CLASS_NO=@p0", data.CLASS_NO));
        return data;
    }
}
}
