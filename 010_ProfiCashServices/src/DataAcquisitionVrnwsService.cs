/*
 * Starts a native data transfer for a DataAcquisitionVrnws model and supplies a new model filled
 * with default server settings. AcquireVrnwsData reports success only when the native call returns
 * 0.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IDataAcquisitionVrnwsService), IoCInstantiationType.NewInstance)]
    public class DataAcquisitionVrnwsService : IDataAcquisitionVrnwsService
    {
        public bool AcquireVrnwsData(IDataAcquisitionVrnws model)
        {
            DatabaseNative.CDatabaseNative Db = new DatabaseNative.CDatabaseNative();

            // When IsFromServer is set, all server fields are passed on and ServerPort is parsed
            // with int.Parse, which throws on a null or non-numeric port. Otherwise only the
            // password goes through, with empty strings for the server fields and port 0.
            if (model.IsFromServer)
            {
                return Db.genolite_vrnws_2_wpc(
                       1342, 
                       model.Password.AsCString(),
                       model.ServerDbName.AsCString(),
                       model.ServerUsername.AsCString(),
                       model.ServerPassword.AsCString(),
                       model.ServerUrl.AsCString(),
                       int.Parse(model.ServerPort)) == 0;
            }

            return Db.genolite_vrnws_2_wpc(1342, model.Password.AsCString(), string.Empty.AsCString(), string.Empty.AsCString(), string.Empty.AsCString(), string.Empty.AsCString(), 0) == 0;
        }

        /// <summary>
        /// The defaults fill every server field except ServerPassword, and Password is left unset,
        /// so callers must supply both.
        /// </summary>
        public IDataAcquisitionVrnws Create()
        {
            return new DataAcquisitionVrnws()
            {
                ServerDbName = Captions.Dav_ServerDbNameDefault,
                ServerUsername = "vrnw",
                ServerUrl = "localhost",
                ServerPort = "5432",
            };
        }
    }
}
