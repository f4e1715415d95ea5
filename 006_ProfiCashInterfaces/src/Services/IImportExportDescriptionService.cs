/*
 * Service for import and export descriptions, keyed by db_typ and db_alias. It finds the default
 * description for an ImportExportDescriptionType, with an optional name. It lists descriptions of
 * one type, either directly or through a given IDbContext. It also returns the database field list
 * for a type and all description type definitions. Update and PrintList can work through a
 * context.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using IDbContext = ProfiCash.Interfaces.Services.Database.IDbContext;

namespace ProfiCash.Interfaces.Services
{
    public interface IImportExportDescriptionService : IService<IImportExportDescription>
    {
        IImportExportDescription GetByPK(string db_typ, string db_alias);
        IImportExportDescription GetDefaultDescription(ImportExportDescriptionType descriptionType, string name = null);
        IEnumerable<IImportExportDescription> GetAllByType(ImportExportDescriptionType descriptionType, IDbContext ctx);
        IEnumerable<IImportExportDescription> GetAllByType(ImportExportDescriptionType descriptionType);
        /// <summary>
        /// This overload adds an IDbContext to the inherited Update(T).
        /// </summary>
        bool Update(IImportExportDescription data, IDbContext ctx);
        IEnumerable<IImportExportDbFieldDefinition> GetDatabaseFieldList(ImportExportDescriptionType descriptionType);
        IEnumerable<IImportExportDescriptionTypeDefinition> GetDescriptionTypes();
        void PrintList(IImportExportDescription data, IDbContext ctx);
    }
}
