/*
 * Answers VOP questions. CanVopOptOut returns a nullable bool for an account and order type. Two
 * blz-and-type checks ask whether VOP is required and whether opt-out is permitted.
 */
using System;

using ProfiCash.Interfaces.Services.Base;
namespace ProfiCash.Interfaces.Services
{
    public interface IVopParameterService : IService
    {
        bool? CanVopOptOut(string alias, long kontoNr, int blz, int gvType);
        bool orderTypeRequiresVOP(int blz, String type);
        bool IsOptOutPermittedForOrderType(int blz, String type);
    }
}
