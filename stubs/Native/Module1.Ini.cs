// Stand-in for the native backend: the INI functions (see Module1.cs).

using System;
using System.IO;
using ProfiCash.Common;
using ProfiCash.Common.Extensions;

public static unsafe partial class Module1
{
    // ---- INI ----

    // the INI files are numbered as ProfiCash.Interfaces.Services.ConfigFile lists them
    private const int EinstellIni = 8;

    /// <summary>INI file 0 is wpc.ini; file n is config{n}.ini in the data folder.</summary>
    public static int ReadStringFromINI(int file, byte[] section, byte[] key, byte[] result, int size)
    {
        string value = ReadIni(IniFile(file), section.AsString(), key.AsString()) ?? "";
        PutString(result, value, size);
        return value.Length;
    }

    public static int WriteStringToINI(int file, byte[] section, byte[] key, byte[] value)
    {
        WriteIni(IniFile(file), section.AsString(), key.AsString(), value.AsString());
        return 1;
    }

    public static int get_int_from_einstell_ini(byte[] section, byte[] entry, int defaultValue)
        => int.TryParse(ReadIni(IniFile(EinstellIni), section.AsString(), entry.AsString()), out int value) ? value : defaultValue;

    public static int put_int_to_einstell_ini(byte[] section, byte[] entry, int value)
    {
        WriteIni(IniFile(EinstellIni), section.AsString(), entry.AsString(), value.ToString());
        return 1;
    }

    private static string IniFile(int file) => file == 0 ? IniFileHelper.GetWpcIniPath() : Path.Combine(DataFolder(), "config" + file + ".ini");

    private static string ReadIni(string path, string section, string key) => IniFileHelper.ReadValue(section, key, path, null);

    private static void WriteIni(string path, string section, string key, string value)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        new IniFileHelper(path).IniWriteValue(section, key, value);
    }

    private static void PutString(byte[] buffer, string value, int size)
    {
        byte[] bytes = Encodings.BackendEncoding.GetBytes(value);
        int length = Math.Max(0, Math.Min(bytes.Length, Math.Min(size, buffer.Length) - 1));
        Array.Copy(bytes, buffer, length);
        buffer[length] = 0;
    }
}
