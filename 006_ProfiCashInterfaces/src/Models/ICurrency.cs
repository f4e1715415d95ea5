/*
 * Currency IModel: WaehKz and WaehBez strings, an int WaehNk, a decimal WaehBet and a WaehDat
 * date.
 */
using System;
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface ICurrency : IModel
    {
        string WaehKz { get; set; }
        string WaehBez { get; set; }
        int WaehNk { get; set; }
        decimal WaehBet { get; set; }
        DateTime WaehDat { get; set; }
    }
}
