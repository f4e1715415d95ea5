/*
 * Lists import and export kinds with explicit, non-contiguous integer values, so each member
 * always converts to the same fixed number.
 */
namespace ProfiCash.Interfaces.Models
{
    public enum ImportExportDescriptionType
    {
        ImportCustomers = 1093,
        ImportBanks = 1095,
        ImportJobs = 1096,
        ImportJobsQuick = 1256,
        ExportCustomers = 1098,
        ExportBanks = 1099,
        ExportJobs = 1100,
        ExportHistory = 1101,
        ExportBalances = 1155,
        ExportTransactionVolumes = 1154
    }
}
