namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Selects the configuration source; Wpc is the default in IConfigurationService.
    /// </summary>
    public enum ConfigFile
    {
        Wpc,
        WpcUpd,
        Blz,
        WpcDir,
        Company,
        ForbiddenPurpose,
        Bkcemu,
        AllCompanies,
        /// <summary>
        /// The settings file read by get_int_from_einstell_ini.
        /// </summary>
        Einstell,
        /// <summary>
        /// Settings of the automatic program update (sections CONNECT and INI).
        /// </summary>
        AFU_Ini,
        /// <summary>
        /// Other names callers give the main settings file (wpc.ini, which holds the data folder
        /// under INI/DATEN and the program data folder under INI/PRGDATEN).
        /// </summary>
        Default = Wpc,
        CURRENT = Wpc,
        Ini = Wpc,
        User = Wpc,
        ProfiCash = Wpc,
        ConfigTemplates = Wpc,
        BASE = Wpc,
        PROFISHARE = Wpc,
        PcDatabase = Wpc,
        Database = Wpc
    }
}
