/*
 * Gives the local file path of the entry assembly, else the executing one.
 */
using System.Reflection;
using System;

namespace ProfiCash.Common
{
    public class PathUtils
    {
        public static string ApplicationPath => new Uri((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).CodeBase).LocalPath;
    }
}
