// Stand-in for the native backend: the login (see Module1.cs).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ProfiCash.Common;
using ProfiCash.Common.Extensions;

public static unsafe partial class Module1
{
    /// <summary>Auto-login: 1 when the company (table 30000) has the user (table 32000).</summary>
    public static int Logon(byte[] companyNr, byte[] userName)
    {
        int.TryParse(companyNr.AsString().Trim(), out int company);
        return FindUser(company, userName.AsString()) != null ? 1 : 0;
    }

    /// <summary>
    /// Login: asks dialog win's view model to open the login dialog (101); when that was
    /// confirmed, writes the company number and the user name (the first company that has a
    /// user, and its first user) and answers 1.
    /// </summary>
    public static int logon(IntPtr win, byte[] company, byte[] user)
    {
        Dialog dialog;
        lock (dialogs)
        {
            dialogs.TryGetValue(win, out dialog);
            loginConfirmed = false;
        }
        Call("CallCSharp", typeof(CallCSharpCallback), DLGT_LOGIN_PRE, 0);
        if (dialog != null)
        {
            CallDialog(dialog.Dt, -1, "open_dlg_101", "");
        }
        string[] found = loginConfirmed ? FindUser(null, null) : null;
        if (found == null)
        {
            return 0;
        }
        PutString(company, found[0], company.Length);
        PutString(user, found[1], user.Length);
        Call("CallCSharp", typeof(CallCSharpCallback), DLGT_LOGIN_SUCCESS, 0);
        return 1;
    }

    /// <summary>Set when button 1 (OK) of a login dialog (101) is pressed.</summary>
    private static bool loginConfirmed;

    /// <summary>Company number and user name of the first user (of the given company and name).</summary>
    private static string[] FindUser(int? company, string name)
    {
        IntPtr users = IntPtr.Zero, userRec = IntPtr.Zero, companies = IntPtr.Zero, companyRec = IntPtr.Zero;
        xdb_open(32, ref users, ref userRec);
        xdb_open(30, ref companies, ref companyRec);
        try
        {
            for (int ok = xdb_move((void*)users, (void*)userRec, 0, MOVE_FIRST); ok != 0; ok = xdb_move((void*)users, (void*)userRec, 0, MOVE_NEXT))
            {
                object nr = field_get(32000, (void*)userRec), userName = field_get(32001, (void*)userRec);
                if (nr == null || (company != null && Convert.ToInt32(nr) != company) || (name != null && !string.Equals(Convert.ToString(userName), name, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                if (xdb_seek((void*)companies, (void*)companyRec, 0, new[] { 30000 }, new[] { nr }, SEEK_EQUAL) != 0)
                {
                    return new[] { Convert.ToString(nr), Convert.ToString(userName) };
                }
            }
            return null;
        }
        finally
        {
            xdb_close((void*)users, (void*)userRec);
            xdb_close((void*)companies, (void*)companyRec);
        }
    }
}
