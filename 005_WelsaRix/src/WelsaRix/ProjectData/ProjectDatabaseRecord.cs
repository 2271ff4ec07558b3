using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using CatalogueBasedPricing.PublicAccess;
using WelsaRix.Appliances;
using WelsaRix.Doors;
using WelsaRix.Units;
using WelsaRix.UnitProperties;

namespace WelsaRix.ProjectData {

	internal class ProjectDatabaseRecord {
		public string Reserved = "";
		public string Reserved2 = "";
		public string Code = "";
		public UnitStatus.StatusType Status = UnitStatus.StatusType.Active;
		public UnitSilo.SiloType Silo = UnitSilo.SiloType.Undefined;
		public string ShowPropertyDialog = "No";
		public string Ttype = "";
		public string TtypeDescription = "";
		public string AllowChoiceFromSet = "No";
		public string Title = "";
		public string Subtitle = "";
		public readonly HashSet<string> Categories = new HashSet<string>();
		public string CategoriesText {
			// The join follows HashSet enumeration order, which need not match the order the text
			// was set in.
			get { return Categories == null ? "" : string.Join(",", Categories); }
			set {
				Categories.Clear();
				if(value == null) return;
				// RemoveEmptyEntries drops only zero-length parts, so "a, ,b" also adds an empty
				// category after the trim. Duplicates collapse.
				foreach(var category in from category in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) select category.Trim()) {
					Categories.Add(category);
				}
			}
		}

		public string WidthDefinition = "";
		public string WidthLevelDefinition = "0";
		public string WidthLockedDefinition = "No";
		public string WidthMustHaveValueDefinition = "No";
		public string WidthHiddenDefinition = "No";
		public string DepthDefinition = "";
		public string DepthLevelDefinition = "0";
		public string DepthLockedDefinition = "No";
		public string DepthMustHaveValueDefinition = "No";
		public string DepthHiddenDefinition = "No";
		public string HeightDefinition = "";
		public string HeightLevelDefinition = "0";
		public string HeightLockedDefinition = "No";
		public string HeightMustHaveValueDefinition = "No";
		public string HeightHiddenDefinition = "No";
		public string PlinthDefinition = "";
		public string PlinthLevelDefinition = "0";
		public string PlinthLockedDefinition = "No";
		public string PlinthHiddenDefinition = "No";
		public string WorktopDefinition = "";
		public string WorktopLevelDefinition = "0";
		public string WorktopLockedDefinition = "No";
		public string WorktopHiddenDefinition = "No";
		public string PelmetDefinition = "";
		public string PelmetLevelDefinition = "0";
		public string PelmetLockedDefinition = "No";
		public string PelmetHiddenDefinition = "No";
		public string CorniceDefinition = "";
		public string CorniceLevelDefinition = "0";
		public string CorniceLockedDefinition = "No";
		public string CorniceHiddenDefinition = "No";

		// empty door arrangement signifies 'no door'
		public List<DoorArrangementPropertyDefinition> DoorArrangementPropertyDefinitions = new List<DoorArrangementPropertyDefinition>();

		// null appliance signifies 'no appliance'
		public List<AppliancePropertyDefinition> AppliancePropertyDefinitions = new List<AppliancePropertyDefinition>();

		public GenericPropertyOverrides GenericPropertyOverrides = new GenericPropertyOverrides();
		public string FreeTextPropertyDefinitions = "";
		public string PlanDefinition = "";
		public string ThreeDDefinition = "";
		public string AttachmentsDefinition = "";
		public string DragDropDefinition = "";
		public string ShelvesDefinition = "";
		public string ShelvesLevelDefinition = "1";
		public string ShelvesLockedDefinition = "No";
		public string ShelvesMustHaveValueDefinition = "No";
		public string ShelvesHiddenDefinition = "No";
		public string UserComment = "";
		public string ModificationDateTime = "";
		public string CreationDateTime = "";
		public string Source = "";
		public UnitSilo.SiloType OriginalSilo = UnitSilo.SiloType.Undefined;
		public string OriginalCodesFileDefinition = "";
		public string AutoMergeComment = "";
		public string AutoSiloComment = "";
		public string AutoTtypeComment = "";

		// Holds an index into array of classes implementing INonJalnetixPriceDataRecord.
		// If -1 the record was assigned a price % value rather than a fixed code. 
		public int PriceRecordIndex = -1;

		// No code or title in here
		public INonJalnetixPriceDataRecord PriceRecord;
		public string PriceRecordMatchingInformation;

		public ProjectDatabaseRecord() {
		}

		public ProjectDatabaseRecord(ProjectDatabaseRecord other) {
			CopyFrom(other);
		}

		/// <summary>
		/// With excludePricingData, Code, Title, Subtitle and the width, depth and height values
		/// are kept. Their level, locked and hidden flags are still copied.
		/// </summary>
		public void CopyFrom(ProjectDatabaseRecord other, bool excludePricingData = false) {

			// Code definition fields

			Reserved = other.Reserved;
			Reserved2 = other.Reserved2;
			if(!excludePricingData) {
				Code = other.Code;
				Title = other.Title;
				Subtitle = other.Subtitle;
				WidthDefinition = other.WidthDefinition;
				DepthDefinition = other.DepthDefinition;
				HeightDefinition = other.HeightDefinition;
			}
			// The setter clears and refills, so the copy gets its own category set.
			CategoriesText = other.CategoriesText;
			Status = other.Status;
			Silo = other.Silo;
			ShowPropertyDialog = other.ShowPropertyDialog;
			Ttype = other.Ttype;
			TtypeDescription = other.TtypeDescription;
			AllowChoiceFromSet = other.AllowChoiceFromSet;
			WidthLevelDefinition = other.WidthLevelDefinition;
			WidthLockedDefinition = other.WidthLockedDefinition;
			WidthMustHaveValueDefinition = other.WidthMustHaveValueDefinition;
			WidthHiddenDefinition = other.WidthHiddenDefinition;
			DepthLevelDefinition = other.DepthLevelDefinition;
			DepthLockedDefinition = other.DepthLockedDefinition;
			DepthMustHaveValueDefinition = other.DepthMustHaveValueDefinition;
			DepthHiddenDefinition = other.DepthHiddenDefinition;
			HeightLevelDefinition = other.HeightLevelDefinition;
			HeightLockedDefinition = other.HeightLockedDefinition;
			HeightMustHaveValueDefinition = other.HeightMustHaveValueDefinition;
			HeightHiddenDefinition = other.HeightHiddenDefinition;
			PlinthDefinition = other.PlinthDefinition;
			PlinthLevelDefinition = other.PlinthLevelDefinition;
			PlinthLockedDefinition = other.PlinthLockedDefinition;
			PlinthHiddenDefinition = other.PlinthHiddenDefinition;
			WorktopDefinition = other.WorktopDefinition;
			WorktopLevelDefinition = other.WorktopLevelDefinition;
			WorktopLockedDefinition = other.WorktopLockedDefinition;
			WorktopHiddenDefinition = other.WorktopHiddenDefinition;
			PelmetDefinition = other.PelmetDefinition;
			PelmetLevelDefinition = other.PelmetLevelDefinition;
			PelmetLockedDefinition = other.PelmetLockedDefinition;
			PelmetHiddenDefinition = other.PelmetHiddenDefinition;
			CorniceDefinition = other.CorniceDefinition;
			CorniceLevelDefinition = other.CorniceLevelDefinition;
			CorniceLockedDefinition = other.CorniceLockedDefinition;
			CorniceHiddenDefinition = other.CorniceHiddenDefinition;
			// Door, appliance and generic override entries are rebuilt so the copy can be edited
			// apart from the source. PriceRecord is shared.
			DoorArrangementPropertyDefinitions = other.DoorArrangementPropertyDefinitions.Select(def => new DoorArrangementPropertyDefinition(def)).ToList();
			AppliancePropertyDefinitions = other.AppliancePropertyDefinitions.Select(def => new AppliancePropertyDefinition(def)).ToList();
			GenericPropertyOverrides = new GenericPropertyOverrides(other.GenericPropertyOverrides);
			FreeTextPropertyDefinitions = other.FreeTextPropertyDefinitions;
			PlanDefinition = other.PlanDefinition;
			ThreeDDefinition = other.ThreeDDefinition;
			AttachmentsDefinition = other.AttachmentsDefinition;
			DragDropDefinition = other.DragDropDefinition;
			ShelvesDefinition = other.ShelvesDefinition;
			ShelvesLevelDefinition = other.ShelvesLevelDefinition;
			ShelvesLockedDefinition = other.ShelvesLockedDefinition;
			ShelvesMustHaveValueDefinition = other.ShelvesMustHaveValueDefinition;
			ShelvesHiddenDefinition = other.ShelvesHiddenDefinition;

			UserComment = other.UserComment;

			ModificationDateTime = other.ModificationDateTime;
			CreationDateTime = other.CreationDateTime;
			Source = other.Source;
			OriginalSilo = other.OriginalSilo;
			OriginalCodesFileDefinition = other.OriginalCodesFileDefinition;
			AutoMergeComment = other.AutoMergeComment;
			AutoSiloComment = other.AutoSiloComment;
			AutoTtypeComment = other.AutoTtypeComment;
			PriceRecordIndex = other.PriceRecordIndex;
			PriceRecord = other.PriceRecord;
			PriceRecordMatchingInformation = other.PriceRecordMatchingInformation;
		}

		/// <summary>
		/// Pads the lists up to the original's length, skips null originals and keeps any extra
		/// entries. Only the labels, groups, modification and per-unit dimension flags are copied.
		/// </summary>
		public void InjectFixedDataFromOriginalDefinition(UnitDefinition originalDefinition) {
			if (originalDefinition == null) return;
			// Because the manufacturer's code definition allows at most the first three
			// for these things we need to add extra ones here so as not to lose any possible settings. 
			while(DoorArrangementPropertyDefinitions.Count < originalDefinition.DoorArrangementPropertyDefinitions.Length) 
				DoorArrangementPropertyDefinitions.Add(new DoorArrangementPropertyDefinition());
			for(var i = 0; i < originalDefinition.DoorArrangementPropertyDefinitions.Length; i++) {
				var definition = DoorArrangementPropertyDefinitions[i];
				var originalUnitDefinition = originalDefinition.DoorArrangementPropertyDefinitions[i];
				if (originalUnitDefinition == null) continue;
				definition.PropertyLabel = originalUnitDefinition.PropertyLabel;
				definition.DoorGroupId = originalUnitDefinition.DoorGroupId;
				definition.DoorPropertyModificationDefinition = originalUnitDefinition.DoorPropertyModificationDefinition;
			}

			while(AppliancePropertyDefinitions.Count < originalDefinition.AppliancePropertyDefinitions.Length) 
				AppliancePropertyDefinitions.Add(new AppliancePropertyDefinition());
			for(var i = 0; i < originalDefinition.AppliancePropertyDefinitions.Length; i++) {
				var definition = AppliancePropertyDefinitions[i];
				var originalUnitDefinition = originalDefinition.AppliancePropertyDefinitions[i];
				if (originalUnitDefinition == null) continue;
				definition.PropertyLabel = originalUnitDefinition.PropertyLabel;
				definition.WidthAsPerUnit = originalUnitDefinition.WidthAsPerUnit;
				definition.DepthAsPerUnit = originalUnitDefinition.DepthAsPerUnit;
				definition.HeightAsPerUnit = originalUnitDefinition.HeightAsPerUnit;
			}
		}

		public bool BuildFromCodeDefinition(string codeDefinition, UnitDefinition[] unitDefinitions, AllApplianceDefinitions applianceDefinitions, DoorArrangementDefinition[] doorArrangementDefinitions, List<string> report) {

			// The regex is having trouble with quotation marks when they're not in neat pairs.
			// As a quick fix we check for even numbers of quotation marks and abort if this is not the case. This does
			// mean that unsatisfactory units will not even be listed in the summary, so sometimes it may be worth
			// checking the codes XML manually at least as a first step.

			if (codeDefinition.Count(c => c == '"') % 2 == 1) {
				Code = codeDefinition.Split(',').FirstOrDefault();
				report.Add(string.Format("ERROR: Unit \"{0}\" [{1}] is invalid because its definition uses an odd number of quotation marks.", string.IsNullOrEmpty(Code) ? "[Unknown]" : Code, UnitSilo.GetSiloString(Silo)));
				return false;
			}

			// Splits on commas outside double quotes: the lookbehind and lookahead each need an
			// even number of quotes on their side. For example, A1,-B2,title="Base, 600",wid=600
			// gives four tokens, and "Base, 600" stays whole.
			var unquotedEquals = new Regex("(?<=^[^\"]*(?:\"[^\"]*\"[^\"]*)*),(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
			var tokens = unquotedEquals.Split(codeDefinition);
			Code = tokens.FirstOrDefault();
			if(tokens.Length < 2) {
				report.Add(string.Format("WARNING: Unit \"{0}\" [{1}] has no properties.", Code ?? "[Unknown]", UnitSilo.GetSiloString(Silo)));
				return false;
			}
			Ttype = tokens[1];
			var tokenOffset = 2;
			// A title record has an empty ttype, or one starting with "title" or "?title" in any
			// case. tokenOffset 1 then makes tokens[1] itself the first property.
			if(string.IsNullOrWhiteSpace(Ttype) || Ttype == "" || Ttype.ToLowerInvariant().StartsWith("title") || Ttype.ToLowerInvariant().StartsWith("?title")) {

				// This is an title. Move tokens by the one, clear ttype, set status. Unfortunately some titles
				// omit the ?title keyword in the ttype part of the record, but we know this is a title because
				// the first property is a quoted string.

				if(Status != UnitStatus.StatusType.Discontinued) Status = UnitStatus.StatusType.Pending;
				Ttype = "";
				TtypeDescription = UnitStatus.GetStatusString(Status);
				tokenOffset = 1;
			} else {
				// A leading '-' turns off choice from a set. GetManufacturersCodeString writes the
				// '-' back whenever AllowChoiceFromSet is not "Yes".
				if(Ttype.StartsWith("-")) Ttype = Ttype.Substring(1);
				else AllowChoiceFromSet = "Yes";
				var ttypeCodeHasError = false;
				var words = Ttype.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if(words.Length >= 2) {
					Ttype = words[0];
					// This is unanchored, so any second word containing s or S followed by a digit
					// enables choice, even after a '-' prefix.
					if(Regex.IsMatch(words[1], @"[sS][0-9]+")) AllowChoiceFromSet = "Yes";
					else {
						report.Add(string.Format("ERROR: Unit \"{0}\" [{1}] has invalid ttype definition \"{2}\".", Code, UnitSilo.GetSiloString(Silo), tokens[1]));
						ttypeCodeHasError = true;
					}
				}
				// SingleOrDefault throws if more than one definition shares this Ttype.
				var unitDefinition = unitDefinitions.SingleOrDefault(def => def.Ttype == Ttype);
				if(unitDefinition == null) {
					if (!ttypeCodeHasError) report.Add(string.Format("WARNING: Unit \"{0}\" [{1}] references invalid unit type \"{2}\".", Code, UnitSilo.GetSiloString(Silo), Ttype));
				} else TtypeDescription = unitDefinition.DescriptionWithoutSet;
			}

			var definition = UnitDefinitionsProcessor.CreateUnitDefinitionFromTokens(
				tokens.Skip(tokenOffset).ToArray(),
				applianceDefinitions,
				doorArrangementDefinitions,
				Code,
				"\"" + Code + "\" [" + UnitSilo.GetSiloString(Silo) + "]",
				"",
				report
			);

			ShowPropertyDialog = definition.ForceShowPropertyDialog ? "Yes" : "No";
			Title = definition.DescriptionWithoutSet;
			InjectFixedDataFromOriginalDefinition(definition);

			// The price data is gotten from the construction of the definition,
			// not from the stream of definitions, so we need this info.
			AppliancePropertyDefinitions.Clear();
			// The record gets copies, not the definition's own instances.
			foreach(var appl in definition.AppliancePropertyDefinitions) AppliancePropertyDefinitions.Add(new AppliancePropertyDefinition(appl));
			DoorArrangementPropertyDefinitions.Clear();
			foreach(var door in definition.DoorArrangementPropertyDefinitions) DoorArrangementPropertyDefinitions.Add(new DoorArrangementPropertyDefinition(door));

			// Collect the properties; we'll deal with them in index order later
			foreach(var prop in definition.AllProperties.Keys) {
				// Doors and appliances were rebuilt just above.
				if(prop == "door" || prop == "appl") continue;
				var propertyDefinitions = definition.AllProperties[prop];
				int definitionIndex;
				for(definitionIndex = 0; definitionIndex < propertyDefinitions.Count; definitionIndex++) {
					var rawProperty = propertyDefinitions[definitionIndex];
					var strippedProperty = UnitDefinitionsProcessor.ParsePropertyPrefix(rawProperty, out var level, out var locked, out var mustHaveValue, out var hidden);
					// With no '=', the key and the value are both the whole stripped text, for
					// example "nshelves 3". The branch below then takes the value from after the
					// property name. With several '=' signs, only the first and last parts are
					// kept.
					var tokenized = strippedProperty.Split('=').Select(element => element.Trim()).ToArray();
					var tokenKey = tokenized.First();
					var tokenValue = tokenized.Last();
					if(tokenKey != prop) {
						// This checks only the length, not that the text starts with prop. A
						// shorter text cannot hold the name plus a value, so it is reported and
						// skipped.
						if(strippedProperty.Length < prop.Length) {
							report.Add(string.Format("ERROR: Unit \"{0}\" [{1}] contains unrecognised property definition \"{2}\"", Code, UnitSilo.GetSiloString(Silo), rawProperty));
							continue;
						}

						// Some specal properties are put together like this;
						// the definition was split before they had been completely parsed. 
						// We need to fix these now so they aren't included in the price code, generic properties, etc.
						// All is not lost - they're still in the rawProperty for reproduction upon export.
						tokenKey = prop;
						tokenValue = strippedProperty.Substring(prop.Length).Trim();
					}

					var isoLowercaseProperty = tokenKey.ToLowerInvariant();
					// Flags a digit followed by three letters where the first letter is not n, r,
					// s or t. "600abc" is flagged and "4then" is not. Title values are exempt.
					if (Regex.IsMatch(tokenValue, "[0-9][a-mo-qu-zA-MO-QU-Z][a-zA-Z][a-zA-Z]") && isoLowercaseProperty != "title")
						report.Add(string.Format("WARNING: Unit \"{0}\" [{1}] contains suspicious property definition \"{2}={3}\"; could be a typing error.", Code, UnitSilo.GetSiloString(Silo), prop, tokenValue));

					switch(isoLowercaseProperty) {
						case "title":
							// Dealt with in definition class
							break;
						case "wid":
							WidthDefinition = tokenValue;
							WidthLevelDefinition = level;
							WidthLockedDefinition = locked;
							WidthMustHaveValueDefinition = mustHaveValue;
							WidthHiddenDefinition = hidden;
							break;
						case "dep":
							DepthDefinition = tokenValue;
							DepthLevelDefinition = level;
							DepthLockedDefinition = locked;
							DepthMustHaveValueDefinition = mustHaveValue;
							DepthHiddenDefinition = hidden;
							break;
						case "hgt":
							HeightDefinition = tokenValue;
							HeightLevelDefinition = level;
							HeightLockedDefinition = locked;
							HeightMustHaveValueDefinition = mustHaveValue;
							HeightHiddenDefinition = hidden;
							break;
						case "nshelves":
							ShelvesDefinition = tokenValue;
							ShelvesLevelDefinition = level;
							ShelvesLockedDefinition = locked;
							ShelvesMustHaveValueDefinition = mustHaveValue;
							ShelvesHiddenDefinition = hidden;
							break;
						case "bool":
							// e.g. bool yes "PLINTH", bool yes off "PELMET"
							var isBool = definition.AttachmentPropertyBoolIndexes.SingleOrDefault(record => record.Value == definitionIndex);
							if(!definition.AttachmentPropertyBoolIndexes.ContainsValue(definitionIndex)) { // the plinth, at index 0, is the default pair too
								var boolOverride = new GenericPropertyOverride(tokenKey, definitionIndex, rawProperty);
								GenericPropertyOverrides.AddOverride(boolOverride);
							}
							else {
								// The greedy pattern removes everything from the first quote to
								// the last, so yes off "PELMET" becomes yes off. "yes" is tested
								// before "no", so that value becomes "Yes". Text containing
								// neither is kept as is.
								var booleanÖhne = Regex.Replace(tokenValue, "\".+\"", "").Trim();
								if(CultureInfo.InvariantCulture.CompareInfo.IndexOf(booleanÖhne, "yes", CompareOptions.IgnoreCase) >= 0) booleanÖhne = "Yes";
								else if(CultureInfo.InvariantCulture.CompareInfo.IndexOf(booleanÖhne, "no", CompareOptions.IgnoreCase) >= 0) booleanÖhne = "No";
								switch(isBool.Key) {
									case UnitDefinition.AttachmentPropertyType.Plinth:
										// Bool attachments take the locked and hidden flags but
										// not the level.
										PlinthDefinition = booleanÖhne;
										PlinthLockedDefinition = locked;
										PlinthHiddenDefinition = hidden;
										break;
									case UnitDefinition.AttachmentPropertyType.Worktop:
										WorktopDefinition = booleanÖhne;
										WorktopLockedDefinition = locked;
										WorktopHiddenDefinition = hidden;
										break;
									case UnitDefinition.AttachmentPropertyType.Pelmet:
										PelmetDefinition = booleanÖhne;
										PelmetLockedDefinition = locked;
										PelmetHiddenDefinition = hidden;
										break;
									case UnitDefinition.AttachmentPropertyType.Cornice:
										CorniceDefinition = booleanÖhne;
										CorniceLockedDefinition = locked;
										CorniceHiddenDefinition = hidden;
										break;
									default:
										throw new ArgumentOutOfRangeException();
								}
							}
							break;
						case "plan":
							PlanDefinition = tokenValue;
							break;
						case "3d":
							ThreeDDefinition = tokenValue;
							break;
						case "attach":
							AttachmentsDefinition = tokenValue;
							break;
						case "dragdrop":
							DragDropDefinition = tokenValue;
							break;
						case "price":

							// If you have access to the pricing DB then the display code definitions
							// need to define a record index to use for this unit. This property
							// will be used in preference to using the legacy code/description/price data
							// that also comes within the definition - if you don't have access to the pricing DB
							// then the legacy data will be parsed into an INonJalnetixPriceDataRecord structure and used
							// for this purpose instead.
							if(tokenValue.StartsWith(":")) {
								// Exactly two space-separated elements are required after the
								// colon, as in ":1 5". Only the first of several '/'-separated
								// indexes is used.
								var elements = tokenValue.Substring(1).Split(' ').Where(arg => arg != string.Empty).ToArray();
								var min = elements.Length == 2;
								if(!min) report.Add(string.Format("ERROR: Unit \"{0}\" [{1}] contains unrecognised pricing definition \"{2}\".", Code, UnitSilo.GetSiloString(Silo), rawProperty));
								else {
									var priceDefinition = elements[1];
									var priceRecordArray = priceDefinition.Split(new[] { '/' });
									if(priceRecordArray.Length > 1) report.Add(string.Format("WARNING: Unit \"{0}\" [{1}] contains {2} pricing record indexes [{3}]; only the first will be used.", Code, UnitSilo.GetSiloString(Silo), priceRecordArray.Length, priceDefinition));
									if(int.TryParse(priceRecordArray.First(), out var priceRecordIndex)) PriceRecordIndex = priceRecordIndex - 1;
									else report.Add(string.Format("ERROR: Unit \"{0}\" [{1}] refers to invalid pricing record index {2}.", Code, UnitSilo.GetSiloString(Silo), priceRecordArray.First()));
								}
							} else {
								// A value without a leading colon leaves PriceRecordIndex
								// unchanged.
								report.Add(string.Format("WARNING: Unit \"{0}\" [{1}] contains pricing definition {2} which will be ignored in favour of attempting to match the code in the actual pricing database (if one exists).", Code, UnitSilo.GetSiloString(Silo), rawProperty));
							}
							break;
						default:
							// The raw text is kept so export can reproduce the property unchanged.
							var generic = new GenericPropertyOverride(tokenKey, definitionIndex, rawProperty);
							GenericPropertyOverrides.AddOverride(generic);
							break;
					}
				}
			}

			// Returns true even when warnings or errors were added to the report; false comes only
			// from the quote-count check and the missing-properties case.
			return true;
		}

		/// <summary>
		/// Element names must match those read in Inflate, including the "AttachementsDefinition"
		/// spelling. Renaming one side stops saved files from loading that field.
		/// </summary>
		public void WriteXml(XmlWriter xmlWriter) {

			// Code definition fields

			xmlWriter.WriteElementString("Reserved", Reserved);
			xmlWriter.WriteElementString("Reserved2", Reserved2);
			xmlWriter.WriteElementString("Code", Code);
			xmlWriter.WriteElementString("Status", UnitStatus.GetStatusString(Status));
			xmlWriter.WriteElementString("Silo", UnitSilo.GetSiloString(Silo));
			xmlWriter.WriteElementString("ShowPropertyDialog", ShowPropertyDialog);
			xmlWriter.WriteElementString("Ttype", Ttype);
			xmlWriter.WriteElementString("TtypeDescription", TtypeDescription);
			xmlWriter.WriteElementString("AllowChoiceFromSet", AllowChoiceFromSet);
			xmlWriter.WriteElementString("Title", Title);
			xmlWriter.WriteElementString("Subtitle", Subtitle);
			xmlWriter.WriteElementString("Categories", CategoriesText);

			xmlWriter.WriteElementString("WidthDefinition", WidthDefinition);
			xmlWriter.WriteElementString("WidthLevelDefinition", WidthLevelDefinition);
			xmlWriter.WriteElementString("WidthLockedDefinition", WidthLockedDefinition);
			xmlWriter.WriteElementString("WidthMustHaveValueDefinition", WidthMustHaveValueDefinition);
			xmlWriter.WriteElementString("WidthHiddenDefinition", WidthHiddenDefinition);
			xmlWriter.WriteElementString("DepthDefinition", DepthDefinition);
			xmlWriter.WriteElementString("DepthLevelDefinition", DepthLevelDefinition);
			xmlWriter.WriteElementString("DepthLockedDefinition", DepthLockedDefinition);
			xmlWriter.WriteElementString("DepthMustHaveValueDefinition", DepthMustHaveValueDefinition);
			xmlWriter.WriteElementString("DepthHiddenDefinition", DepthHiddenDefinition);
			xmlWriter.WriteElementString("HeightDefinition", HeightDefinition);
			xmlWriter.WriteElementString("HeightLevelDefinition", HeightLevelDefinition);
			xmlWriter.WriteElementString("HeightLockedDefinition", HeightLockedDefinition);
			xmlWriter.WriteElementString("HeightMustHaveValueDefinition", HeightMustHaveValueDefinition);
			xmlWriter.WriteElementString("HeightHiddenDefinition", HeightHiddenDefinition);
			xmlWriter.WriteElementString("PlinthDefinition", PlinthDefinition);
			xmlWriter.WriteElementString("PlinthLevelDefinition", PlinthLevelDefinition);
			xmlWriter.WriteElementString("PlinthLockedDefinition", PlinthLockedDefinition);
			xmlWriter.WriteElementString("PlinthHiddenDefinition", PlinthHiddenDefinition);
			xmlWriter.WriteElementString("WorktopDefinition", WorktopDefinition);
			xmlWriter.WriteElementString("WorktopLevelDefinition", WorktopLevelDefinition);
			xmlWriter.WriteElementString("WorktopLockedDefinition", WorktopLockedDefinition);
			xmlWriter.WriteElementString("WorktopHiddenDefinition", WorktopHiddenDefinition);
			xmlWriter.WriteElementString("PelmetDefinition", PelmetDefinition);
			xmlWriter.WriteElementString("PelmetLevelDefinition", PelmetLevelDefinition);
			xmlWriter.WriteElementString("PelmetLockedDefinition", PelmetLockedDefinition);
			xmlWriter.WriteElementString("PelmetHiddenDefinition", PelmetHiddenDefinition);
			xmlWriter.WriteElementString("CorniceDefinition", CorniceDefinition);
			xmlWriter.WriteElementString("CorniceLevelDefinition", CorniceLevelDefinition);
			xmlWriter.WriteElementString("CorniceLockedDefinition", CorniceLockedDefinition);
			xmlWriter.WriteElementString("CorniceHiddenDefinition", CorniceHiddenDefinition);

			foreach(var door in DoorArrangementPropertyDefinitions) {
				xmlWriter.WriteStartElement("DoorArrangement");
				door.WriteXml(xmlWriter);
				xmlWriter.WriteEndElement();
			}

			foreach(var appliance in AppliancePropertyDefinitions) {
				xmlWriter.WriteStartElement("Appliance");
				appliance.WriteXml(xmlWriter);
				xmlWriter.WriteEndElement();
			}

			xmlWriter.WriteStartElement("GenericPropertyOverrides");
			GenericPropertyOverrides.ExportToXml(xmlWriter);
			xmlWriter.WriteEndElement();

			xmlWriter.WriteElementString("FreeTextPropertyDefinitions", FreeTextPropertyDefinitions);
			xmlWriter.WriteElementString("PlanDefinition", PlanDefinition);
			xmlWriter.WriteElementString("ThreeDDefinition", ThreeDDefinition);
			xmlWriter.WriteElementString("AttachementsDefinition", AttachmentsDefinition);
			xmlWriter.WriteElementString("DragDropDefinition", DragDropDefinition);
			xmlWriter.WriteElementString("ShelvesDefinition", ShelvesDefinition);
			xmlWriter.WriteElementString("ShelvesLevelDefinition", ShelvesLevelDefinition);
			xmlWriter.WriteElementString("ShelvesLockedDefinition", ShelvesLockedDefinition);
			xmlWriter.WriteElementString("ShelvesMustHaveValueDefinition", ShelvesMustHaveValueDefinition);
			xmlWriter.WriteElementString("ShelvesHiddenDefinition", ShelvesHiddenDefinition);

			xmlWriter.WriteElementString("UserComment", UserComment);

			xmlWriter.WriteElementString("ModificationDateTime", ModificationDateTime);
			xmlWriter.WriteElementString("CreationDateTime", CreationDateTime);
			xmlWriter.WriteElementString("Source", Source);
			xmlWriter.WriteElementString("OriginalSilo", UnitSilo.GetSiloString(OriginalSilo));
			xmlWriter.WriteElementString("OriginalCodesFileDefinition", OriginalCodesFileDefinition);
			xmlWriter.WriteElementString("AutoMergeComment", AutoMergeComment);
			xmlWriter.WriteElementString("AutoSiloComment", AutoSiloComment);
			xmlWriter.WriteElementString("AutoTtypeComment", AutoTtypeComment);

			xmlWriter.WriteElementString("PriceRecordIndex", PriceRecordIndex.ToString());
			// PriceRecord itself is not written, only its index. Inflate leaves PriceRecord unset.
			xmlWriter.WriteElementString("PriceRecordMatchingInformation", PriceRecordMatchingInformation);
		}

		private static string GetNodeString(XmlNode parentNode, string nodeName) {
			var node = parentNode.SelectSingleNode(nodeName);
			var text = node?.InnerText;
			return text ?? "";
		}

		public void Inflate(XmlNode xmlNode) {

			// Code definition fields

			Reserved = GetNodeString(xmlNode, "Reserved");
			Reserved2 = GetNodeString(xmlNode, "Reserved2");
			Code = GetNodeString(xmlNode, "Code");
			var nStatus = xmlNode.SelectSingleNode("Status");
			// Missing Status, Silo or OriginalSilo elements keep the field's current value.
			// Missing string elements become "", and only ShowPropertyDialog and
			// AllowChoiceFromSet get "No" back.
			if(nStatus != null) Status = UnitStatus.GetStatus(nStatus.InnerText);
			var nSilo = xmlNode.SelectSingleNode("Silo");
			if(nSilo != null) Silo = UnitSilo.GetSilo(nSilo.InnerText);
			ShowPropertyDialog = GetNodeString(xmlNode, "ShowPropertyDialog");
			if(string.IsNullOrEmpty(ShowPropertyDialog)) ShowPropertyDialog = "No";
			Ttype = GetNodeString(xmlNode, "Ttype");
			TtypeDescription = GetNodeString(xmlNode, "TtypeDescription");
			Title = GetNodeString(xmlNode, "Title");
			Subtitle = GetNodeString(xmlNode, "Subtitle");
			CategoriesText = GetNodeString(xmlNode, "Categories");
			AllowChoiceFromSet = GetNodeString(xmlNode, "AllowChoiceFromSet");
			if(string.IsNullOrEmpty(AllowChoiceFromSet)) AllowChoiceFromSet = "No";

			WidthDefinition = GetNodeString(xmlNode, "WidthDefinition");
			WidthLevelDefinition = GetNodeString(xmlNode, "WidthLevelDefinition");
			WidthLockedDefinition = GetNodeString(xmlNode, "WidthLockedDefinition");
			WidthMustHaveValueDefinition = GetNodeString(xmlNode, "WidthMustHaveValueDefinition");
			WidthHiddenDefinition = GetNodeString(xmlNode, "WidthHiddenDefinition");
			DepthDefinition = GetNodeString(xmlNode, "DepthDefinition");
			DepthLevelDefinition = GetNodeString(xmlNode, "DepthLevelDefinition");
			DepthLockedDefinition = GetNodeString(xmlNode, "DepthLockedDefinition");
			DepthMustHaveValueDefinition = GetNodeString(xmlNode, "DepthMustHaveValueDefinition");
			DepthHiddenDefinition = GetNodeString(xmlNode, "DepthHiddenDefinition");
			HeightDefinition = GetNodeString(xmlNode, "HeightDefinition");
			HeightLevelDefinition = GetNodeString(xmlNode, "HeightLevelDefinition");
			HeightLockedDefinition = GetNodeString(xmlNode, "HeightLockedDefinition");
			HeightMustHaveValueDefinition = GetNodeString(xmlNode, "HeightMustHaveValueDefinition");
			HeightHiddenDefinition = GetNodeString(xmlNode, "HeightHiddenDefinition");
			PlinthDefinition = GetNodeString(xmlNode, "PlinthDefinition");
			PlinthLevelDefinition = GetNodeString(xmlNode, "PlinthLevelDefinition");
			PlinthLockedDefinition = GetNodeString(xmlNode, "PlinthLockedDefinition");
			PlinthHiddenDefinition = GetNodeString(xmlNode, "PlinthHiddenDefinition");
			WorktopDefinition = GetNodeString(xmlNode, "WorktopDefinition");
			WorktopLevelDefinition = GetNodeString(xmlNode, "WorktopLevelDefinition");
			WorktopLockedDefinition = GetNodeString(xmlNode, "WorktopLockedDefinition");
			WorktopHiddenDefinition = GetNodeString(xmlNode, "WorktopHiddenDefinition");
			PelmetDefinition = GetNodeString(xmlNode, "PelmetDefinition");
			PelmetLevelDefinition = GetNodeString(xmlNode, "PelmetLevelDefinition");
			PelmetLockedDefinition = GetNodeString(xmlNode, "PelmetLockedDefinition");
			PelmetHiddenDefinition = GetNodeString(xmlNode, "PelmetHiddenDefinition");
			CorniceDefinition = GetNodeString(xmlNode, "CorniceDefinition");
			CorniceLevelDefinition = GetNodeString(xmlNode, "CorniceLevelDefinition");
			CorniceLockedDefinition = GetNodeString(xmlNode, "CorniceLockedDefinition");
			CorniceHiddenDefinition = GetNodeString(xmlNode, "CorniceHiddenDefinition");

			DoorArrangementPropertyDefinitions.Clear();
			var nDoors = xmlNode.SelectNodes("DoorArrangement");
			if(nDoors != null) {
				foreach(XmlNode nDoor in nDoors) {
					var definition = new DoorArrangementPropertyDefinition();
					definition.Inflate(nDoor);
					DoorArrangementPropertyDefinitions.Add(definition);
				}
			}

			// Old versions of the catalogue editor allowed for only one of these per unit. There were also some
			// unspecified bugs in there which were solved by using a new 'DoorArrangementPropertyDefinition' class
			// (which has replaced DoorPropertyDefinition). However, legacy versions of the Catalogue Editor still
			// exist so so we need to accomodate them properly.

			// Just in case a unit has some door arrangements expressed in both ways, read the old style
			// and add it to the list. Attempting to just this one the new way could conceivably mean some data was lost, although that should have been impossible really. 

			var oldStyleDefinition = EDIGraphImportExport.Helpers.XmlDocumentExtensions.GetNodeText(xmlNode, "DoorArrangementId", null);
			if(!string.IsNullOrEmpty(oldStyleDefinition)) {
				// Hinging and frame default to Omit when their elements are absent.
				var doorHingingString = Doors.DoorHinging.DoorHingingType.Omit;
				var nDoorHinging = xmlNode.SelectSingleNode("DoorHinging");
				if(nDoorHinging != null) doorHingingString = Doors.DoorHinging.GetDoorHinging(nDoorHinging.InnerText);
				var doorFrameTypeString = Doors.DoorFrame.DoorFrameType.Omit;
				var nDoorFrame = xmlNode.SelectSingleNode("DoorFrame");
				if(nDoorFrame != null) doorFrameTypeString = Doors.DoorFrame.GetDoorFrame(nDoorFrame.InnerText);
				var doorLevel = GetNodeString(xmlNode, "DoorLevelDefinition");
				var doorLocked = GetNodeString(xmlNode, "DoorLockedDefinition");
				var doorMustHaveValue = GetNodeString(xmlNode, "DoorMustHaveValueDefinition");
				var doorHidden = GetNodeString(xmlNode, "DoorHiddenDefinition");
				var newStyleOldDefinition = new DoorArrangementPropertyDefinition {
					LevelDefinition = doorLevel,
					LockedDefinition = doorLocked,
					MustHaveValueDefinition = doorMustHaveValue,
					HiddenDefinition = doorHidden,
					DoorArrangementId = oldStyleDefinition,
					DoorHingingType = doorHingingString,
					DoorFrameType = doorFrameTypeString
				};
				DoorArrangementPropertyDefinitions.Add(newStyleOldDefinition);
			}

			AppliancePropertyDefinitions.Clear();
			var nAppliances = xmlNode.SelectNodes("Appliance");
			if(nAppliances != null) {
				foreach(XmlNode nAppliance in nAppliances) {
					var definition = new AppliancePropertyDefinition();
					definition.Inflate(nAppliance);
					AppliancePropertyDefinitions.Add(definition);
				}
			}

			GenericPropertyOverrides = new GenericPropertyOverrides();
			var nGeneric = xmlNode.SelectSingleNode("GenericPropertyOverrides");
			if(nGeneric != null) GenericPropertyOverrides.ImportFromXml(nGeneric);

			FreeTextPropertyDefinitions = GetNodeString(xmlNode, "FreeTextPropertyDefinitions");
			PlanDefinition = GetNodeString(xmlNode, "PlanDefinition");
			ThreeDDefinition = GetNodeString(xmlNode, "ThreeDDefinition");
			AttachmentsDefinition = GetNodeString(xmlNode, "AttachementsDefinition");
			DragDropDefinition = GetNodeString(xmlNode, "DragDropDefinition");
			ShelvesDefinition = GetNodeString(xmlNode, "ShelvesDefinition");
			ShelvesLevelDefinition = GetNodeString(xmlNode, "ShelvesLevelDefinition");
			ShelvesLockedDefinition = GetNodeString(xmlNode, "ShelvesLockedDefinition");
			ShelvesMustHaveValueDefinition = GetNodeString(xmlNode, "ShelvesMustHaveValueDefinition");
			ShelvesHiddenDefinition = GetNodeString(xmlNode, "ShelvesHiddenDefinition");

			UserComment = GetNodeString(xmlNode, "UserComment");

			ModificationDateTime = GetNodeString(xmlNode, "ModificationDateTime");
			CreationDateTime = GetNodeString(xmlNode, "CreationDateTime");
			Source = GetNodeString(xmlNode, "Source");
			var nOriginalSilo = xmlNode.SelectSingleNode("OriginalSilo");
			if(nOriginalSilo != null) OriginalSilo = UnitSilo.GetSilo(nOriginalSilo.InnerText);
			OriginalCodesFileDefinition = GetNodeString(xmlNode, "OriginalCodesFileDefinition");
			AutoMergeComment = GetNodeString(xmlNode, "AutoMergeComment");
			AutoSiloComment = GetNodeString(xmlNode, "AutoSiloComment");
			AutoTtypeComment = GetNodeString(xmlNode, "AutoTtypeComment");
			// An absent or -1 PriceRecordIndex falls back to the older PriceRecord element.
			PriceRecordIndex = EDIGraphImportExport.Helpers.XmlDocumentExtensions.GetNodeInt(xmlNode, "PriceRecordIndex", -1);
			if(PriceRecordIndex == -1) {
				var priceRecordNumber = GetNodeString(xmlNode, "PriceRecord");
				// int.TryParse writes 0 into the field when it fails, so the else branch is needed
				// to put back -1. The legacy PriceRecord element is one-based, so "5" becomes 4.
				if(int.TryParse(priceRecordNumber, out PriceRecordIndex)) PriceRecordIndex--;
				else PriceRecordIndex = -1;
			}
			PriceRecordMatchingInformation = GetNodeString(xmlNode, "PriceRecordMatchingInformation");
		}

		/// <summary>
		/// Btype wins over Wtype, and with neither the silo and ttype are left as they were. Zero
		/// dimensions leave the definitions unchanged.
		/// </summary>
		public void BuildFromNonJalnetixRecord(INonJalnetixPriceDataRecord nonJalnetixRecord) {

			Reserved = nonJalnetixRecord.Reserved;
			Reserved2 = nonJalnetixRecord.Reserved2;

			if(!string.IsNullOrWhiteSpace(nonJalnetixRecord.Btype)) {
				Silo = UnitSilo.SiloType.BaseUnits;
				Ttype = nonJalnetixRecord.Btype;
			} else if(!string.IsNullOrWhiteSpace(nonJalnetixRecord.Wtype)) {
				Silo = UnitSilo.SiloType.WallUnits;
				Ttype = nonJalnetixRecord.Wtype;
			}

			Code = nonJalnetixRecord.Code;
			Title = nonJalnetixRecord.Description1;
			Subtitle = nonJalnetixRecord.Description2;

			if(nonJalnetixRecord.Width != 0) WidthDefinition = nonJalnetixRecord.Width.ToString();
			if(nonJalnetixRecord.Depth != 0) DepthDefinition = nonJalnetixRecord.Depth.ToString();
			if(nonJalnetixRecord.Height != 0) HeightDefinition = nonJalnetixRecord.Height.ToString();
		}

		public void GuessAndAssignSilo(AutoFillConfigurationData autoFillConfigurationData) {

			// This is a rare case. Need to guess the silo.
			string goodBaseMatch = null;
			string goodWallMatch = null;
			int baseMatchIndex = -1;
			int wallMatchIndex = -1;

			// Takes the first keyword in list order that matches, not the one that is earliest in
			// the title. With no match or an empty list, the index stays -1.
			foreach(var keyWordBase in autoFillConfigurationData.BaseUnitKeyWords) {
				baseMatchIndex = FindStringInString(keyWordBase, Title);
				if(baseMatchIndex == -1) {
					continue;
				} else {
					goodBaseMatch = keyWordBase;
					break;
				}
			}

			foreach(var keyWordWall in autoFillConfigurationData.WallUnitKeyWords) {
				wallMatchIndex = FindStringInString(keyWordWall, Title);
				if(wallMatchIndex == -1) {
					continue;
				} else {
					goodWallMatch = keyWordWall;
					break;
				}
			}

			if(baseMatchIndex == -1 && wallMatchIndex == -1) {
				// This record will be marked as undefined silo.
				return;
			} else if(wallMatchIndex == -1) {
				Silo = UnitSilo.SiloType.BaseUnits;
				AutoSiloComment = "Matched \"" + goodBaseMatch + "\" from Base Units";
			} else if(baseMatchIndex == -1) {
				Silo = UnitSilo.SiloType.WallUnits;
				AutoSiloComment = "Matched \"" + goodWallMatch + "\" from Wall Units";
			} else if(baseMatchIndex < wallMatchIndex) {
				Silo = UnitSilo.SiloType.BaseUnits;
				AutoSiloComment = "Matched \"" + goodBaseMatch + "\" from Base Units before \"" + goodWallMatch + "\" from Wall Units";
			} else {
				Silo = UnitSilo.SiloType.WallUnits;
				AutoSiloComment = "Matched \"" + goodWallMatch + "\" from Wall Units before \"" + goodBaseMatch + "\" from Base Units";
			}
		}

		/// <summary>
		/// Matches a whole word or phrase, ignoring case. It returns 0 for an equal or leading
		/// match. For a middle match it returns the index of the space before the word, so "Tall
		/// wall unit" with "wall" gives 4. For a trailing match it returns the word's start, so
		/// "Base corner" with "corner" gives 5.
		/// </summary>
		private static int FindStringInString(string subStringCandidate, string mainString) {
			if(mainString.Equals(subStringCandidate, StringComparison.InvariantCultureIgnoreCase) ||
				mainString.StartsWith(subStringCandidate + " ", StringComparison.InvariantCultureIgnoreCase))
				return 0;
			var mid = mainString.IndexOf(" " + subStringCandidate + " ", StringComparison.InvariantCultureIgnoreCase);
			if(mid != -1) return mid;
			if(mainString.EndsWith(" " + subStringCandidate, StringComparison.InvariantCultureIgnoreCase)) return mainString.Length - subStringCandidate.Length;
			return -1;
		}

		/// <summary>
		/// Scores every ttype definition against the title, returns the highest scorer with its
		/// score, and records every tied ttype in AutoTtypeComment.
		/// </summary>
		public Tuple<UnitDefinition, double> GetBestTtype(AutoFillConfigurationData autoFillConfigurationData, UnitDefinition[] ttypeDefinitions) {

			// This function takes the title of the code definition and works out which
			// of the ttypes available in the Ttype code file best matches
			// The best match will be the one that scores highest when scanned against the auto-fill
			// keyword and replacement text XML settings files.

			// Store ttypes and scores in here
			var definitionScores = new Dictionary<Units.UnitDefinition, double>(ttypeDefinitions.Length);

			// List of all words in our title, before any of the processing done below
			var titleWordsLowerCase = autoFillConfigurationData.PrepareDefinitionForAutoFillComparison(Title);

			// The result for each ttype definition will be based on the number of titles in here that match...
			var titleKeyPhrases = autoFillConfigurationData.FindKeyPhrases(titleWordsLowerCase);

			// All words used to denote the standard title from the Ttype file, so that we can work out
			// which words in the split-up Title do not fall into this category. 
			var commonTtypeKeyWords = autoFillConfigurationData.TtypeKeyWordsLowerCase.Where(word => titleWordsLowerCase.Contains(word)).ToArray();

			// Bonus for being near the start of code definition; a match close to the start counts for more
			double maxDifferenceWordsCount = 20;
			// With the default of 20 and a significance of 1, this factor is 20.
			var differenceFactor = maxDifferenceWordsCount * autoFillConfigurationData.SignificanceOfKeyPhrasesBeingNearStart;

			foreach(var ttypeDefinition in ttypeDefinitions) {

				// A loose assertion: the ttype definitions are actually based on the final titles after all transformations, but we
				// want to see how well our split title words relate to the mismatch between the replaced ttype definitions
				// and the title before replacements. I.e. if we have the phrase "unit cabinet" turned into "unit base cabinet" in the ttype
				// definition, then this part of the table will be "unit base cabinet" and our original title will be just "unit cabinet" or
				// "unit cabinet simmer stand" or other such. 

				// First check the key phrases
				var matchingKeyPhrases = titleKeyPhrases.Keys.Intersect(ttypeDefinition.KeyPhrases.Keys).ToArray();
				double keyPhrasesScore = 0;
				foreach(var keyPhrase in matchingKeyPhrases) {

					// The number of words in the Ttype definition minus the number of words in the Nth occurrence
					// of the key phrase in the ttype definition i.e how close we are to the start (zero if found first)
					var differenceD = ttypeDefinition.DescriptionWordsLowerCase.Length - ttypeDefinition.KeyPhrases[keyPhrase];

					// The number of words in our title (portion under consideration) minus the number of words in the Nth occurrence
					// of the key phrase in our work (i.e. how close we are to the start, zero if found first)
					var differenceT = titleWordsLowerCase.Length - titleKeyPhrases[keyPhrase];

					// Normalise the difference. It doesn't matter much what the measure is as long as its consistent between calculations.
					// We will use ratios, i.e. [0,1] for each calculation and combine with weightings later. 
					double normalisedDifferenceD = (double)differenceD / ttypeDefinition.DescriptionWordsLowerCase.Length;
					double normalisedDifferenceT = (double)differenceT / titleWordsLowerCase.Length;

					// Differences are inverted by the exponent; if the average is zero it's nigh on the best.
					double powerFactor = (normalisedDifferenceD + normalisedDifferenceT) / 2.0;
					// The (int) cast applies to Math.Pow before the division. With
					// differenceFactor 20, powerFactor 1 gives 20/20 = 1, 0.5 gives 4/20 = 0.2,
					// and 0 gives 1/20 = 0.05. A significance of zero makes this 0/0, which is
					// NaN.
					var differenceScore = (int)Math.Pow(differenceFactor, powerFactor) / differenceFactor;

					// The score for this phrase, alone, is the score for being near the start of the titles
					// if they match. 
					keyPhrasesScore += differenceScore;
				}

				// Next check the key words (i.e. not part of a phrase)
				var matchingKeyWords = commonTtypeKeyWords.Intersect(ttypeDefinition.KeyWords).ToArray();

				// List the keywords from our title that are not present in the definition description
				var nonMatchingKeyWordsInTitle = new HashSet<string>(commonTtypeKeyWords);
				// After this, the set holds keywords found on only one side: in the title but not
				// the definition, or the reverse.
				nonMatchingKeyWordsInTitle.SymmetricExceptWith(ttypeDefinition.KeyWords);

				// Keyword count
				var matchingKeyWordsCount = matchingKeyWords.Length;
				var nonMatchingKeyWordsCountTitle = nonMatchingKeyWordsInTitle.Count;

				// Next, how many words are in a sequence (in the ttype description) that match the title
				// sequence. I.e. "unit base cabinets interior" will score lower vs. "unit cabinets base interior"
				// than "base unit interior cabinets" (whereas before doing this work it would have been the
				// other way round. 
				var positions = new List<int>();
				// Tracks runs of title words that appear in consecutive positions of the
				// description, using each word's first match. A backward jump closes the run, an
				// adjacent position extends it, and a forward gap does neither. "cabinet base"
				// against "base cabinet" gives runs [1,1], while "base unit cabinet" against
				// itself gives [3].
				int lastPosition = -2, sequenceLength = 1;
				var intersectingWords = new HashSet<string>();
				foreach(var singleWordFromTitle in titleWordsLowerCase) {
					for(var i = 0; i < ttypeDefinition.DescriptionWordsLowerCase.Length; i++) {
						var singleWordFromDefinition = ttypeDefinition.DescriptionWordsLowerCase[i];
						if(singleWordFromTitle != singleWordFromDefinition) continue;
						if(!autoFillConfigurationData.TtypeKeyWordsLowerCase.Contains(singleWordFromTitle))
							intersectingWords.Add(singleWordFromTitle);
						if(i < lastPosition) {
							if(sequenceLength > 0) {
								positions.Add(sequenceLength);
								sequenceLength = 1;
							}
						} else {
							if(i == lastPosition + 1) sequenceLength++;
						}
						lastPosition = i;
						break;
					}
				}
				if(lastPosition != -2) positions.Add(sequenceLength);
				var sequenceCount = positions.Count;
				var maxSequenceLength = sequenceCount == 0 ? 0 : positions.Max();
				// Counts runs longer than two words.
				var seqOverOne = positions.Count(length => length > 2);
				// This counts shared non-keyword words, unlike matchingKeyWordsCount above.
				var matchingKeyWordCount = intersectingWords.Count;

				// How many words in definitionDescription are not in titleWords (score negatively, or not keywords at all anyway)
				// Don't count anything from the exclusion list e.g. if exclusion list contains
				// "undersink" and "undersink" appears then the count for unmatched ordinary words
				// should be two less. 
				var unmatchedWordCount = ttypeDefinition.DescriptionWordsLowerCase.Union(titleWordsLowerCase)
					.Except(intersectingWords)
					.Except(commonTtypeKeyWords)
					.Count();

				// Finally calculate an overall score
				var totalScore = keyPhrasesScore * autoFillConfigurationData.SignificanceOfMatchingKeyPhrases
								+ maxSequenceLength * autoFillConfigurationData.SignificanceOfNumWordsInBestMatchingPhrase
								+ seqOverOne * autoFillConfigurationData.SignificanceOfNumMatchingPhrasesOverTwoWords
								+ matchingKeyWordsCount * autoFillConfigurationData.SignificanceOfNumMatchingKeyWords
								+ matchingKeyWordCount * autoFillConfigurationData.SignificanceOfNumOrdinaryMatches
								- nonMatchingKeyWordsCountTitle * autoFillConfigurationData.SignificanceOfNumMismatchingKeyWords
								- unmatchedWordCount * autoFillConfigurationData.SignificanceOfNumUnmatchedOrdinaryWords
								- ttypeDefinition.RogueWords.Length * autoFillConfigurationData.SignificanceOfNumMatchingRogueWords;

				definitionScores.Add(ttypeDefinition, totalScore);
			}

			// Equal scores, by exact double equality, share one group. ToLookup keeps input order,
			// so a tie picks the earliest entry in ttypeDefinitions. An empty ttypeDefinitions
			// makes First throw.
			var sortedTtypes = definitionScores.ToLookup(score => score.Value).OrderByDescending(score => score.Key);
			var best = sortedTtypes.First();
			var bestScore = best.Key;
			var scoreReport = new StringBuilder(string.Format("The following ttypes scored {0:N3}: ", bestScore));
			scoreReport.Append(string.Join(", ", best.Select(item => item.Key)));
			AutoTtypeComment = scoreReport.ToString();
			var chosenTtype = best.First().Key;
			return new Tuple<UnitDefinition, double>(chosenTtype, bestScore);
		}

		/// <summary>
		/// Gives CODE,[-]TTYPE,[?]title="…" followed by the properties. For example, A1 / B2 with
		/// no choice and the dialog shown gives A1,-B2,?title="Base 600". BuildFromCodeDefinition
		/// reads this layout back.
		/// </summary>
		internal string GetManufacturersCodeString(UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, bool includePriceProperty) {

			var sb = new StringBuilder();
			sb.Append(Code + ",");
			if(AllowChoiceFromSet != "Yes") sb.Append("-");
			sb.Append(Ttype + ",");
			if(ShowPropertyDialog == "Yes") sb.Append("?");
			sb.Append("title=\"" + Title + "\"");
			sb.Append(GetPropertyOverridesDefinition(baseUnitDefinitions, wallUnitDefinitions, includePriceProperty));
			return sb.ToString();
		}

		/// <summary>
		/// For each fixed property, a generic override at index 0 takes precedence over the field.
		/// </summary>
		public string GetPropertyOverridesDefinition(UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, bool includePriceProperty) {

			// Get the gerneric string

			var sb = new StringBuilder();

			var genericWidthOverride = GenericPropertyOverrides.GetPropertyIndexOverride("wid", 0);
			if(genericWidthOverride != null) sb.Append(", " + genericWidthOverride);
			else if(!string.IsNullOrEmpty(WidthDefinition)) {
				var level = UnitDefinitionsProcessor.GetPropertyPrefix(WidthLevelDefinition, WidthLockedDefinition, WidthMustHaveValueDefinition, WidthHiddenDefinition);
				sb.Append(", " + level + "wid=" + WidthDefinition);
			}

			var genericDepthOverride = GenericPropertyOverrides.GetPropertyIndexOverride("dep", 0);
			if(genericDepthOverride != null) sb.Append(", " + genericDepthOverride);
			else if(!string.IsNullOrEmpty(DepthDefinition)) {
				var level = UnitDefinitionsProcessor.GetPropertyPrefix(DepthLevelDefinition, DepthLockedDefinition, DepthMustHaveValueDefinition, DepthHiddenDefinition);
				sb.Append(", " + level + "dep=" + DepthDefinition);
			}

			var genericHeightOverride = GenericPropertyOverrides.GetPropertyIndexOverride("hgt", 0);
			if(genericHeightOverride != null) sb.Append(", " + genericHeightOverride);
			else if(!string.IsNullOrEmpty(HeightDefinition)) {
				var level = UnitDefinitionsProcessor.GetPropertyPrefix(HeightLevelDefinition, HeightLockedDefinition, HeightMustHaveValueDefinition, HeightHiddenDefinition);
				sb.Append(", " + level + "hgt=" + HeightDefinition);
			}

			// Bool, door, appliance and generic properties are written only when the silo is
			// known.
			if(Silo != UnitSilo.SiloType.Undefined) {
				var unitDefinitions = Silo == UnitSilo.SiloType.BaseUnits ? baseUnitDefinitions : wallUnitDefinitions;

				var boolProperties = UnitDefinitionsProcessor.WriteBooleanProperties(this, unitDefinitions);
				if(!string.IsNullOrEmpty(boolProperties)) sb.Append(", " + boolProperties);

				// Doors and appliances properties are items in the definitions, so we don't need to do all this...
				var doorProperties = UnitDefinitionsProcessor.WriteDoorArrangementProperties(this, unitDefinitions);
				if(!string.IsNullOrEmpty(doorProperties)) sb.Append(", " + doorProperties);

				var applianceProperties = UnitDefinitionsProcessor.WriteApplianceProperties(this, unitDefinitions);
				if(!string.IsNullOrEmpty(applianceProperties)) sb.Append(", " + applianceProperties);

				var genericProperties = UnitDefinitionsProcessor.WriteGenericProperties(this, unitDefinitions, new[] { "bool", "door", "appl" });
				if(!string.IsNullOrEmpty(genericProperties)) sb.Append(", " + genericProperties);

			}

			if(!string.IsNullOrEmpty(FreeTextPropertyDefinitions)) sb.Append(", " + FreeTextPropertyDefinitions);

			var genericShelvesOverride = GenericPropertyOverrides.GetPropertyIndexOverride("nshelves", 0);
			if(genericShelvesOverride != null) sb.Append(", " + genericShelvesOverride);
			else if(!string.IsNullOrEmpty(ShelvesDefinition)) {
				var level = UnitDefinitionsProcessor.GetPropertyPrefix(ShelvesLevelDefinition, ShelvesLockedDefinition, ShelvesMustHaveValueDefinition, ShelvesHiddenDefinition);
				// nshelves is written with a space, not '='. The parser takes the value from after
				// the property name.
				sb.Append(", " + level + "nshelves " + ShelvesDefinition);
			}

			var genericPlanOverride = GenericPropertyOverrides.GetPropertyIndexOverride("plan", 0);
			if(genericPlanOverride != null) sb.Append(", " + genericPlanOverride);
			else if(!string.IsNullOrEmpty(PlanDefinition)) sb.Append(", plan " + PlanDefinition);

			var generic3DOverride = GenericPropertyOverrides.GetPropertyIndexOverride("3d", 0);
			if(generic3DOverride != null) sb.Append(", " + generic3DOverride);
			else if(!string.IsNullOrEmpty(ThreeDDefinition)) sb.Append(", 3d " + ThreeDDefinition);

			var genericAttachmentsOverride = GenericPropertyOverrides.GetPropertyIndexOverride("attach", 0);
			if(genericAttachmentsOverride != null) sb.Append(", " + genericAttachmentsOverride);
			else if(!string.IsNullOrEmpty(AttachmentsDefinition)) sb.Append(", attach " + AttachmentsDefinition);

			var genericDragDropOverride = GenericPropertyOverrides.GetPropertyIndexOverride("dragdrop", 0);
			if(genericDragDropOverride != null) sb.Append(", " + genericDragDropOverride);
			else if(!string.IsNullOrEmpty(DragDropDefinition)) sb.Append(", dragdrop " + DragDropDefinition);

			// A PriceRecordIndex of -1 is written as "price :1 0".
			if(includePriceProperty) sb.Append(string.Format(", price :1 {0}", PriceRecordIndex + 1));

			return sb.ToString();
		}

		/// <summary>
		/// Moves door and appliance generic overrides into the typed lists and returns true if any
		/// moved. Parse errors are reported, but the parsed result still replaces the existing
		/// entry.
		/// </summary>
		public bool AbsorbGenericProperties(DoorArrangementDefinition[] doorArrangementDefinitions,
			AllApplianceDefinitions applianceDefinitions, List<string> report) {
			var changed = false;

			var doorPropertyIndexes = GenericPropertyOverrides.GetPropertyIndexes("door");
			foreach(var index in doorPropertyIndexes) {
				// An index beyond the list stops the loop, so that index and any later ones stay
				// as generic overrides.
				if(DoorArrangementPropertyDefinitions.Count <= index) {
					report.Add(string.Format("Unit {0} in Silo {1} only has {2} door arrangement(s) but the generics have {3}.",
						Code, UnitSilo.GetSiloString(Silo), DoorArrangementPropertyDefinitions.Count, doorPropertyIndexes.Last()));
					break;
				}
				var rawDefinition = GenericPropertyOverrides.GetPropertyIndexOverride("door", index);
				var newProperty = new DoorArrangementPropertyDefinition();
				var message = new List<string>();
				newProperty.Parse(rawDefinition, doorArrangementDefinitions, message);
				if(message.Any()) {
					report.Add(string.Format("ERROR: Unit {0} in Silo {1} has a faulty definition for generic door arrangement {2}: {3}", Code, UnitSilo.GetSiloString(Silo), index + 1, rawDefinition));
					report.AddRange(message.Select(line => "    " + line));
				}
				var existing = DoorArrangementPropertyDefinitions[index];
				if(existing.DoorArrangementId != null) {
					report.Add(string.Format("Unit {0} in Silo {1} already had an override for door arrangement {2}: \"{3}\" but the generic definition has overwritten it: \"{4}\".", 
						Code, UnitSilo.GetSiloString(Silo), index + 1, existing.GetDefinition(), rawDefinition));
				}
				existing.CopyFrom(newProperty);
				GenericPropertyOverrides.Remove("door", index);
				changed = true;
			}

			var applianePropertyIndexes = GenericPropertyOverrides.GetPropertyIndexes("appl");
			foreach(var index in applianePropertyIndexes) {
				if(AppliancePropertyDefinitions.Count <= index) {
					report.Add(string.Format("Unit {0} in Silo {1} only has {2} appliance(s) but the generics have {3}.",
						Code, UnitSilo.GetSiloString(Silo), AppliancePropertyDefinitions.Count, applianePropertyIndexes.Last()));
					break;
				}
				var rawDefinition = GenericPropertyOverrides.GetPropertyIndexOverride("appl", index);
				var newProperty = new AppliancePropertyDefinition();
				var message = new List<string>();
				newProperty.Parse(rawDefinition, applianceDefinitions, message);
				if(message.Any()) {
					report.Add(string.Format("ERROR: Unit {0} in Silo {1} has a faulty definition for generic appliance {2}: {3}", Code, UnitSilo.GetSiloString(Silo), index + 1, rawDefinition));
					report.AddRange(message.Select(line => "    " + line));
				}
				var existing = AppliancePropertyDefinitions[index];
				if(existing.ApplianceId != null) {
					report.Add(string.Format("Unit {0} in Silo {1} already had an override for appliance {2}: \"{3}\" but the generic definition has overwritten it: \"{4}\".", 
						Code, UnitSilo.GetSiloString(Silo), index + 1, existing.GetDefinition(), rawDefinition));
				}
				existing.CopyFrom(newProperty);
				GenericPropertyOverrides.Remove("appl", index);
				changed = true;
			}

			return changed;
		}

		/// <summary>
		/// A HashSet keeps each custom definition once, even if several arrangements share it.
		/// </summary>
		public DoorArrangementDefinition[] GetCustomDoorArrangementDefinitions() {
			var customDefinitions = new HashSet<DoorArrangementDefinition>();
			foreach(var door in DoorArrangementPropertyDefinitions) {
				var def = door.DoorArrangementDefinition;
				if(def == null || !def.IsCustom) continue;
				customDefinitions.Add(door.DoorArrangementDefinition);
			}
			return customDefinitions.ToArray();
		}

		/// <summary>
		/// Gives "[Status] Code - Title [B]". An Active status omits the tag, and an unlisted silo
		/// throws.
		/// </summary>
		public override string ToString() {
			var errorString = new StringBuilder();
			if(Status != UnitStatus.StatusType.Active) errorString.Append("[" + UnitStatus.GetStatusString(Status) + "] ");
			errorString.Append(Code);
			errorString.Append(" - ");
			errorString.Append(Title);
			errorString.Append(" ");
			switch(Silo) {
				case UnitSilo.SiloType.BaseUnits:
					errorString.Append("[B]");
					break;
				case UnitSilo.SiloType.WallUnits:
					errorString.Append("[W]");
					break;
				case UnitSilo.SiloType.Undefined:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			return errorString.ToString();
		}
	}
}
