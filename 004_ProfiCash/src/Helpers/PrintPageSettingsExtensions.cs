using DevExpress.XtraPrinting;
using ProfiCash.Common;
using System;
using System.IO;
using System.Text;

namespace ProfiCash.Helpers
{
    public static class PrintPageSettingsExtensions
    {
        private static readonly Logger Log = Logger.Get(typeof(PrintPageSettingsExtensions));

        // Applies page settings from the user's previous session (or default page settings if no saved user settings exist) to the link being printed or previewed.
        public static void ApplySavedPageSettings(this DevExpress.Xpf.Printing.TemplatedLink link)
        {
            bool notSet = true;

            // Load the property value that was saved the last time the application was run
            if (!string.IsNullOrEmpty(ProfiCash.Properties.Settings.Default.PrintPageSettings))
            {
                try
                {
                    // Retrieves previously saved page settings and applies it to the printing system.
                    byte[] buffer = Encoding.UTF8.GetBytes(ProfiCash.Properties.Settings.Default.PrintPageSettings);

                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        // The string was produced by SaveSettings, which reads the stream back as
                        // UTF-8, so encoding it as UTF-8 here restores the same bytes.
                        link.PrintingSystem.PageSettings.RestoreFromStream(ms);
                        // The link's own layout properties take precedence over the printing
                        // system, so the restored values are copied onto the link.
                        link.Landscape = link.PrintingSystem.PageSettings.Landscape;
                        link.Margins = link.PrintingSystem.PageSettings.Margins;
                        link.PaperKind = link.PrintingSystem.PageSettings.PaperKind;
                        // Only reached when RestoreFromStream and the copies above succeed; a
                        // corrupt saved value is logged and falls through to the defaults.
                        notSet = false;
                    }
                }
                catch(Exception ex
                )
                {
                    Log.Error("An error occured while trying to restore print page settings:", ex);
                }
            }

            // The saved scale is compared to exactly 1f; any other stored value, including 0 or a
            // negative one, is passed straight to ScaleFactor.
            if (ProfiCash.Properties.Settings.Default.PrintPageScaleSettings != 1f)
            {
                // Both branches reset AutoFitToPagesWidth to 0 so the fixed ScaleFactor takes
                // effect instead of fit-to-width scaling.
                link.PrintingSystem.Document.AutoFitToPagesWidth = 0;
                link.PrintingSystem.Document.ScaleFactor = ProfiCash.Properties.Settings.Default.PrintPageScaleSettings;
            }
            else
            {
                link.PrintingSystem.Document.AutoFitToPagesWidth = 0;
                link.PrintingSystem.Document.ScaleFactor = 1f;
            }

            // No saved page settings could be applied, load default page settings
            if (notSet)
            {
                link.Landscape = false;
                link.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                link.PaperKind = System.Drawing.Printing.PaperKind.A4;
            }
        }

        // Saves the print page settings for storage in the user.config file.
        public static void SaveSettings(this XtraPageSettingsBase pageSettings)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The settings are serialized to the stream and rewound before reading,
                    // otherwise ReadToEnd would return an empty string.
                    pageSettings.SaveToStream(ms);
                    ms.Seek(0, SeekOrigin.Begin);

                    using (StreamReader reader = new StreamReader(ms))
                    {
                        ProfiCash.Properties.Settings.Default.PrintPageSettings = reader.ReadToEnd();
                        // Save writes to user.config immediately, so the layout survives even if
                        // the application exits abnormally.
                        ProfiCash.Properties.Settings.Default.Save();
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Error("Error while trying to save print page settings:", ex);
            }
        } 
    }
}
