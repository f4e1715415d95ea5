/*
 * Supplies purpose-code texts, read from the text service as text number 10200 in the Banking
 * category. A code counts as allowed when the configuration holds no value for its KeyField under
 * "VWS" in the ForbiddenPurpose file. GetAllowedPurposeCodesAsMap builds on that filter, while
 * GetPurposeCode looks up any code and falls back to a placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IPurposeCodeService), IoCInstantiationType.Transient)]
    public class PurposeCodeService : IPurposeCodeService
    {
        private const int VerwendungsschluesselTextId = 10200;
        private static readonly Logger Log = Logger.Get<PurposeCodeService>();
        private readonly ITextService textService;
        private readonly IConfigurationService configurationService;

        public PurposeCodeService(ITextService textService, IConfigurationService configurationService)
        {
            this.textService = textService;
            this.configurationService = configurationService;
        }

        public IEnumerable<IText> ReadAllowedPurposeCodes()
        {
            var purposeCodes = textService.GetByNr(VerwendungsschluesselTextId, (int) TextCategory.Banking);
            try
            {
                // ToList runs the filter here, so configuration errors are caught by this try
                // instead of surfacing later at the caller.
                return purposeCodes.Where(code => string.IsNullOrEmpty(configurationService.GetValue<string>(code.KeyField, "VWS", ConfigFile.ForbiddenPurpose))).ToList();
            }
            catch (Exception e)
            {
                Log.Error("Error reading disabled purpose codes", e);
                // On failure every code is returned unfiltered.
                return purposeCodes;
            }
        }

        public IDictionary<string, string> GetAllowedPurposeCodesAsMap()
        {
            // ToDictionary throws if two allowed codes share a KeyField.
            return ReadAllowedPurposeCodes().ToDictionary(x => x.KeyField, x => x.TextValue);
        }

        public IText GetPurposeCode(string key)
        {
            var textRow = textService.GetByNr(VerwendungsschluesselTextId, (int) TextCategory.Banking).Where(x => x.KeyField == key).FirstOrDefault();
            if(textRow == null)
            {
                // For an unknown key such as "X1", the result is a new text with TextValue "X1
                // Unbekannter Schlüssel" and Nr 10999.
                textRow = textService.Create();
                textRow.KeyField = key;
                textRow.TextValue = string.Concat(key, " Unbekannter Schlüssel");
                textRow.Nr = 10999;
            }
            return textRow;
        }
    }
}
