namespace ProfiCash.Services;

using System;
using System.Collections.Specialized;
using System.IO;
using Interfaces.Services;
using Common.Extensions;
using Common.Attributes;
using DatabaseNative;

#if RELEASE && PROFICASH
[IoCRegistration(typeof(IImportService))]
#endif
public class ImportService : Service, IImportService
{
    private byte[] BuildFileCollectionString(StringCollection files)
    {
        var str = string.Empty;

        foreach (var file in files) str += file + ";";

        return str.AsCString();
    }

    private DtaFileCheckResult CheckForDtaFile(string filename)
    {
        try
        {
            var info = new FileInfo(filename);

            if (info.Exists && info.Length >= 5)
            {
                using var stream = info.OpenRead();
                var buffer = new byte[6];
                stream.Read(buffer, 0, 5);

                return buffer.AsString() == "0256Q" ? DtaFileCheckResult.DtaFile : DtaFileCheckResult.SepaXmlFile;
            }

            return DtaFileCheckResult.Error;
        }
        catch (Exception exc)
        {
            Log.Error("Error while trying to check import file format.", exc);

            return DtaFileCheckResult.Error;
        }
    }

    public void ImportFiles(StringCollection files, CDatabaseNative db, IntPtr win)
    {
        db.drop_files(win, 0, files.Count, BuildFileCollectionString(files));
    }
    public void ConvertFiles(StringCollection files, CDatabaseNative db, IntPtr win)
    {
        db.drop_files(win, 1362, files.Count, BuildFileCollectionString(files));
    }

    public bool ImportJobsHBCI(StringCollection files, CDatabaseNative db, IntPtr win)
    {
        var checkResult = CheckForDtaFile(files[0]);
        if (checkResult == DtaFileCheckResult.SepaXmlFile)
        {
            db.drop_files(win, 1160, files.Count, BuildFileCollectionString(files));
            return true;
        }

        if (checkResult == DtaFileCheckResult.DtaFile)
        {
            db.drop_files(win, 1135, files.Count, BuildFileCollectionString(files));
            return true;
        }

        return false;
    }

    public bool ImportJobsEBICS(StringCollection files, CDatabaseNative db, IntPtr win)
    {
        var checkResult = CheckForDtaFile(files[0]);
        if (checkResult == DtaFileCheckResult.SepaXmlFile)
        {
            db.drop_files(win, 1301, files.Count, BuildFileCollectionString(files));
            return true;
        }

        if (checkResult == DtaFileCheckResult.DtaFile)
        {
            db.drop_files(win, 1341, files.Count, BuildFileCollectionString(files));
            return true;
        }

        return false;
    }

    public void ImportCamtSwiftFile()
    {
        var db = new CDatabaseNative();
        db.sta_einlesen(string.Empty.AsCString());
    }

    public void ImportDtaFile(int tag, CDatabaseNative db, IntPtr win)
    {
        db.dta_einlesen(win, tag, string.Empty.AsCString());
    }

    private enum DtaFileCheckResult
    {
        Error = 0,
        DtaFile,
        SepaXmlFile
    }
}
