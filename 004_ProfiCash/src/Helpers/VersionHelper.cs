using System;
using System.Reflection;

namespace ProfiCash.Helpers
{
    public static class VersionHelper
    {
        private static Version applicationVersion;
        private static String applicationTitle;
        private static String applicationCopyright;
        private static String applicationDescription;
        private static String applicationConfiguration;

        static VersionHelper()
        {
            Assembly assembly = Assembly.GetEntryAssembly();

            applicationVersion = assembly?.GetName().Version;
            applicationTitle = assembly?.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;
            applicationCopyright = assembly?.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
            applicationDescription = assembly?.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;
            applicationConfiguration = assembly?.GetCustomAttribute<AssemblyConfigurationAttribute>()?.Configuration;
        }

        public static String InternalApplicationVersion
        {
            // Minor and build are padded to two digits and joined, so version 3.4.7 gives
            // '3.0407'.
            get => $"{applicationVersion?.Major}.{applicationVersion?.Minor:D2}{applicationVersion?.Build:D2}";
        }

        public static String ApplicationVersion
        {
            // Omits the build and appends the description, e.g. 3.4 with description 'Beta' gives
            // '3.04 Beta'.
            get => $"{applicationVersion?.Major}.{applicationVersion?.Minor:D2} {applicationDescription}";
        }

        public static String ApplicationTitleAndVersion
        {
            // A null title concatenates as empty, leaving a leading space.
            get => applicationTitle + " " + ApplicationVersion;
        }

        public static String ApplicationCopyright
        {
            get => applicationCopyright ?? "";
        }

        public static String ApplicationConfiguration
        {
            get => applicationConfiguration ?? "";
        }
    }
}
