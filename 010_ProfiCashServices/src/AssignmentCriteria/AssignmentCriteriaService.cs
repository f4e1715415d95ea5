/*
 * Stores lists of assignment criteria as one text file per FrmNr value, in a data folder read from
 * configuration, and converts between those files and model objects. AssignmentCriteriaService
 * reads the whole file through CriteriaStringParser on every call and keeps nothing cached between
 * calls. Update and Delete edit the list in memory and rewrite the whole file through
 * CriteriaStringWriter. Each line holds one criteria set: "!" with a 13-wide number, quoted
 * id=value pairs joined by +, a colon, then three quoted strings for category, subcategory and
 * info. The writer produces the layout the parser reads, and both sides use Encoding.Default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.AssignmentCriteria;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.AssignmentCriteria;
using ProfiCash.Models.AssignmentCriteria;

namespace ProfiCash.Services.AssignmentCriteria
{
    /// <summary>
    /// Registered as a singleton, so one instance serves all callers; it holds only the
    /// configuration service and no criteria data.
    /// </summary>
    [IoCRegistration(typeof(IAssignmentCriteriaService), IoCInstantiationType.Singleton)]
    public class AssignmentCriteriaService : IAssignmentCriteriaService
    {
        private IConfigurationService configService;

        Logger Log = Logger.Get<AssignmentCriteriaService>();

        public AssignmentCriteriaService(IConfigurationService configService)
        {
            this.configService = configService;
        }

        /// <summary>
        /// Replaces the first stored entry whose Nr equals model.Nr at the same list position, so
        /// file order stays stable, or appends the model when none matches; later entries with the
        /// same Nr are left in place.
        /// </summary>
        public bool Update(int FrmNr, IAssignmentCriteriaModel model)
        {
            var allCriteriaList = this.GetAll(FrmNr);
            var oldCrit = allCriteriaList.FirstOrDefault(v => v.Nr == model.Nr);
            if (oldCrit != null)
            {
                int index = allCriteriaList.IndexOf(oldCrit);
                allCriteriaList.Remove(oldCrit);
                allCriteriaList.Insert(index, model);
            }
            else
            {
                allCriteriaList.Add(model);
            }
            return this.SaveCriteriaList(FrmNr, allCriteriaList);
        }

        /// <summary>
        /// Removes every entry with that Nr, not just the first, and rewrites the file even when
        /// nothing matched.
        /// </summary>
        public bool Delete(int FrmNr, IAssignmentCriteriaModel model)
        {
            var allCriteriaList = this.GetAll(FrmNr);
            allCriteriaList.RemoveAll(v => v.Nr == model.Nr);
            return this.SaveCriteriaList(FrmNr, allCriteriaList);
        }

        /// <summary>
        /// FileMode.Create truncates any existing file, so the file always ends up holding exactly
        /// the passed list; any exception is logged and reported as false instead of thrown.
        /// </summary>
        private bool SaveCriteriaList(int FrmNr, List<IAssignmentCriteriaModel> allCriteria)
        {
            string datenFolder = GetDatenFolder();
            string filePath = GetCriteriaFilePath(FrmNr, datenFolder);

            try
            {
                using (var strWriter = new StringWriter())
                {
                    var writer = new CriteriaStringWriter(strWriter);
                    writer.Write(allCriteria);
                    using (var sWriter = new StreamWriter(File.Open(filePath, FileMode.Create), Encoding.Default))
                    {
                        var fileWriter = new CriteriaStringWriter(sWriter);
                        fileWriter.Write(allCriteria);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Criteria list could not be saved.", ex);
                return false;
            }
        }

        /// <summary>
        /// When the per-number file is missing, kriteri.txt from the same folder is copied to that
        /// path, so later reads and saves use the copy; with neither file the result is an empty
        /// list, and read errors are logged and rethrown.
        /// </summary>
        public List<IAssignmentCriteriaModel> GetAll(int FrmNr)
        {
            string datenFolder = GetDatenFolder();
            string filePath = GetCriteriaFilePath(FrmNr, datenFolder);

            if (!File.Exists(filePath))
            {
                string oldPath = Path.Combine(datenFolder, "kriteri.txt");
                if (File.Exists(oldPath))
                {
                    File.Copy(oldPath, filePath);
                }
            }

            var res = new List<IAssignmentCriteriaModel>();
            if (File.Exists(filePath))
            {
                try
                {
                    using (var sr = new StreamReader(File.Open(filePath, FileMode.Open), Encoding.Default))
                    {
                        var parser = new CriteriaStringParser(sr);

                        IAssignmentCriteriaModel loadedCriteria;
                        // NextLine skips blank lines itself and returns null only at end of input,
                        // so every non-null result is one parsed line.
                        while ((loadedCriteria = parser.NextLine()) != null)
                        {
                            res.Add(loadedCriteria);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Fehler beim Laden der Zuordnungskriterien " + filePath, ex);
                    throw ex;
                }
            }
            return res;
        }

        public IAssignmentCriteriaModel Create()
        {
            return new AssignmentCriteriaModel();
        }

        /// <summary>
        /// Example: stored Nr values "3" and "7" give "8", an empty list gives "1"; each Nr must
        /// parse as an int or int.Parse throws.
        /// </summary>
        public string GetNextNumber(int frmNr)
        {
            List<IAssignmentCriteriaModel> allCriteria = this.GetAll(frmNr);
            int nextNr = allCriteria.Count > 0 ? allCriteria.Max(x => int.Parse(x.Nr) + 1) : 1;
            return nextNr.ToString();
        }

        private string GetDatenFolder()
        {
            return this.configService.GetValue<string>("Daten", "INI", ConfigFile.Wpc);
        }

        /// <summary>
        /// Example: FrmNr 12 gives "0012_KRI.TXT"; D4 pads to at least four digits.
        /// </summary>
        private static string GetCriteriaFilePath(int FrmNr, string datenFolder)
        {
            string fileName = $"{FrmNr:D4}_KRI.TXT";
            return Path.Combine(datenFolder, fileName);
        }
    }

    /// <summary>
    /// Turns one text line per call into a model; usedNumbers lives per instance, so numbering of
    /// lines without "!" continues from the highest number seen earlier in the same file.
    /// </summary>
    public class CriteriaStringParser
    {
        TextReader reader;
        Logger Log = Logger.Get<AssignmentCriteriaService>();

        /// <summary>
        /// The first pattern skips non-digits, captures the id digits, skips to '=' and then to the
        /// opening quote; the second finds a closing quote followed by optional spaces and +
        /// (another pair) or : (end of pairs).
        /// </summary>
        static readonly Regex REG_EX_CRITERIA = new Regex(@"\D*(?<id>\d+)[^=]*=[^""]*(?<valueStart>"")", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        static readonly Regex REGEX_END_OF_CRIT = new Regex(@""" *(\+|:)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        List<int> usedNumbers = new List<int>();

        public CriteriaStringParser(TextReader reader)
        {
            this.reader = reader;
        }

        public IAssignmentCriteriaModel NextLine()
        {
            var line = reader.ReadLine();
            if (line == null)
            {
                reader.Close();
                return null;
            }
            if (string.IsNullOrEmpty(line))
            {
                return this.NextLine();
            }

            var model = new AssignmentCriteriaModel();
            model.CriteriaList = new List<IAssignmentProperty>();

            int offset = 0;
            // The writer's "!{0,13}," prefix puts the number in columns 1 to 13 and a comma at 14,
            // so pairs start at index 15.
            if (line.StartsWith("!"))
            {
                offset = 15;
                string nr = line.Substring(1, 13);
                model.Nr = nr?.Trim();
            }
            else
            {
                // A line without "!" gets "1" when it is the first, otherwise the highest number
                // used so far plus one.
                if (usedNumbers.Count == 0)
                {
                    model.Nr = "1";
                }
                else
                {
                    model.Nr = (usedNumbers.Max() + 1).ToString() ?? "";
                }
            }
            // A non-numeric number throws here, outside any try, which ends the whole read in
            // GetAll.
            usedNumbers.Add(int.Parse(model.Nr));

            // Suche das ":" als Trennzeichen für Kategorie:SubKategorie:Info          
            int endOfCriteriaIndex = line.LastIndexOf("\":\"") + 1;
            // If the quote-colon-quote is found at p, LastIndexOf+1 is p+1 and the increment gives
            // p+2, just after the colon, so catStr starts at the category's opening quote.
            // Otherwise the last colon is used; with no colon the index is 0 and a "!" line throws
            // on a negative length.
            if (endOfCriteriaIndex == 0)
                endOfCriteriaIndex = line.LastIndexOf(":") + 1;
            else
                endOfCriteriaIndex++;

            // Example: for "!" + 12 spaces + "7,3=\"ABC\"+5=\"X\":\"Cat\",\"Sub\",\"Info\""
            // criteriaStr is 3="ABC"+5="X": and catStr is "Cat","Sub","Info".
            string criteriaStr = line.Substring(offset, endOfCriteriaIndex - offset);
            string catStr = line.Substring(endOfCriteriaIndex);
            string searchStr = criteriaStr;

            Match m = REG_EX_CRITERIA.Match(searchStr);
            while (m.Success)
            {
                GroupCollection g = m.Groups;                

                // Finde Wert
                int valueStart = g["valueStart"].Index + 1;                
                // Searching from just after the opening quote means a value ends at its first
                // quote followed by spaces and + or :; in the example the first value is ABC.
                Match mEndOfCriteria = REGEX_END_OF_CRIT.Match(searchStr, valueStart);
                if (!mEndOfCriteria.Success) break;

                int valueEnd = mEndOfCriteria.Index;
                string valueString = searchStr.Substring(valueStart, valueEnd - valueStart);

                try
                {
                    // A failing id lookup or value conversion is logged and drops only this pair;
                    // the loop continues with the next one.
                    var transField = TransactionFields.FromId(int.Parse(g["id"].Value));
                    object value = transField.LoadValue(valueString);

                    var assProp = new AssignmentProperty
                    {
                        Key = transField,
                        Value = value
                    };
                    model.CriteriaList.Add(assProp);
                }
                catch (Exception ex)
                {
                    Log.Error("Fehler beim Lesen der Kriterien. Id '" + g["id"].Value + "' nicht gefunden in Zeile '" + line + "'", ex);
                }

                if (mEndOfCriteria.Index + mEndOfCriteria.Length > searchStr.Length) break;
                // Cutting at the closing quote leaves "+5="X": for the next match, whose \D* skips
                // the quote and plus; after the last pair only ": remains, which has no digit, so
                // the loop ends.
                searchStr = searchStr.Substring(valueEnd);
                m = REG_EX_CRITERIA.Match(searchStr);
            }

            try
            {
                // The three strings are found by successive quote positions; a missing quote makes
                // IndexOf return -1 and Substring throw, which is logged while fields already
                // assigned stay set and the model is still returned.
                int firstStart = catStr.IndexOf("\"") + 1;
                int firstEnd = catStr.IndexOf("\"", firstStart);
                string category = catStr.Substring(firstStart, firstEnd - firstStart);
                model.Category = category;

                int secondStart = catStr.IndexOf("\"", firstEnd + 1) + 1;
                int secondEnd = catStr.IndexOf("\"", secondStart);
                string subCategory = catStr.Substring(secondStart, secondEnd - secondStart);
                model.SubCategory = subCategory;

                int thirdStart = catStr.IndexOf("\"", secondEnd + 1) + 1;
                int thirdEnd = catStr.IndexOf("\"", thirdStart);
                string info = catStr.Substring(thirdStart, thirdEnd - thirdStart);
                model.Info = info;
            }
            catch (Exception ex)
            {
                Log.Error("Fehler beim Lesen der Kriterien. Kategorie nicht gefunden in Zeile '" + line + "'", ex);
            }

            return model;
        }        
    }

    public class CriteriaStringWriter
    {
        TextWriter writer;

        public CriteriaStringWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Write(List<IAssignmentCriteriaModel> allCriteria)
        {
            foreach (var criteria in allCriteria)
            {
                var strBuilder = new System.Text.StringBuilder();
                // Example: Nr "7" becomes "!", twelve spaces, "7," which is the 15-character
                // prefix the parser skips.
                strBuilder.Append(string.Format("!{0,13},", criteria.Nr));
                int i = 0;
                foreach (var criteriaModel in criteria.CriteriaList)
                {
                    if (criteriaModel.Key != null)
                    {
                        strBuilder.Append(criteriaModel.Key.Id);
                        strBuilder.Append("=\"");
                        strBuilder.Append(criteriaModel.Key.FormatValueToSaveIt(criteriaModel.Value));
                    }                    
                    // Every value gets its closing quote, followed by + except after the last
                    // pair; that lets REGEX_END_OF_CRIT find each value's end.
                    if ((i + 1) < criteria.CriteriaList.Count())
                    {
                        strBuilder.Append("\"+");
                    }
                    else
                    {
                        strBuilder.Append("\"");
                    }

                    i++;
                }
                // Appending ':' after the last closing quote forms the quote-colon-quote the
                // parser looks for; an empty CriteriaList gives ",:" instead, and the parser then
                // falls back to the last colon.
                strBuilder.Append(":");
                strBuilder.Append("\"");
                strBuilder.Append(criteria.Category);
                strBuilder.Append("\",");

                strBuilder.Append("\"");
                strBuilder.Append(criteria.SubCategory);
                strBuilder.Append("\",");

                strBuilder.Append("\"");
                strBuilder.Append(criteria.Info);
                strBuilder.Append("\"");

                writer.WriteLine(strBuilder.ToString());

            }
        }

    }
}
