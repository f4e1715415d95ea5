/*
 * Parses a VoP response file into a VoPResponse, then adds order info, cross-checking unless told
 * not to.
 */
namespace ProfiCash.Interfaces.Helper
{
    public interface IVOPFileHelper
    {
        VoPResponse ParseVoPResponseFile(string fileName, string ext, bool isSignMode);
        bool GetAdditionalOrderInfo(VoPResponse response, string filePath, bool doCrossCheck = true);
    }
}
