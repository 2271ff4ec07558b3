namespace WelsaRix.Properties {


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AbbreivationDefinitions {
            get {
                return ((string)(this["AbbreivationDefinitions"]));
            }
            set {
                this["AbbreivationDefinitions"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoBackupActive {
            get {
                return ((bool)(this["AutoBackupActive"]));
            }
            set {
                this["AutoBackupActive"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AutoBackupFileName {
            get {
                return ((string)(this["AutoBackupFileName"]));
            }
            set {
                this["AutoBackupFileName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int AutoBackupInterval {
            get {
                return ((int)(this["AutoBackupInterval"]));
            }
            set {
                this["AutoBackupInterval"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("base|floor|drawer|sink|larder|tall|corner")]
        public string BaseUnitKeyWords {
            get {
                return ((string)(this["BaseUnitKeyWords"]));
            }
            set {
                this["BaseUnitKeyWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("wall|bridging|top box|dresser")]
        public string WallUnitKeyWords {
            get {
                return ((string)(this["WallUnitKeyWords"]));
            }
            set {
                this["WallUnitKeyWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TtypeKeyPhrases {
            get {
                return ((string)(this["TtypeKeyPhrases"]));
            }
            set {
                this["TtypeKeyPhrases"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("door|doors|drawer|drawers|corner|open|glazed|sink|oven|housing|larder|end|blind")]
        public string TtypeKeyWords {
            get {
                return ((string)(this["TtypeKeyWords"]));
            }
            set {
                this["TtypeKeyWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("and|with|of|the|a|to|for|unit|units|cabinet")]
        public string InsignificantWords {
            get {
                return ((string)(this["InsignificantWords"]));
            }
            set {
                this["InsignificantWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mm|cm|x")]
        public string InsignificantWordsPreceededByNumbers {
            get {
                return ((string)(this["InsignificantWordsPreceededByNumbers"]));
            }
            set {
                this["InsignificantWordsPreceededByNumbers"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RogueWords {
            get {
                return ((string)(this["RogueWords"]));
            }
            set {
                this["RogueWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double PotentialMatchAcceptanceThreshold {
            get {
                return ((double)(this["PotentialMatchAcceptanceThreshold"]));
            }
            set {
                this["PotentialMatchAcceptanceThreshold"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfMatchingKeyPhrases {
            get {
                return ((double)(this["SignificanceOfMatchingKeyPhrases"]));
            }
            set {
                this["SignificanceOfMatchingKeyPhrases"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfKeyPhrasesBeingNearStart {
            get {
                return ((double)(this["SignificanceOfKeyPhrasesBeingNearStart"]));
            }
            set {
                this["SignificanceOfKeyPhrasesBeingNearStart"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfNumWordsInBestMatchingPhrase {
            get {
                return ((double)(this["SignificanceOfNumWordsInBestMatchingPhrase"]));
            }
            set {
                this["SignificanceOfNumWordsInBestMatchingPhrase"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfNumMatchingPhrasesOverTwoWords {
            get {
                return ((double)(this["SignificanceOfNumMatchingPhrasesOverTwoWords"]));
            }
            set {
                this["SignificanceOfNumMatchingPhrasesOverTwoWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfNumMatchingKeyWords {
            get {
                return ((double)(this["SignificanceOfNumMatchingKeyWords"]));
            }
            set {
                this["SignificanceOfNumMatchingKeyWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfNumOrdinaryMatches {
            get {
                return ((double)(this["SignificanceOfNumOrdinaryMatches"]));
            }
            set {
                this["SignificanceOfNumOrdinaryMatches"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfNumMismatchingKeyWords {
            get {
                return ((double)(this["SignificanceOfNumMismatchingKeyWords"]));
            }
            set {
                this["SignificanceOfNumMismatchingKeyWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfNumUnmatchedOrdinaryWords {
            get {
                return ((double)(this["SignificanceOfNumUnmatchedOrdinaryWords"]));
            }
            set {
                this["SignificanceOfNumUnmatchedOrdinaryWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double SignificanceOfNumMatchingRogueWords {
            get {
                return ((double)(this["SignificanceOfNumMatchingRogueWords"]));
            }
            set {
                this["SignificanceOfNumMatchingRogueWords"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColumnSelectionsProfiles {
            get {
                return ((string)(this["ColumnSelectionsProfiles"]));
            }
            set {
                this["ColumnSelectionsProfiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastColumnSelectionsProfile {
            get {
                return ((string)(this["LastColumnSelectionsProfile"]));
            }
            set {
                this["LastColumnSelectionsProfile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DisplayedCells")]
        public global::System.Windows.Forms.DataGridViewAutoSizeColumnMode GridColumnAutoSizeMode {
            get {
                return ((global::System.Windows.Forms.DataGridViewAutoSizeColumnMode)(this["GridColumnAutoSizeMode"]));
            }
            set {
                this["GridColumnAutoSizeMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int GridColumnMinimumWidth {
            get {
                return ((int)(this["GridColumnMinimumWidth"]));
            }
            set {
                this["GridColumnMinimumWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int ControlsFromPreviewSplitterDistanceHorizontal {
            get {
                return ((int)(this["ControlsFromPreviewSplitterDistanceHorizontal"]));
            }
            set {
                this["ControlsFromPreviewSplitterDistanceHorizontal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int ControlsFromPreviewSplitterDistanceVertical {
            get {
                return ((int)(this["ControlsFromPreviewSplitterDistanceVertical"]));
            }
            set {
                this["ControlsFromPreviewSplitterDistanceVertical"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int LeftFromRightSplitterDistance {
            get {
                return ((int)(this["LeftFromRightSplitterDistance"]));
            }
            set {
                this["LeftFromRightSplitterDistance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int TopFromBottomSplitterDistance {
            get {
                return ((int)(this["TopFromBottomSplitterDistance"]));
            }
            set {
                this["TopFromBottomSplitterDistance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int UpdateControlsEtcSplitterDistanceHorizontal {
            get {
                return ((int)(this["UpdateControlsEtcSplitterDistanceHorizontal"]));
            }
            set {
                this["UpdateControlsEtcSplitterDistanceHorizontal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int UpdateControlsEtcSplitterDistanceVertical {
            get {
                return ((int)(this["UpdateControlsEtcSplitterDistanceVertical"]));
            }
            set {
                this["UpdateControlsEtcSplitterDistanceVertical"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseHorizontalConfiguration {
            get {
                return ((bool)(this["UseHorizontalConfiguration"]));
            }
            set {
                this["UseHorizontalConfiguration"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Filters {
            get {
                return ((string)(this["Filters"]));
            }
            set {
                this["Filters"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SaveFiltersInProject {
            get {
                return ((bool)(this["SaveFiltersInProject"]));
            }
            set {
                this["SaveFiltersInProject"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IncludePriceProperty {
            get {
                return ((bool)(this["IncludePriceProperty"]));
            }
            set {
                this["IncludePriceProperty"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InternalCustomDoorArrangementFileName {
            get {
                return ((string)(this["InternalCustomDoorArrangementFileName"]));
            }
            set {
                this["InternalCustomDoorArrangementFileName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastApplianceDefinitionsFile {
            get {
                return ((string)(this["LastApplianceDefinitionsFile"]));
            }
            set {
                this["LastApplianceDefinitionsFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastApplianceGroupsFile {
            get {
                return ((string)(this["LastApplianceGroupsFile"]));
            }
            set {
                this["LastApplianceGroupsFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastAutoSettingsFile {
            get {
                return ((string)(this["LastAutoSettingsFile"]));
            }
            set {
                this["LastAutoSettingsFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastBaseUnitFile {
            get {
                return ((string)(this["LastBaseUnitFile"]));
            }
            set {
                this["LastBaseUnitFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastWallUnitFile {
            get {
                return ((string)(this["LastWallUnitFile"]));
            }
            set {
                this["LastWallUnitFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUserBaseUnitFile {
            get {
                return ((string)(this["LastUserBaseUnitFile"]));
            }
            set {
                this["LastUserBaseUnitFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUserWallUnitFile {
            get {
                return ((string)(this["LastUserWallUnitFile"]));
            }
            set {
                this["LastUserWallUnitFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastDoorArrangementFile {
            get {
                return ((string)(this["LastDoorArrangementFile"]));
            }
            set {
                this["LastDoorArrangementFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastManufacturersCodesProjectFile {
            get {
                return ((string)(this["LastManufacturersCodesProjectFile"]));
            }
            set {
                this["LastManufacturersCodesProjectFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font DefaultFont {
            get {
                return ((global::System.Drawing.Font)(this["DefaultFont"]));
            }
            set {
                this["DefaultFont"] = value;
            }
        }
    }
}
