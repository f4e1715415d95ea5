/*
 * Lists the users currently logged on at the native database layer as read-only IDfue records.
 * GetAll has the native layer fill a buffer with newline-separated lines of semicolon-separated
 * fields and parses each line lazily as the caller enumerates. Create, Delete, Update and
 * FromCursor all throw NotSupportedException.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IDfueService))]
    public class DfueService : Service, IDfueService
    {
        private static readonly DateTime Time1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        public IEnumerable<IDfue> GetAll(CancellationToken cancelToken = new CancellationToken())
        {
            DatabaseNative.CDatabaseNative dbN = new DatabaseNative.CDatabaseNative();
            // The native call fills a fixed 6400-byte buffer, and the same size is passed as its
            // length argument.
            var anzsize = 6400;
            byte[] benutzers = new byte[anzsize];
            dbN.show_angemeldete_user_12(benutzers, anzsize);
            var anzStr = benutzers.AsString().Split('\n');
            if (anzStr.Length < 1)
                yield break;
            foreach (var feld in anzStr)
            {
                var userFeld = feld.Split(';');
                // A line with fewer than five fields ends the whole enumeration, not just that
                // line, so no later records are returned. This also applies to an empty last line.
                if (userFeld.Length < 5)
                    yield break;

                // Fields are read by position: firma, user, cname, epoch seconds and mode.
                // int.Parse throws on a non-numeric firma or mode.
                yield return new Dfue
                {
                    Firma = int.Parse(userFeld[0]),
                    User = userFeld[1],
                    Cname = userFeld[2],
                    Zeit = timeConvert(userFeld[3]),
                    Mode = int.Parse(userFeld[4]),
                };
                // Cancellation is checked only after the consumer has taken a record.
                cancelToken.ThrowIfCancellationRequested();
            }
        }

        public IDfue Create()
        {
            throw new NotSupportedException();
        }

        public bool Delete(IDfue data)
        {
            throw new NotSupportedException();
        }

        public bool Update(IDfue data)
        {
            throw new NotSupportedException();
        }

        public IDfue FromCursor(ICursor cursor)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds the seconds to the 1970 epoch. ToLocalTime treats this unspecified-kind value as
        /// UTC, so "3600" becomes 01:00 UTC on the epoch day, shifted to the local zone.
        /// </summary>
        private DateTime timeConvert(string seconds)
        {
            var localTime = Time1970;
            localTime = localTime.Add(TimeSpan.FromSeconds(double.Parse(seconds)));
            return localTime.ToLocalTime();
        }
    }
}
