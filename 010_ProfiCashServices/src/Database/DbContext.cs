using System;
using ProfiCash.Common;
using ProfiCash.Interfaces.Services.Database;

namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Provides a native pascal database connection
    /// </summary>
    public class DbContext : IDbContext
    {
        /// <summary>
        /// Common native code pointer
        /// </summary>
        public IntPtr pcode;

        /// <summary>
        /// Common native code def pointer
        /// </summary>
        public IntPtr pcodeDef;

        /// <summary>
        /// Database table pointer
        /// </summary>
        public IntPtr pdbf;

        /// <summary>
        /// Database table rec pointer
        /// </summary>
        public IntPtr prec;

        /// <summary>
        /// Initializes a new instance of the <see cref="DbContext"/> class.
        /// </summary>
        public DbContext()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbContext"/> class.
        /// </summary>
        /// <param name="pdbf">Database table pointer</param>
        /// <param name="prec">Database table rec pointer</param>
        public DbContext(IntPtr pdbf, IntPtr prec)
        {
            this.dbNat = new DatabaseNative.CDatabaseNative();

            int result = this.dbNat.InitDatabase(ref this.pcode, ref this.pcodeDef);

            if (result != 0)
            {
                throw new DbAccessException("Error initializing database connection.", result);
            }

            this.IsExistingConnection = true;

            this.pdbf = pdbf;
            this.prec = prec;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbContext"/> class.
        /// </summary>
        /// <param name="dbNat">Native db dll</param>
        /// <param name="dbIdent">Database subsetion type</param>
        /// <param name="window">Native database window pointer</param>
        public DbContext(DatabaseNative.CDatabaseNative dbNat, int dbIdent, IntPtr window)
        {
            this.dbNat = dbNat;
            this.window = window;

            this.IsExistingConnection = true;

            // Ids of 1000 and above are reduced to their thousands part, e.g. 33000 becomes 33.
            if (dbIdent >= 1000)
            {
                dbIdent /= 1000;
            }

            this.dbNat.getTableInfo(this.window, dbIdent, ref this.pdbf, ref this.prec);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance of the DbContext has been initialized or not.
        /// </summary>
        public bool IsExistingConnection { get; set; }

        /// <summary>
        /// Gets or sets the native database dll.
        /// </summary>
        public DatabaseNative.CDatabaseNative dbNat { get; set; }

        /// <summary>
        /// Gets the native window pointer.
        /// </summary>
        public IntPtr window { get; }

        /// <summary>
        /// Creates a new instance of the DbContext based on the current one.
        /// IsExistingConnection is initialized with true.
        /// </summary>
        /// <returns>A new DbContext</returns>
        public DbContext Clone()
        {
            // Uses the parameterless constructor, so window is not copied and stays zero in the
            // clone.
            return new DbContext
                       {
                           dbNat = this.dbNat,
                           pcode = this.pcode,
                           pcodeDef = this.pcodeDef,
                           pdbf = this.pdbf,
                           prec = this.prec,
                           IsExistingConnection = this.IsExistingConnection
                       };
        }
    }
}
