/*
 * Import service that imports or converts a StringCollection of files and imports HBCI or EBICS
 * job files with a bool result. ImportDtaFile takes an int tag. Most calls take the native
 * database object and a native-int window handle.
 */
using DatabaseNative;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Specialized;

namespace ProfiCash.Interfaces.Services
{
    public interface IImportService: IService
    {
        void ImportFiles(StringCollection files, CDatabaseNative db, nint win);
        void ConvertFiles(StringCollection files, CDatabaseNative db, nint win);
        bool ImportJobsHBCI(StringCollection files, CDatabaseNative db, nint win);
        bool ImportJobsEBICS(StringCollection files, CDatabaseNative db, nint win);
        /// <summary>
        /// Unlike the other calls, this one takes no database or window argument.
        /// </summary>
        void ImportCamtSwiftFile();
        void ImportDtaFile(int tag, CDatabaseNative db, nint win);
    }
}
