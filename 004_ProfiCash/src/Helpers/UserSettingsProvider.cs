/*
 * Stores .NET application settings per company and user as XML config files in a data directory,
 * and offers static helpers to delete, rename, back up and replace those files from templates.
 * Initialize builds the shared file-name pattern that every filename lookup depends on, including
 * the static helpers, so it must run first. GetPropertyValues starts from the defaults and
 * overlays the user-scoped values read from the group's element. SetPropertyValues rewrites only
 * that group's element and keeps the other groups. The skipSave flag links the two: it blocks
 * saving from the start of a load until the file has been opened or found missing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Helpers
{
    public class UserSettingsProvider : SettingsProvider
    {
        private static Logger Log = Logger.Get<UserSettingsProvider>();

        /// <summary>
        /// Used by both loading and saving: 20 attempts with a 100 ms sleep after each IOException
        /// add up to about two seconds of waiting on a locked file.
        /// </summary>
        private const int MAX_ATTEMPTS = 20;

        /// <summary>
        /// Composite format pattern '&lt;data dir&gt;/{0}_{1}.config', with the company in {0} and
        /// the escaped user name in {1}. It is static so the static helpers share it, and it is
        /// null until Initialize runs.
        /// </summary>
        private static string configFile;

        /// <summary>
        /// Set true when a load begins and reset only once the settings file has been opened or
        /// found absent. While it is true, SetPropertyValues returns without writing. A load that
        /// returns early because company or user is missing, or because opening the file failed,
        /// leaves it true.
        /// </summary>
        private bool skipSave = false;

        /// <summary>
        /// The setter ignores assignments, so the name is fixed. Initialize also passes this name
        /// to the base instead of the name it receives.
        /// </summary>
        public override string ApplicationName { get => "ProfiCash"; set { } }

        public override void Initialize(string name, NameValueCollection config)
        {
            Log.Info("Initializing UserSettingsProvider");

            base.Initialize(ApplicationName, config);

            // The 'daten' configuration value is the directory that holds all per-user settings
            // files.
            string configPath = IoC.Get<IConfigurationService>().GetValue<string>("daten");

            configFile = Path.Combine(configPath, "{0}_{1}.config");

            // Logs the pattern with placeholders filled in, e.g. '<CompanyNo>_<UserID>.config'
            // under that directory, because no company or user is known yet.
            Log.Info("Config file: " + string.Format(configFile, "<CompanyNo>", "<UserID>"));
        }

        /// <summary>
        /// Returns one value per requested property. Each starts from its property default and is
        /// overridden only for user-scoped properties that have a stored &lt;setting
        /// name=...&gt;&lt;value&gt; under configuration/userSettings/&lt;GroupName&gt; in the
        /// company/user file. Any failure to read or parse the file shows a message box and returns
        /// the defaults.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            if (context.ContainsKey("User"))
            {
                Log.setUser(context["User"].ToString());
            }

            Log.Info("Trying to load user settings.");
            
            // Prevent saving while these settings are loaded (might unintentionally reset values)
            skipSave = true;

            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();

            // Initialize properties
            foreach (SettingsProperty property in collection)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                value.IsDirty = false;
                values.Add(value);
            }

            // Without both company and user there is no file to read. The defaults are returned
            // and skipSave stays true, so a later save is skipped.
            if (!context.ContainsKey("Company") || !context.ContainsKey("User"))
            {
                Log.Info("Returning default settings.");
                return values;
            }

            string filename = GetSettingsFilename(context["Company"].ToString(), context["User"].ToString());
            Log.Info("Config file: " + filename);

            XDocument doc = null;

            if (File.Exists(filename))
            {
                FileStream file = null;
                
                // Retry loop: an IOException, such as the file being held open by another process,
                // sleeps 100 ms and tries again. A successful load or any other exception ends the
                // loop or the method.
                for (int i = 0; i < MAX_ATTEMPTS; i++)
                {
                    try
                    {
                        // file is assigned only if the constructor succeeds, so a null file after
                        // the loop means every attempt threw.
                        using (file = new FileStream(filename, FileMode.Open, FileAccess.Read))
                        {
                            try
                            {
                                doc = XDocument.Load(file);
                            }
                            catch (Exception e)
                            {
                                Log.Error("Error parsing user configuration file " + filename + ".", e);
                                IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.UserSettings_ReadSettingsError_XmlParserError, Captions.Dialog_Error_Title);
                                return values;
                            }
                            finally
                            {
                                // Runs whether or not parsing succeeded, because once the file
                                // could be opened, saving is allowed again. After a parse error,
                                // this means the next save builds a fresh document in place of the
                                // unreadable one.
                                skipSave = false;
                            }
                        }
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                    catch (Exception e)
                    {
                        Log.Error("Error reading user configuration file " + filename + ".", e);
                        IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.UserSettings_ReadSettingsError_Other, Captions.Dialog_Error_Title);
                        return values;
                    }

                    // Reached only after a successful load, and leaves the retry loop.
                    break;
                }

                // Couldn't open file after several attempts -> abort
                if (file == null)
                {
                    Log.Warn("Could not load settings because the settings file is exlusively opend by another process.");
                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.UserSettings_ReadSettingsError_Locked, Captions.Dialog_Error_Title);
                    return values;
                }
            }
            else
            {
                // No file exists yet, so there is nothing to protect and a save may create it.
                skipSave = false;
            }
            
            if (doc != null)
            {
                // The null-conditional chain yields null if the root, userSettings or group
                // element is missing; in that case all defaults are kept.
                IEnumerable<XElement> settings = doc.Root?.Element("userSettings")?.Element(context["GroupName"].ToString())?.Elements("setting");

                // Override defaults with stored values
                if (settings != null)
                {
                    foreach (SettingsPropertyValue setting in values)
                    {
                        Log.Debug("Processing setting " + setting.Name);

                        try
                        {
                            if (IsUserScoped(setting.Property))
                            {
                                // Matching is by the name attribute, and if a name appears twice
                                // the first element wins. A setting without a <value> child keeps
                                // its default.
                                XElement value = settings.FirstOrDefault(x => x.Attribute("name")?.Value == setting.Name)?.Element("value");

                                if (value != null)
                                {
                                    // Currently we only support these formats
                                    if (setting.Property.SerializeAs == SettingsSerializeAs.String)
                                    {
                                        setting.SerializedValue = value.Value;
                                    }
                                    else if (setting.Property.SerializeAs == SettingsSerializeAs.Xml)
                                    {
                                        // For Xml serialization the stored value is the first
                                        // child node of <value>, written back as XML text. This is
                                        // the counterpart of SetPropertyValues embedding a parsed
                                        // root element.
                                        setting.SerializedValue = value.FirstNode?.ToString();
                                    }
                                    else
                                    {
                                        Log.Warn("Unsupported serialization format for setting " + setting.Name + ": " + setting.Property.SerializeAs.ToString());
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure on one setting is logged and the loop moves on, so one bad
                            // entry does not drop the others.
                            Log.Error("Error processing setting " + setting.Name + ".", e);
                        }
                    }
                }
            }

            Log.Info("Settings loaded successfully.");

            return values;
        }

        /// <summary>
        /// Writes the user-scoped values of the collection into the company/user file. It replaces
        /// the whole configuration/userSettings/&lt;GroupName&gt; element and keeps other groups
        /// and other content. Nothing is written while skipSave is set or when company or user is
        /// missing. Failures are logged, not thrown, and no message box is shown.
        /// </summary>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            FileStream file = null;

            if (skipSave)
            {
                Log.Info("Skipping saving settings because it would reset previous settings unintentionally");
                return;
            }

            if (!context.ContainsKey("Company") || !context.ContainsKey("User"))
            {
                Log.Info("Trying to save settings without company and/or user set. Aborting.");
                return;
            }

            string filename = GetSettingsFilename(context["Company"].ToString(), context["User"].ToString());

            // Same retry rule as loading: an IOException waits 100 ms and retries, up to
            // MAX_ATTEMPTS. OpenOrCreate creates the file on the first save. ReadWrite is needed
            // because the existing content is read and then overwritten through the same stream.
            for (int i = 0; i < MAX_ATTEMPTS; i++)
            {
                try
                {
                    file = File.Open(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                }
                catch (IOException)
                {
                    Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    // Other errors, for example missing access rights, are logged and end the loop
                    // with file still null. The check below turns that into an early return.
                    Log.Error("Could not save settings because an error occurred trying to access the file:", e);
                }

                break;
            }

            // Also true when all 20 attempts hit an IOException.
            if (file == null)
            {
                Log.Warn("Could not save settings because the settings file could not be created or is already accessed by another process.");
                return;
            }

            try
            {
                string groupName = context["GroupName"].ToString();
                string username = context["User"].ToString();
                string companyNo = context["Company"].ToString();

                Log.Info("Saving user settings for user " + username + " (Company ID: " + companyNo + ")");

                XDocument doc = new XDocument();

                // Load existing user configuration file
                if (file.Length > 0)
                {
                    // A newly created, empty file has nothing to parse. If existing content cannot
                    // be parsed, the error is logged and doc stays empty, so the file is rebuilt
                    // from scratch.
                    try
                    {
                        doc = XDocument.Load(file);
                    }
                    catch (Exception e)
                    {
                        Log.Error("Error reading existing user configuration file " + filename + ".", e);
                    }
                }

                // Ensure XML document is valid
                if (doc.Root == null)
                {
                    // Rebuilds the configuration/userSettings skeleton when the file was empty or
                    // unreadable.
                    doc.Add(new XElement("configuration"));
                }

                if (doc.Root.Element("userSettings") == null)
                {
                    doc.Root.Add(new XElement("userSettings"));
                }

                // Remove settings for the current user scope
                XElement element = doc.Root.Element("userSettings").Element(groupName);

                if (element != null)
                {
                    // Removing and recreating the group drops settings that are no longer in the
                    // collection, while other groups under userSettings stay untouched.
                    element.Remove();
                }

                // Create new element for the current user scope
                element = new XElement(groupName);

                // Persist settings for the user scope
                foreach (SettingsPropertyValue setting in collection)
                {
                    Log.Debug("Processing setting " + setting.Name);

                    // Application-scoped properties are not written, matching the load side, which
                    // reads only user-scoped ones.
                    if (IsUserScoped(setting.Property))
                    {
                        XElement settingElement = new XElement("setting");

                        settingElement.SetAttributeValue("name", setting.Name);
                        // serializeAs is only recorded here; loading takes the format from the
                        // property definition, not from this attribute.
                        settingElement.SetAttributeValue("serializeAs", setting.Property.SerializeAs.ToString());

                        if (setting.SerializedValue != null)
                        {
                            // Currently we only support these formats
                            if (setting.Property.SerializeAs == SettingsSerializeAs.String)
                            {
                                string content = setting.SerializedValue.ToString();
                                settingElement.Add(new XElement("value", content));
                            }
                            else if (setting.Property.SerializeAs == SettingsSerializeAs.Xml)
                            {
                                // The serialized XML is parsed and its root is embedded as an
                                // element rather than as escaped text. If parsing throws, the
                                // outer catch logs it and nothing is written, because writing
                                // happens later.
                                XDocument xml = XDocument.Parse(setting.SerializedValue.ToString());
                                settingElement.Add(new XElement("value", xml.Root));
                            }
                            else
                            {
                                settingElement.Add(new XElement("value"));
                                Log.Warn("Unsupported serialization format for setting " + setting.Name + ": " + setting.Property.SerializeAs.ToString());
                            }
                        }
                        else
                        {
                            // A null serialized value is stored as an empty <value/>. On load this
                            // reads back as an empty string for String settings and as null for
                            // Xml ones.
                            settingElement.Add(new XElement("value"));
                        }

                        element.Add(settingElement);
                    }
                }

                // Add new element to XML and save file
                doc.Root.Element("userSettings").Add(element);

                // Write XML to file
                using (XmlWriter writer = XmlWriter.Create(file, new XmlWriterSettings { Indent = true, IndentChars = "\t" }))
                {
                    // Seeking back is needed because loading moved the position to the end. The
                    // document then overwrites the old bytes in place, and SetLength cuts the file
                    // at the stream's current position.
                    file.Seek(0, SeekOrigin.Begin);
                    doc.Save(writer);
                    file.SetLength(file.Position);
                    writer.Flush();
                }

                Log.Info("Settings saved successfully.");
            }
            catch (Exception e)
            {
                Log.Error("Error while trying to persist user settings.", e);
            }
            finally
            {
                // file is non-null here because of the early return above, and it is closed on
                // success and failure alike.
                file.Flush();
                file.Close();
                file.Dispose();
            }
        }

        /// <summary>
        /// Removes the settings file for a company/user pair; it relies on configFile having been
        /// set by Initialize. A missing file counts as success, and only an exception returns
        /// false.
        /// </summary>
        public static bool DeleteUserSettings(int company, string username)
        {
            try
            {
                string filename = GetSettingsFilename(company.ToString(), username);
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Error("Error deleting user settings for user " + username + " (Company ID: " + company + ").", e);
                return false;
            }
        }

        /// <summary>
        /// Moves the file to the name derived from the new user name, so the settings are kept.
        /// Returns true when no old file exists. File.Move throws if the target already exists;
        /// that error is logged and false is returned.
        /// </summary>
        public static bool RenameUserSettings(int company, string oldUsername, string newUsername)
        {
            try
            {
                string oldFilename = GetSettingsFilename(company.ToString(), oldUsername);
                if (File.Exists(oldFilename))
                {
                    string newFilename = GetSettingsFilename(company.ToString(), newUsername);
                    File.Move(oldFilename, newFilename);
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Error($"Error renaming user settings from user {oldUsername} to {newUsername} (Company ID: {company}).", e);
                return false;
            }
        }

        /// <summary>
        /// Decided only by whether UserScopedSettingAttribute is present on the property.
        /// </summary>
        private bool IsUserScoped(SettingsProperty property)
        {
            return property.Attributes.ContainsKey(typeof(UserScopedSettingAttribute));
        }

        /// <summary>
        /// Replaces each character that Windows forbids in file names with '§' plus a letter, so
        /// the user name becomes a valid file-name segment. For example, company '12' and user
        /// 'a/b' give '12_a§sb.config' in the data directory.
        /// </summary>
        private static string GetSettingsFilename(string company, string username)
        {
            string safeUsername = string.Empty;

            // just for the very crazy, create a safe user name
            foreach (char c in username)
            {
                switch (c)
                {
                    case '\\': safeUsername += "§b"; break;
                    case '/':  safeUsername += "§s"; break;
                    case ':':  safeUsername += "§c"; break;
                    case '*':  safeUsername += "§a"; break;
                    case '?':  safeUsername += "§q"; break;
                    case '\"': safeUsername += "§m"; break;
                    case '<':  safeUsername += "§l"; break;
                    case '>':  safeUsername += "§g"; break;
                    case '|':  safeUsername += "§p"; break;
                    default:   safeUsername += c;    break;
                }
            }

            return string.Format(configFile, company, safeUsername);
        }

        /// <summary>
        /// Lists template names from '*.config.template' files in the template directory,
        /// optionally preceded by firstEntry at index 0. A missing directory gives just firstEntry,
        /// or an empty list.
        /// </summary>
        public static List<string> GetTemplatesNameList(string firstEntry=null)
        {
            List<string> templatesList = new List<string>();

            if(firstEntry!=null)
                templatesList.Add(firstEntry);

            IConfigurationService config = IoC.Get<IConfigurationService>();
            string templateDataPath = config.GetValue<string>("prgdaten", "INI", ConfigFile.ConfigTemplates);

            var templatesDirectory = new DirectoryInfo(templateDataPath);

            if (templatesDirectory.Exists)
            {
                FileInfo[] templatesFileList = templatesDirectory.GetFiles("*.config.template");
                foreach (FileInfo templateFile in templatesFileList)
                {
                    // The name is everything before the first dot: 'Standard.config.template'
                    // gives 'Standard', but 'a.b.config.template' gives only 'a'.
                    string templateName = templateFile.Name.Split('.')[0];
                    templatesList.Add(templateName);
                }
            }
            return templatesList;
        }

        /// <summary>
        /// Replaces the current company's settings file for userid with a copy of the template,
        /// after backing up the existing file. userConfigFile is cleared first and set to the
        /// target path only on success. A failed backup returns false before the user file is
        /// touched.
        /// </summary>
        public static bool SaveTemplateAsUserConfig(string userid, string templateName, ref string userConfigFile)
        {
            userConfigFile = "";
            // The company comes from the logged-in user, not from a parameter, so userid is
            // resolved within that company.
            string company = IoC.Get<IUserService>().GetCurrentUser().Company.Nr.ToString();
            string userConfigFileFullName = UserSettingsProvider.GetSettingsFilename(company, userid) ;
            
            // Load Config.user Template
            IConfigurationService config = IoC.Get<IConfigurationService>();
            string templateDataPath = config.GetValue<string>("prgdaten", "INI", ConfigFile.ConfigTemplates);
            string templateFileName = Path.Combine(templateDataPath, templateName + ".config.template");

            // Pick the first free backup name (File_1 ... File_9), else reuse File_1
            string userConfigFileBackupName = "";  // Backup of the previous user config file
            int maxBackupFiles = 9;
            int i;
            for (i = 1; i <= maxBackupFiles; i++)
            {
                // E.g. with '12_max.config_1' and '12_max.config_2' already present, the loop
                // stops at '12_max.config_3'.
                userConfigFileBackupName = String.Format("{0}_{1}", userConfigFileFullName, i);
                if (!File.Exists(userConfigFileBackupName))
                    break;
            }
            if (i > maxBackupFiles)
                userConfigFileBackupName = userConfigFileFullName + "_1";

            // Copy User config file to backup file 
            try
            {
                if (File.Exists(userConfigFileFullName))
                {
                    // overwrite is true because the reused _1 backup already exists when all nine
                    // slots are taken.
                    File.Copy(userConfigFileFullName, userConfigFileBackupName,true);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Copy Template config file to user config File 
            try
            {
                // A missing template file makes the copy throw and the method return false; the
                // backup made above stays in place.
                File.Copy(templateFileName, userConfigFileFullName, true);
            }
            catch (Exception)
            {
                return false;
            }

            userConfigFile = userConfigFileFullName;

            // Records the replacement in the application log book.
            LogbuchHelper.WriteMessage("Benutzer Einstellungen " + userConfigFile + " wurde durch Vorlage " + templateName + " ersetzt."  );

            return true;
        }


        /// <summary>
        /// Reads the 'TemplateName' user setting from the ProfiCash.Properties.Settings group in
        /// the current company's file for userid. Returns an empty string when the file is absent
        /// or unparseable, or lacks that setting; a parse error also shows a message box. Opening
        /// is not retried and sits outside the try, so an error opening the file reaches the
        /// caller.
        /// </summary>
        public static string GetTemplateName(string userid)
        {
            string templateName = "";
            string company = IoC.Get<IUserService>().GetCurrentUser().Company.Nr.ToString();
            string filename = GetSettingsFilename(company, userid);

            XDocument doc = null;
            if (File.Exists(filename))
            {
                FileStream file =null;
                using (file = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                                doc = XDocument.Load(file);
                    }
                    catch (Exception e)
                    {
                        Log.Error("Error parsing user configuration file " + filename + ".", e);
                        IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.UserSettings_ReadSettingsError_XmlParserError, Captions.Dialog_Error_Title);
                    }
                    
                }
            }

            if (doc != null)
            { 
                // Load template name from user.config file
                IEnumerable<XElement> settings = doc.Root?.Element("userSettings")?.Element("ProfiCash.Properties.Settings")?.Elements("setting");
                XElement value = settings?.FirstOrDefault(x => x.Attribute("name")?.Value == "TemplateName")?.Element("value");
                templateName = value?.Value.ToString();
            }

            return templateName ?? "";

        }

    }
}
