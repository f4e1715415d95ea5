namespace ProfiCash.Services;

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Database;
using Interfaces.Models;
using Interfaces.Services;
using Interfaces.Services.Database;
using Common.Attributes;
using Models;

#if RELEASE && PROFICASH
[IoCRegistration(typeof(IVkuService))]
#endif
public class VkuService : Service, IVkuService
{
    public int Ident => ident;

    public IEnumerable<IVku> GetAll(CancellationToken cancelToken = default)
    {
        return DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
    }

    public IVku GetByPK(string a, string b)
    {
        return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVku1(a, b), QueryOperator.Equal).Select(
            FromCursor).SingleOrDefault();
    }

    public bool Delete(IVku data)
    {
        foreach (var cursor in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVku1(data.A, data.B),
                     QueryOperator.Equal)) return cursor.Delete();

        return false;
    }

    public bool Update(IVku data)
    {
        foreach (var cursor in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVku1(data.A, data.B),
                     QueryOperator.Equal))
        {
            ToCursor(cursor, data);

            return cursor.Update();
        }

        using var db = DatabaseConnector.Get();
        using var table = db?.OpenTable(ident);

        if (table == null)
            return false;

        var cursor2 = table.OpenCursor(1);
        cursor2.Top();
        cursor2.Clear();
        ToCursor(cursor2, data);

        return cursor2.Update();
    }

    public IVku Create()
    {
        return new Vku();
    }

    public IVku FromCursor(ICursor c)
    {
        return new Vku
        {
            A = c.GetString(63000),
            C = c.GetString(63001),
            B = c.GetString(63002),
            Vorbeleg = c.GetString(63003)
        };
    }

    private void ToCursor(ICursor c, IVku from)
    {
        c.SetString(63000, from.A);
        c.SetString(63001, from.C);
        c.SetString(63002, from.B);
        c.SetString(63003, from.Vorbeleg);
    }

    public IEnumerable<IVku> GetByUser(string userId)
    {
        return DatabaseConnector.OpenCursor(ident, 1, -1, 0, false, new IdxVku2(userId, ""), QueryOperator.Equal)
            .Select(FromCursor);
    }

    public bool ChangeUser(string from, string to)
    {
        var items = GetByUser(from).ToArray();
        foreach (var item in items)
        {
            Delete(item);
            item.B = to;
            item.C = item.A + to;
            Update(item);
        }

        return true;
    }

    public bool DeleteUser(string userId)
    {
        var items = GetByUser(userId).ToArray();
        foreach (var item in items) Delete(item);

        return true;
    }

    protected int ident = 63000;

    public class IdxVku0 : Index
    {
        public IdxVku0(string a, string b) : base(0, [63000, 63002])
        {
            StoreValues(a, b);
        }
    }

    public class IdxVku1 : Index
    {
        public IdxVku1(string a, string b) : base(1, [63000, 63002])
        {
            StoreValues(a, b);
        }
    }

    public class IdxVku2 : Index
    {
        public IdxVku2(string b, string a) : base(2, [63002, 63000])
        {
            StoreValues(b, a);
        }
    }

    public class IdxVku3 : Index
    {
        public IdxVku3(string a) : base(3, [63000])
        {
            StoreValues(a);
        }
    }
}
