/*
 * Links a User_Id to a Control_Id, marked by AccessType as either a user definition or a profile.
 */
using System;
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public enum AccessType
    {
        UserDefinition,
        Profile
    }
    public interface IAccessControl : IModel
    {
        AccessType Type { get; set; }
        string User_Id { get; set; }
        string Control_Id { get; set; }
    }
}
