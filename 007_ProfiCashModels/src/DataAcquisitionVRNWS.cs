/*
 * Holds a password, an IsFromServer flag and the server database name, user, password, URL and
 * port. ServerPort is a string, not a number.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class DataAcquisitionVrnws : Model, IDataAcquisitionVrnws
    {
        public string Password { get; set; }
        public bool IsFromServer { get; set; }
        public string ServerDbName { get; set; }
        public string ServerUsername { get; set; }
        public string ServerPassword { get; set; }
        public string ServerUrl { get; set; }
        public string ServerPort { get; set; }
    }
}
