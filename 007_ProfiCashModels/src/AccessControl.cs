/*
 * Holds an AccessType with User_Id and Control_Id strings, and this class adds no equality
 * override of its own.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class AccessControl : Model, IAccessControl
    {
        public AccessType Type { get; set; }
        public string User_Id { get; set; }
        public string Control_Id { get; set; }
    }
}
