using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CatalogueBasedPricing.PublicAccess;

namespace WelsaRix.ProjectData
{
	/// <summary>This class static has methods for associating records with pricing datasource records.</summary>
	internal static class ProjectRecordPricingLinkManager
	{
		/// <summary>Attempts to associate a pricing datasource price record with a project datasource record, and updates the design record with any match.</summary>
		/// <param name="designRecord">The Design record.</param>
		/// <param name="pricingDataSource">The pricing datasource.</param>
		/// <param name="tryExistingIndex">True to try using the currently associated price datasource record index to match the design record.</param>
		/// <param name="indexMargin">Probably 1. If an index is already associated, and above is true, then the distance of neighbouring indices to compare for a close price record code match.</param>
		/// <param name="updateDateTimeStamp">String representing the last updated date and time to insert into the design record. Null for no time stamping.</param>
		/// <param name="report">Report list that can have text appended.</param>
		/// <returns>True success.</returns>
		public static bool GetPriceRecordForDesignRecord(ProjectDatabaseRecord designRecord, INonJalnetixPricingDataSource pricingDataSource, bool tryExistingIndex, int indexMargin, string updateDateTimeStamp, List<string> report)
		{
			// Extract relevant quantities.
			string designRecordCode = designRecord.Code;

			// Shorthand reference this quantity.
			var priceRecords = pricingDataSource.AllRecords;
			// The matching steps run in a fixed order and stop at the first step that finds any
			// record. The steps are: exact code, nearby records around the stored index, a final
			// L/R dropped, one L or R dropped anywhere (then also separators), and spaces ignored
			// in price codes. The whole sequence then runs again with diacritics removed. Every
			// success sets PriceRecord, PriceRecordIndex and PriceRecordMatchingInformation, and
			// stamps ModificationDateTime only when updateDateTimeStamp is not null. The design
			// code and every price code must be non-null, because string methods are called on
			// them.
			INonJalnetixPriceDataRecord[] matchingPriceDataRecords = priceRecords.Where(price => price.Code.Equals(designRecordCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();

			// Possibly just one match is found for the room set design record.
			if (matchingPriceDataRecords.Any())
			{
				// Report if there is more than one (!) and associate the Design record with the found price record.
				if (matchingPriceDataRecords.Length > 1)
				{
					// Every report write is done under lock(report), so calls running in parallel
					// that share one list serialize their additions. A unique exact match writes
					// nothing to the report.
					lock (report)
						report.Add($"ERROR: Pricing database has {matchingPriceDataRecords.Length} records with the same code \"{designRecordCode}\". The code is the data key and must be unique.");
					// Duplicate codes found by the exact step are logged as ERROR, while
					// duplicates found by the looser steps below are only WARNING. In every step
					// the first record in AllRecords order is taken.
					designRecord.PriceRecordMatchingInformation = $"Matched with first of {matchingPriceDataRecords.Length} exactly matching records";
				}
				else
				{
					designRecord.PriceRecordMatchingInformation = "Matched exactly";
				}

				designRecord.PriceRecord = matchingPriceDataRecords.First();
				designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

				// Update record last update date/time if desired.
				if (updateDateTimeStamp != null)
					designRecord.ModificationDateTime = updateDateTimeStamp;

				return true;
			}

			// Unit code was not found within the pricing database. We try a number of tweaks to allow a partial match.

			// If there is a valid index to try, then
			if (tryExistingIndex && designRecord.PriceRecordIndex >= 0)
			{
				int index = designRecord.PriceRecordIndex;
				// This is the window of neighbouring records around the stored index, clamped to
				// the array. Index 10 with margin 1 and 50 records gives 9..11, which is 3
				// records. Index 50 with 50 records gives 49..49. Index 60 gives a negative count,
				// so the loop does not run and no candidate is found.
				int index_lower = Math.Max(0, index - indexMargin);
				int index_upper = Math.Min(priceRecords.Length - 1, index + indexMargin);
				int index_count = index_upper - index_lower + 1;
				// This is the threshold for the shared lower-case prefix. A candidate must share
				// more than (code length - indexMargin) leading characters. For "AB123" with
				// indexMargin 1 that means more than 4, so only a price code starting with all of
				// "AB123" qualifies, for example "AB123X". indexMargin therefore sets both the
				// window width and the character tolerance.
				int max_char = Math.Max(0, designRecordCode.Length - indexMargin);
				INonJalnetixPriceDataRecord bestPriceRecord = null;
				var designChars = designRecordCode.ToLowerInvariant().ToCharArray();
				for (int record_index = 0; record_index < index_count; record_index++)
				{
					var priceRecord = priceRecords[index_lower + record_index];
					var priceChars = priceRecord.Code.ToLowerInvariant().ToCharArray();
					int largest_common_char_index = Math.Min(designChars.Length, priceChars.Length);
					int current_char_index;
					for (current_char_index = 0; current_char_index < largest_common_char_index; current_char_index++)
						if (designChars[current_char_index] != priceChars[current_char_index])
							break;
					// The comparison must be strictly greater, and max_char rises to each winner's
					// prefix length. A later record therefore replaces the best one only with a
					// longer shared prefix, and on a tie the lower index is kept.
					if (current_char_index <= max_char)
						continue;
					max_char = current_char_index;
					bestPriceRecord = priceRecord;
				}

				// If a nearly correct index is found then report it and link with the price database record.
				if (bestPriceRecord != null)
				{
					int index_adjusted = pricingDataSource.GetRecordIndex(bestPriceRecord);
					// When this is the record already indexed, only a warning is added.
					// PriceRecordIndex is rewritten only when the best record differs from the
					// stored one.
					if (index == index_adjusted)
					{
						lock (report)
							report.Add("WARNING: Pricing index for unit code " + designRecordCode + " gives only an approximate match: " + bestPriceRecord.Code + ".");
						// Indices in messages and matching information are shown 1-based.
						designRecord.PriceRecordMatchingInformation = $"Index remains {index + 1}; approximately matches {bestPriceRecord.Code}";
					}
					else
					{
						// The stored index can lie past the end of the array while the clamped
						// window still reaches the last record (the 50-of-50 case above). It is
						// checked before being used to read the old code.
						string old_code = index >= priceRecords.Length ? "[Invalid]" : priceRecords[index].Code;
						lock (report)
							report.Add($"WARNING: Pricing index for unit code {designRecordCode} has been adjusted from {index + 1} (which referenced {old_code}) to {index_adjusted + 1} to give an approximate match: {bestPriceRecord.Code}.");
						designRecord.PriceRecordMatchingInformation = $"Adjusted index from {index + 1} (referencing {old_code}) to {index_adjusted + 1}; approximately matches {bestPriceRecord.Code}";
						designRecord.PriceRecordIndex = index_adjusted;
					}
					designRecord.PriceRecord = bestPriceRecord;

					// Update record last update date/time if desired.
					if (updateDateTimeStamp != null)
						designRecord.ModificationDateTime = updateDateTimeStamp;
					return true;
				}
			}

			// Check for left '(L)' or right '(R)' hand variant at end. Try to ignore-hand-variant and use the single match (must be unique).
			if (designRecordCode.EndsWith("L", StringComparison.InvariantCultureIgnoreCase)
				|| designRecordCode.EndsWith("R", StringComparison.InvariantCultureIgnoreCase))
			{
				// This drops the final L or R, then any spaces before it, so "AB12 L" becomes
				// "AB12". The comparison that follows is exact apart from case.
				string hingelessCode = designRecordCode.Substring(0, designRecordCode.Length - 1);
				while (hingelessCode.EndsWith(" "))
					hingelessCode = hingelessCode.Substring(0, hingelessCode.Length - 1);
				matchingPriceDataRecords = priceRecords.Where(price => price.Code.Equals(hingelessCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
				if (matchingPriceDataRecords.Any())
				{
					// Report if there is more than one (!) and associate the Design record with the found price record.
					if (matchingPriceDataRecords.Length > 1)
					{
						lock (report)
							report.Add(
								$"WARNING: Could not find exact match in pricing database for unit code {designRecordCode}. Attempted a match by ignoring '{designRecordCode.Last()}' at end. Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
						// Last() is the removed L or R in its original case.
						designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the first of {matchingPriceDataRecords.Length} matches once '{designRecordCode.Last()}' removed from end";
					}
					else
					{
						lock (report)
							report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCode}. Attempted a match by ignoring '{designRecordCode.Last()}' at end. Matched {matchingPriceDataRecords.First().Code}.");
						designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the only match once '{designRecordCode.Last()}' removed from end";
					}

					designRecord.PriceRecord = matchingPriceDataRecords.First();
					designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

					// Update record last update date/time if desired.
					if (updateDateTimeStamp != null)
						designRecord.ModificationDateTime = updateDateTimeStamp;

					return true;
				}
			}

			// Check for left / right hinge variant: ignore-hinge-variant and use the single match (must be unique).
			string upperCode = designRecordCode.ToUpperInvariant();
			// L is tried before R, and each occurrence is tried from left to right. The first
			// single removal that yields any match wins and returns. Counting on upperCode makes
			// lowercase l and r count as well.
			foreach (char hingeChar in new[] { 'L', 'R' })
			{
				int hingeCount = upperCode.Count(c => c == hingeChar);
				for (int hingeIndex = 0; hingeIndex < hingeCount; hingeIndex++)
				{
					// Match hingeChar (hingeIndex+1) times, i.e. ((hingeChar).*?){hingeIndex+1}.
					// groups[2].Captures lists every captured hingeChar in order of occurrence,
					// so Captures[hingeIndex] gives the position of the hingeIndex'th L/R.
					var hingeMatch = Regex.Match(upperCode, "((" + hingeChar + ").*?){" + (hingeIndex + 1) + "}");
					if (!hingeMatch.Success)
						continue;
					// The position found in upperCode is applied to designRecordCode. This holds
					// because ToUpperInvariant maps each char to exactly one char and keeps the
					// length.
					int hingeCharIndex = hingeMatch.Groups[2].Captures[hingeIndex].Index;
					// Exactly one character is removed. Removing the 'L' at position 3 of "AB L12"
					// gives "AB 12". When the hinge character is the last one, nothing follows it.
					string withoutHingeCode = designRecordCode.Substring(0, hingeCharIndex) + (hingeCharIndex < designRecordCode.Length - 1 ? designRecordCode.Substring(hingeCharIndex + 1) : "");
					matchingPriceDataRecords = priceRecords.Where(price => price.Code.Equals(withoutHingeCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
					if (matchingPriceDataRecords.Any())
					{
						// Report if there is more than one (!) and associate the Design record with the found price record.
						if (matchingPriceDataRecords.Length > 1)
						{
							lock (report)
								report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCode}. Attempted a match by ignoring '{hingeChar}' (character {hingeCharIndex + 1}). Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
							designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the first of {matchingPriceDataRecords.Length} matches once '{hingeChar}' removed from position {hingeCharIndex + 1}";
						}
						else
						{
							lock (report)
								report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCode}. Attempted a match by ignoring '{hingeChar}' (character {hingeCharIndex + 1}). Matched {matchingPriceDataRecords.First().Code}.");
							designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the only match once '{hingeChar}' removed from position {hingeCharIndex + 1}";
						}

						designRecord.PriceRecord = matchingPriceDataRecords.First();
						designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

						// Update record last update date/time if desired.
						if (updateDateTimeStamp != null)
							designRecord.ModificationDateTime = updateDateTimeStamp;
						return true;
					}

					// Try again ignoring all spaces, "/", "-", "*", and "\".
					var strippedCode = string.Join("", withoutHingeCode.Split(new[] { ' ', '/', '-', '*', '\\' }));
					matchingPriceDataRecords = priceRecords.Where(price => string.Join("", price.Code.Split(new[] { ' ', '/', '-', '*', '\\' })).Equals(strippedCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
					if (matchingPriceDataRecords.Any())
					{
						// Report if there is more than one (!) and associate the Design record with the found price record.
						if (matchingPriceDataRecords.Length > 1)
						{
							lock (report)
								report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCode}. Attempted a match by ignoring '{hingeChar}' (character {hingeCharIndex + 1}) and non-alphanumeric characters. Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
							designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the first of {matchingPriceDataRecords.Length} matches having removed non-alphanumeric characters and '{hingeChar}' from position {hingeCharIndex + 1}";
						}
						else
						{
							lock (report)
								report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCode}. Attempted a match by ignoring '{hingeChar}' (character {hingeCharIndex + 1}) and non-alphanumeric characters. Matched {matchingPriceDataRecords.First().Code}.");
							designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the only match having removed non-alphanumeric characters and '{hingeChar}' from position {hingeCharIndex + 1}";
						}

						designRecord.PriceRecord = matchingPriceDataRecords.First();
						designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

						// Update record last update date/time if desired.
						if (updateDateTimeStamp != null)
							designRecord.ModificationDateTime = updateDateTimeStamp;
						return true;
					}
				}
			}

			// Try matching price database records ignoring all spaces within codes.
			matchingPriceDataRecords = priceRecords.Where(rec => rec.Code.Replace(" ", "").Equals(designRecordCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
			if (matchingPriceDataRecords.Any())
			{
				if (matchingPriceDataRecords.Length > 1)
				{
					lock (report)
						report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCode}. Attempted a match by ignoring spaces in pricing codes. Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
					designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the first of {matchingPriceDataRecords.Length} matches once spaces were removed";
				}
				else
				{
					lock (report)
						report.Add("WARNING: Could not find exact match in pricing database for unit code " + designRecordCode + ". Attempted a match by ignoring spaces in pricing codes. Matched " + matchingPriceDataRecords.First().Code + ".");
					designRecord.PriceRecordMatchingInformation = "Matched with " + matchingPriceDataRecords.First().Code + ", the only match once spaces were removed";
				}

				designRecord.PriceRecord = matchingPriceDataRecords.First();
				designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

				// Update record last update date/time if desired.
				if (updateDateTimeStamp != null)
					designRecord.ModificationDateTime = updateDateTimeStamp;
				return true;
			}

			// Try matching price database records in case the design is using a mix of diacritics where the database does not, or v.v.
			string designRecordCodeOriginal = designRecordCode;
			designRecordCode = RemoveDiacritics(designRecord.Code);
			matchingPriceDataRecords = priceRecords.Where(price => RemoveDiacritics(price.Code).Equals(designRecordCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
			if (matchingPriceDataRecords.Any())
			{
				if (matchingPriceDataRecords.Length > 1)
				{
					lock (report)
						report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCodeOriginal}. Attempted a match by ignoring diacritics. Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
					designRecord.PriceRecordMatchingInformation = $"Matched with first of {matchingPriceDataRecords.Length} records with code {matchingPriceDataRecords.First().Code}, ignoring diacritics";
				}
				else
				{
					lock (report)
						report.Add("WARNING: Could not find exact match in pricing database for unit code " + designRecordCodeOriginal + ". Attempted a match by ignoring diacritics. Matched " + matchingPriceDataRecords.First().Code + ".");
					designRecord.PriceRecordMatchingInformation = "Matched with " + matchingPriceDataRecords.First().Code + ", ignoring diacritics";
				}

				designRecord.PriceRecord = matchingPriceDataRecords.First();
				designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

				// Update record last update date/time if desired.
				if (updateDateTimeStamp != null)
					designRecord.ModificationDateTime = updateDateTimeStamp;
				return true;
			}

			// If there is a valid index to try, then
			if (tryExistingIndex && designRecord.PriceRecordIndex >= 0)
			{
				int index = designRecord.PriceRecordIndex;
				int index_lower = Math.Max(0, index - indexMargin);
				int index_upper = Math.Min(priceRecords.Length - 1, index + indexMargin);
				int index_count = index_upper - index_lower + 1;
				int max_char = Math.Max(0, designRecordCode.Length - indexMargin);
				INonJalnetixPriceDataRecord bestPriceRecord = null;
				var designChars = designRecordCode.ToLowerInvariant().ToCharArray();
				for (int record_index = 0; record_index < index_count; record_index++)
				{
					var priceRecord = priceRecords[index_lower + record_index];
					var priceChars = RemoveDiacritics(priceRecord.Code).ToLowerInvariant().ToCharArray();
					int largest_common_char_index = Math.Min(designChars.Length, priceChars.Length);
					int current_char_index;
					for (current_char_index = 0; current_char_index < largest_common_char_index; current_char_index++)
						if (designChars[current_char_index] != priceChars[current_char_index])
							break;
					if (current_char_index <= max_char)
						continue;
					max_char = current_char_index;
					bestPriceRecord = priceRecord;
				}

				// If a nearly correct index is found then report it and link with the price database record.
				if (bestPriceRecord != null)
				{
					int index_adjusted = pricingDataSource.GetRecordIndex(bestPriceRecord);
					if (index == index_adjusted)
					{
						lock (report)
							report.Add("WARNING: Pricing index for unit code " + designRecordCodeOriginal + " gives only an approximate match: " + bestPriceRecord.Code + ", even when ignoring diacritics.");
						designRecord.PriceRecordMatchingInformation = $"Index remains {index + 1}; approximately matches {bestPriceRecord.Code}";
					}
					else
					{
						string old_code = index >= priceRecords.Length ? "[Invalid]" : priceRecords[index].Code;
						lock (report)
							report.Add($"WARNING: Pricing index for unit code {designRecordCodeOriginal} has been adjusted from {index + 1} (which referenced {old_code}) to {index_adjusted + 1} to give an approximate match: {bestPriceRecord.Code}.");
						designRecord.PriceRecordMatchingInformation = $"Adjusted index from {index + 1} (referencing {old_code}) to {index_adjusted + 1}; approximately matches {bestPriceRecord.Code}";
						designRecord.PriceRecordIndex = index_adjusted;
					}
					designRecord.PriceRecord = bestPriceRecord;
					if (updateDateTimeStamp != null)
						designRecord.ModificationDateTime = updateDateTimeStamp;
					return true;
				}
			}

			// Check for left '(L)' or right '(R)' hand variant at end. Try to ignore-hand-variant and use the single match (must be unique).
			if (designRecordCode.EndsWith("L", StringComparison.InvariantCultureIgnoreCase)
				|| designRecordCode.EndsWith("R", StringComparison.InvariantCultureIgnoreCase))
			{
				string hingelessCode = designRecordCode.Substring(0, designRecordCode.Length - 1);
				while (hingelessCode.EndsWith(" "))
					hingelessCode = hingelessCode.Substring(0, hingelessCode.Length - 1);
				// hingelessCode here comes from the diacritic-free code, and each price code is
				// stripped of diacritics before comparing.
				matchingPriceDataRecords = priceRecords.Where(price => RemoveDiacritics(price.Code).Equals(hingelessCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
				if (matchingPriceDataRecords.Any())
				{
					// Report if there is more than one (!) and associate the Design record with the found price record.
					if (matchingPriceDataRecords.Length > 1)
					{
						lock (report)
							report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCodeOriginal}. Attempted a match by ignoring all diacritics and final '{designRecordCode.Last()}'. Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
						designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the first of {matchingPriceDataRecords.Length} near matches once all diacrtics and final '{designRecordCode.Last()}' removed";
					}
					else
					{
						lock (report)
							report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCodeOriginal}. Attempted a match by ignoring all diacritics and final '{designRecordCode.Last()}'. Matched {matchingPriceDataRecords.First().Code}.");
						designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the only match once all diacritics and final '{designRecordCode.Last()}' removed";
					}

					designRecord.PriceRecord = matchingPriceDataRecords.First();
					designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

					// Update record last update date/time if desired.
					if (updateDateTimeStamp != null)
						designRecord.ModificationDateTime = updateDateTimeStamp;

					return true;
				}
			}

			// Check for left / right hinge variant: ignore-hinge-variant and use the single match (must be unique).
			upperCode = designRecordCode.ToUpperInvariant();
			foreach (char hingeChar in new[] { 'L', 'R' })
			{
				int hingeCount = upperCode.Count(c => c == hingeChar);
				for (int hingeIndex = 0; hingeIndex < hingeCount; hingeIndex++)
				{
					// Match hingeChar (hingeIndex+1) times, i.e. ((hingeChar).*?){hingeIndex+1}.
					// groups[2].Captures lists every captured hingeChar in order of occurrence,
					// so Captures[hingeIndex] gives the position of the hingeIndex'th L/R.
					var hingeMatch = Regex.Match(upperCode, "((" + hingeChar + ").*?){" + (hingeIndex + 1) + "}");
					if (!hingeMatch.Success)
						continue;
					int hingeCharIndex = hingeMatch.Groups[2].Captures[hingeIndex].Index;
					string withoutHingeCode = designRecordCode.Substring(0, hingeCharIndex) + (hingeCharIndex < designRecordCode.Length - 1 ? designRecordCode.Substring(hingeCharIndex + 1) : "");
					matchingPriceDataRecords = priceRecords.Where(price => RemoveDiacritics(price.Code).Equals(withoutHingeCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
					if (matchingPriceDataRecords.Any())
					{
						// Report if there is more than one (!) and associate the Design record with the found price record.
						if (matchingPriceDataRecords.Length > 1)
						{
							lock (report)
								report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCodeOriginal}. Attempted a match by ignoring all diacritics and '{hingeChar}' (character {hingeCharIndex + 1}). Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
							designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the first of {matchingPriceDataRecords.Length} matches after removal of all diacritics and '{hingeChar}' from position {hingeCharIndex + 1}";
						}
						else
						{
							lock (report)
								report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCodeOriginal}. Attempted a match by ignoring all diacritics and '{hingeChar}' (character {hingeCharIndex + 1}). Matched {matchingPriceDataRecords.First().Code}.");
							designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the only match after removal of all diacritics and '{hingeChar}' from position {hingeCharIndex + 1}";
						}

						designRecord.PriceRecord = matchingPriceDataRecords.First();
						designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

						// Update record last update date/time if desired.
						if (updateDateTimeStamp != null)
							designRecord.ModificationDateTime = updateDateTimeStamp;
						return true;
					}

					// Try again ignoring all spaces, "/", "-", "*", and "\".
					var strippedCode = string.Join("", withoutHingeCode.Split(new[] { ' ', '/', '-', '*', '\\' }));
					matchingPriceDataRecords = priceRecords.Where(price => string.Join("", RemoveDiacritics(price.Code).Split(new[] { ' ', '/', '-', '*', '\\' })).Equals(strippedCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
					if (matchingPriceDataRecords.Any())
					{
						// Report if there is more than one (!) and associate the Design record with the found price record.
						if (matchingPriceDataRecords.Length > 1)
						{
							lock (report)
								report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCodeOriginal}. Attempted a match by ignoring '{hingeChar}' (character {hingeCharIndex + 1}), all diacritics and some non-alphanumeric characters. Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
							designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the first of {matchingPriceDataRecords.Length} matches having removed all diacritics, some non-alphanumeric characters and '{hingeChar}' from position {hingeCharIndex + 1}";
						}
						else
						{
							lock (report)
								report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCodeOriginal}. Attempted a match by ignoring '{hingeChar}' (character {hingeCharIndex + 1}), all diacritics and some non-alphanumeric characters. Matched {matchingPriceDataRecords.First().Code}.");
							designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the only match having removed all diacritics, some non-alphanumeric characters and '{hingeChar}' from position {hingeCharIndex + 1}";
						}

						designRecord.PriceRecord = matchingPriceDataRecords.First();
						designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

						// Update record last update date/time if desired.
						if (updateDateTimeStamp != null)
							designRecord.ModificationDateTime = updateDateTimeStamp;
						return true;
					}
				}
			}

			// Try matching price database records ignoring all spaces and diacritics within codes.
			matchingPriceDataRecords = priceRecords.Where(rec => RemoveDiacritics(rec.Code).Replace(" ", "").Equals(designRecordCode, StringComparison.InvariantCultureIgnoreCase)).ToArray();
			if (matchingPriceDataRecords.Any())
			{
				if (matchingPriceDataRecords.Length > 1)
				{
					lock (report)
						report.Add($"WARNING: Could not find exact match in pricing database for unit code {designRecordCodeOriginal}. Attempted a match by ignoring diacritics and spaces in pricing codes. Pricing database has {matchingPriceDataRecords.Length} matching records: {string.Join(", ", matchingPriceDataRecords.Select(rec => rec.Code))}; the first of these has been matched.");
					designRecord.PriceRecordMatchingInformation = $"Matched with {matchingPriceDataRecords.First().Code}, the first of {matchingPriceDataRecords.Length} matches once spaces and diacritics were removed";
				}
				else
				{
					lock (report)
						report.Add("WARNING: Could not find exact match in pricing database for unit code " + designRecordCodeOriginal + ". Attempted a match by ignoring spaces and diacritics in pricing codes. Matched " + matchingPriceDataRecords.First().Code + ".");
					designRecord.PriceRecordMatchingInformation = "Matched with " + matchingPriceDataRecords.First().Code + ", the only match once spaces and diacritics were removed";
				}

				designRecord.PriceRecord = matchingPriceDataRecords.First();
				designRecord.PriceRecordIndex = pricingDataSource.GetRecordIndex(designRecord.PriceRecord);

				// Update record last update date/time if desired.
				if (updateDateTimeStamp != null)
					designRecord.ModificationDateTime = updateDateTimeStamp;
				return true;
			}

			// Give up: record cannot be matched with a database code.
			designRecord.PriceRecordMatchingInformation = "Failed to match";
			designRecord.PriceRecord = null;
			designRecord.PriceRecordIndex = -1;
			return false;
		}

		/// <summary>Returns a string where "diacritical marks" are removed.</summary>
		/// <param name="text">The text with diacritics.</param>
		/// <returns>Text without diacritics.</returns>
		private static string RemoveDiacritics(string text)
		{
			// FormD splits precomposed letters into a base letter plus combining marks, for
			// example "é" into "e" followed by U+0301, so the marks can be filtered out by
			// category. text must not be null.
			var normalizedString = text.Normalize(NormalizationForm.FormD);
			var stringBuilder = new StringBuilder();

			// Only NonSpacingMark characters are dropped. Letters with no canonical decomposition,
			// such as "ß", pass through unchanged.
			foreach (var c in normalizedString.Select(a => new { c = a, unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(a) })
				.Where(a => a.unicodeCategory != UnicodeCategory.NonSpacingMark)
				.Select(a => a.c))
				stringBuilder.Append(c);

			// FormC recombines any remaining composable sequences so the result compares like
			// normally composed text.
			var unCodedText = stringBuilder.ToString().Normalize(NormalizationForm.FormC);
			return unCodedText;
		}

	}
}
