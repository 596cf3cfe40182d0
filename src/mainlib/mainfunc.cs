/*
 * Runs single-value SQL queries against the database named by the STK connection string. It also
 * wraps lookups that count SYS_USERMENU rows for a user and PROC_ID, read a PROC_ID's PROC_TEXT
 * and count STK_FACTORY units. Helpers turn a null into a string, make new ids and check company
 * numbers. Each query opens and disposes its own connection through the configured provider
 * factory, so no state is kept between calls.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Linq;

namespace mainlib;

public class mainfunc
{
    // values are @p0, @p1, ...
    private object ExecuteScalar(string sql, params object[] values)
    {
        ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["STK"];
        using (DbConnection conn = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
        using (DbCommand cmd = conn.CreateCommand())
        {
            conn.ConnectionString = setting.ConnectionString;
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = "p" + i;
                // A null becomes DBNull.Value, since ADO.NET providers do not send a parameter
                // whose Value is null.
                param.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(param);
            }
            conn.Open();
            return cmd.ExecuteScalar();
        }
    }

    public int CheckUserMenu(string userId, string sel)
    {
        return Convert.ToInt32(ExecuteScalar("select count(*) from dbo.SYS_USERMENU where USER_ID=@p0 and PROC_ID=@p1", userId, sel));
    }

    public dblib.cSYS_PROCDAT GetProcText(string sel)
    {
        // A missing row or a NULL PROC_TEXT both give an empty string, never null.
        return new dblib.cSYS_PROCDAT { PROC_TEXT = ISDBNULLT(ExecuteScalar("select PROC_TEXT from dbo.SYS_PROCDAT where PROC_ID=@p0", sel)) };
    }

    public string ISDBNULLT(object value)
    {
        return (value == null || value is DBNull) ? "" : value.ToString().Trim();
    }

    public string GetNewID()
    {
        return Guid.NewGuid().ToString();
    }

    public int CheckUnitExist(string unitName)
    {
        return Convert.ToInt32(ExecuteScalar("select count(*) from dbo.STK_FACTORY where UNIT_NAME=@p0", unitName));
    }

    // Taiwan's company number (統一編號)
    public bool checkCompanyNo(string companyNo)
    {
        // Only exactly eight ASCII digits go on to the weighted sum; a null companyNo throws here.
        if (companyNo.Length != 8 || !companyNo.All(c => c >= '0' && c <= '9'))
            return false;
        int[] weights = { 1, 2, 1, 2, 1, 2, 4, 1 };
        int sum = 0;
        for (int i = 0; i < 8; i++)
        {
            int product = (companyNo[i] - '0') * weights[i];
            // Each product adds its digit sum, so 7×4=28 adds 2+8=10.
            sum += product / 10 + product % 10;
        }
        // A seventh digit of 7 yields 10, which may count as 1 or 0, so a sum one short of a
        // multiple of ten also passes.
        return sum % 10 == 0 || (companyNo[6] == '7' && (sum + 1) % 10 == 0);
    }
}
