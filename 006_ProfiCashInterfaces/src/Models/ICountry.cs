/*
 * Country IModel with an int LanCode and LanBez and LanKurzBez strings. It also holds three LanWae
 * strings, LanLeit, LanIso, an int Lan3611, LanZus and a LanDat date.
 */
using System;
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface ICountry : IModel
    {
        int LanCode { get; set; }
        string LanBez { get; set; }
        string LanKurzBez { get; set; }
        string LanWae1 { get; set; }
        string LanWae2 { get; set; }
        string LanWae3 { get; set; }
        string LanLeit { get; set; }
        string LanIso { get; set; }
        int Lan3611 { get; set; }
        string LanZus { get; set; }
        DateTime LanDat { get; set; }
    }
}
