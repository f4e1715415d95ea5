/*
 * Non-generic service that returns the IFileProtocol for a typ string. It also has a call that
 * turns a byte buffer and a size into a string.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IFileProtocolService : IService
    {
        IFileProtocol GetProtocol(string typ);
        string beilunbeil(byte[] buff, int size);
    }
}
