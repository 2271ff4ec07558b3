/*
 * Adds price references to a codes file by matching each line's code against pricing records. The
 * constructor indexes the records by code, with spaces optionally removed. Process then reads the
 * codes file, appends ',price :1 N' to every matched line and writes the file back. Problems are
 * added to the caller's report list instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace WelsaRix.ProjectData
{
    class RetroFitPricePropertyManager
    {
        readonly string _codesFilePath;
        readonly bool _ignoreSpacesInCodes;

        readonly Dictionary<string, ProjectDatabaseRecord> _pricingRecords = new Dictionary<string, ProjectDatabaseRecord>();
        readonly Dictionary<ProjectDatabaseRecord, int> _pricingRecordIndexes = new Dictionary<ProjectDatabaseRecord, int>();

        public RetroFitPricePropertyManager(ProjectDatabaseRecord[] pricingRecords, string codesFilePath, bool ignoreSpacesInCodes, List<string> report)
        {
            for (int i = 0; i < pricingRecords.Length; ++i)
            {
                var record = pricingRecords[i];

                var code = record.Code;
                if (ignoreSpacesInCodes)
                    code = code.Replace(" ", "");
                try
                {
                    // Dictionary.Add throws on a duplicate code. The first record keeps that code;
                    // later records with the same code are reported and left out of both maps.
                    _pricingRecords.Add(code, record);
                }
                catch (ArgumentException)
                {
                    report.Add("Duplicate item in pricing data: " + code);
                    continue;
                }

                // Only records that won their code are stored here, so every record reachable
                // through _pricingRecords has an index.
                _pricingRecordIndexes.Add(record, record.PriceRecordIndex);
            }

            _codesFilePath = codesFilePath;
            _ignoreSpacesInCodes = ignoreSpacesInCodes;
        }

        public bool Process(List<string> report)
        {
            List<string> codes;
            try
            {
                codes = File.ReadAllLines(_codesFilePath).ToList();
            }
            catch (Exception e)
            {
                report.Add("Could not read Codes file \"" + _codesFilePath + "\": " + e.Message);
                return false;
            }

            // An empty file counts as a failure, and the file is not rewritten.
            if (!codes.Any())
            {
                report.Add("Codes file \"" + _codesFilePath + "\" is empty!");
                return false;
            }

            for (int i = 0; i < codes.Count; ++i)
            {
                string line = codes[i];
                string[] components = line.Split(',');
                if (components.Length < 1)
                    continue;
                // The code is the text before the first comma. Lines whose code becomes empty,
                // such as blank lines, are left unchanged.
                string code = components[0];
                if (_ignoreSpacesInCodes)
                    code = code.Replace(" ", "");

                if (string.IsNullOrEmpty(code))
                    continue;

                if (!_pricingRecords.ContainsKey(code))
                {
                    // Unmatched lines are reported but kept unchanged in the rewritten file.
                    report.Add(code + ": unmatched in pricing records.");
                    continue;
                }

                var record = _pricingRecords[code];
                var pricingRecordIndex = _pricingRecordIndexes[record];

                // Appends the 1-based position of the record, so a PriceRecordIndex of 4 gives
                // ',price :1 5'.
                line += string.Format(",price :1 {0}", pricingRecordIndex + 1);
                codes[i] = line;
            }

            try
            {
                File.WriteAllLines(_codesFilePath, codes);
            }
            catch (Exception e)
            {
                report.Add("Could not re-write Codes file \"" + _codesFilePath + "\": " + e.Message);
                return false;
            }

            return true;
        }
    }
}
