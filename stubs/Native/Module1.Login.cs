// Stand-in for the native backend: the login (see Module1.cs).

using System;
using System.Collections.Generic;
using System.Linq;
using ProfiCash.Common.Extensions;

public static unsafe partial class Module1
{
    /// <summary>Auto-login: 1 when the company (table 30000) has the user (table 32000).</summary>
    public static int Logon(byte[] companyNr, byte[] userName)
    {
        int.TryParse(companyNr.AsString().Trim(), out int company);
        string[] found = FindUser(company, userName.AsString());
        if (found == null)
        {
            return 0;
        }
        LoggedIn(found[0], found[1]);
        return 1;
    }

    /// <summary>
    /// Login: asks dialog win's view model to open the login dialog (101); when that was
    /// confirmed, writes the company number and the user name that its button 1 read back
    /// (LoginPressed) and answers 1. When it closed without a login (Cancel or Escape in the
    /// login or the first company's dialog), ends the program (XvtAppDestroy) and answers 0.
    /// </summary>
    public static int logon(IntPtr win, byte[] company, byte[] user)
    {
        Dialog dialog;
        lock (dialogs)
        {
            dialogs.TryGetValue(win, out dialog);
            loginConfirmed = false;
            loggedIn = null;
        }
        Call("CallCSharp", typeof(CallCSharpCallback), DLGT_LOGIN_PRE, 0);
        if (dialog != null)
        {
            CallDialog(dialog.Dt, -1, "open_dlg_101", "");
        }
        string[] found;
        lock (dialogs)
        {
            found = loginConfirmed ? loggedIn : null;
        }
        if (found == null)
        {
            Call("XvtAppDestroy", typeof(AppDestroyCallback));
            return 0;
        }
        PutString(company, found[0], company.Length);
        PutString(user, found[1], user.Length);
        LoggedIn(found[0], found[1]);
        Call("CallCSharp", typeof(CallCSharpCallback), DLGT_LOGIN_SUCCESS, 0);
        return 1;
    }

    /// <summary>Set when button 1 (OK) of a login dialog (101) is pressed.</summary>
    private static bool loginConfirmed;

    /// <summary>Company number and user name that button 1 of the login dialog (101) found; after the login also its time (LoggedIn).</summary>
    private static string[] loggedIn;

    /// <summary>
    /// Login dialog (101) created: 2 when the store has no company (the first one is to be made).
    /// Else fills the company list (member 4) with "NNNN name" per company (30000 as 4 digits,
    /// 30001), as LoginViewModel parses it, and the user list (member 6) with the users of the
    /// first one, chooses the first of each, and answers 1.
    /// </summary>
    private static int LoginCreated(Dialog dialog)
    {
        var companies = Records(30).OrderBy(c => Convert.ToInt32(c[30000]))
            .Select(c => Convert.ToInt32(c[30000]).ToString("0000") + " " + (c.TryGetValue(30001, out object name) ? Convert.ToString(name) : "")).ToList();
        if (companies.Count == 0)
        {
            return 2;
        }
        FillList(dialog, 4, companies);
        WriteMember(dialog, 4, companies[0]);
        FillUsers(dialog, ChosenCompany(dialog));
        return 1;
    }

    /// <summary>Login dialog (101): another company (member 4) refills the user list; answers 0.</summary>
    private static int LoginChanged(Dialog dialog, int id)
    {
        if (id == 4)
        {
            FillUsers(dialog, ChosenCompany(dialog));
        }
        return 0;
    }

    /// <summary>
    /// Login dialog (101), button 1: reads the company and the user back; a company that is not
    /// stored yet (first or further company) is stored with this user as its first one, and its
    /// view model is asked to save the company's name (open_dlg_117). Answers 1 when the company
    /// has the user (remembered for logon), else 0; other buttons answer 1.
    /// </summary>
    private static int LoginPressed(Dialog dialog, int id)
    {
        if (id != 1)
        {
            return 1;
        }
        int company = ChosenCompany(dialog);
        string user = ReadMember(dialog, 6) ?? "";
        bool added = company > 0 && !Records(30).Any(c => Convert.ToInt32(c[30000]) == company);
        if (added)
        {
            AddRecord(30, new Dictionary<int, object> { { 30000, company } });
            AddRecord(32, new Dictionary<int, object> { { 32000, company }, { 32001, user } });
        }
        string[] found = FindUser(company, user);
        lock (dialogs)
        {
            loggedIn = found;
        }
        if (added)
        {
            // The company dialog (117) that saves the name is one of the new company (CurrentCompany).
            Raise(dialog, "open_dlg_117");
        }
        return found != null ? 1 : 0;
    }

    /// <summary>The company number of member 4 ("0001 name" or "1": the number before the first space), 0 when none.</summary>
    private static int ChosenCompany(Dialog dialog)
    {
        int.TryParse((ReadMember(dialog, 4) ?? "").Split(' ')[0], out int company);
        return company;
    }

    /// <summary>
    /// Fills the user list (member 6) with the names (32001) of the company's users (32000; not
    /// its profiles, whose 32039 is "M" or "K"); when the chosen user is not among them, chooses
    /// the first.
    /// </summary>
    private static void FillUsers(Dialog dialog, int company)
    {
        var users = Records(32).Where(u => u.TryGetValue(32000, out object nr) && Convert.ToInt32(nr) == company && Text(u, 32039) == "").Select(u => Convert.ToString(u[32001])).ToList();
        FillList(dialog, 6, users);
        if (users.Count > 0 && !users.Contains(ReadMember(dialog, 6)))
        {
            WriteMember(dialog, 6, users[0]);
        }
    }

    /// <summary>Company number and user name of the first user (of the given company and name), profiles left out.</summary>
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
                if (nr == null || Convert.ToString(field_get(32039, (void*)userRec)) != "" || (company != null && Convert.ToInt32(nr) != company) || (name != null && !string.Equals(Convert.ToString(userName), name, StringComparison.OrdinalIgnoreCase)))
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
