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
        AllCompanies
    }
}
