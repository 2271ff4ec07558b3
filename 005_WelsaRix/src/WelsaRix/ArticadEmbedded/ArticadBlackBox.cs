/*
 * Wraps a native room-design engine and its managed helper libraries in one object that loads an
 * assembly, launches the engine on a background task, and routes later calls to it. The
 * constructor loads the localised-strings assembly from its own folder and records failures.
 * LaunchArticadAsync then starts AsyncLaunchArticad, which wires callbacks, creates the catalogue
 * and materials managers and starts the engine; a continuation runs the callbacks queued by
 * WhenInitialised. Every launch step appends problems to one shared report, which GetLaunchReport
 * drains after the launch task ends. Operation methods catch native failures and pass them to
 * OopsArticadHasDied, which clears the launch task so the guarded methods stop calling in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ArticadInterop;
using CatalogueBasedPricing.PublicAccess;
using LocalisedStrings;
using Materials_Library;
using CatalogueBasedPricing.Utilities;

namespace WelsaRix.ArticadEmbedded {
    /// <summary>
    /// Represents and wraps an instance of the ArtiCAD API
    /// Even if the API can handle multiple simultaneous instances are implied it is not a good idea.
    /// Therefore, this class should implemented as a singleton and only be accessible from a singleton class.
    /// </summary>
    internal class ArticadBlackBox {
        /// <summary>
        /// Holds the continuation task, not the launch task itself, so it only completes after the
        /// queued post-initialisation callbacks have run. OopsArticadHasDied sets it back to null.
        /// </summary>
        private Task _launchTask;
        private CataloguePricingInteropManager _cataloguePricingManager;
        private MaterialsInteropManager _materialsManager;
        private ManagedAPI _nativeToManagedApi;
        private LocalisedStringsApi _localisedStringsApi;
        /// <summary>
        /// Shared by the constructor, the launch thread and GetLaunchReport. Writers on the launch
        /// path and GetLaunchReport lock on this list.
        /// </summary>
        private readonly List<string> _launchReport = new List<string>();
        private readonly IntPtr _articadHostHandle;
        private readonly Form _welsaRixForm;
        private readonly Action<string> _onSuddenDeath;
        /// <summary>
        /// Maps each queued post-initialisation check to the handler called when that check returns
        /// false. Keys are delegates, so queuing the same method on the same target again replaces
        /// its failure handler instead of adding a second entry.
        /// </summary>
        private readonly Dictionary<Func<bool>, Func<DialogResult>> PostInitialisationMethodsWithOnFailureMethods = new Dictionary<Func<bool>, Func<DialogResult>>();

        /// <summary>
        /// Does not throw on a load problem. It reports it twice: in errorMsg for the caller, and
        /// in the launch report for GetLaunchReport.
        /// </summary>
        public ArticadBlackBox(IWin32Window articadHost, Form welsaRixForm, Action<string> suddenDeath, out string errorMsg) {
            errorMsg = string.Empty;
            _articadHostHandle = articadHost.Handle;
            _welsaRixForm = welsaRixForm;
            _onSuddenDeath = suddenDeath;
            // Load assemblies by location relative to this main ArtiCAD .Net wrapper assembly
            const string localisedStringsFilename = "LocalisedStrings.dll";
            // CodeBase is a file URI, so it is converted to a plain path before the folder can be
            // taken from it.
            var pathFlattenedOutUripath = Assembly.GetExecutingAssembly().CodeBase;
            var uriBuilder = new UriBuilder(pathFlattenedOutUripath);
            // UriBuilder.Path keeps percent-escapes, so a folder name with a space arrives as %20
            // and must be unescaped to match the file system.
            var path = Uri.UnescapeDataString(uriBuilder.Path);
            var directory = Path.GetDirectoryName(path);
            // GetDirectoryName returns null for a root path, which leaves no folder to look in.
            if (directory == null) {
                errorMsg = "Could not obtain folder of ArtiCAD main assembly \"" + pathFlattenedOutUripath + "\"";
                _launchReport.Add(errorMsg);
            } else {
                var locationGuided1 = Path.Combine(directory, localisedStringsFilename);
                try {
                    // Loads by absolute path so the strings library sits beside this assembly
                    // whatever the process's working folder is.
                    Assembly.LoadFile(locationGuided1);
                } catch (Exception exception) {
                    errorMsg = "Could not load " + localisedStringsFilename + " assembly: \"" + exception.Message + "\"";
                    _launchReport.Add(errorMsg);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as the background work is scheduled, not when the engine is
        /// running. Success or failure of the launch itself shows later, through IsInitialised and
        /// GetLaunchReport.
        /// </summary>
        public bool LaunchArticadAsync() {
            try {
                // Runs on the caller's thread before any background work. If it fails, no task is
                // created, so IsInitialised stays false.
                ArtiCADInterop.InitializeArticadDLL();
            } catch (Exception e) {
                lock (_launchReport) {
                    _launchReport.Add("Could not initialise ArtiCAD main app.dll: " + e.Message);
                }
                return false;
            }
            try {
                // _articadHostHandle is captured.
                // Move Articad onto a background thread, since it assumes this when operating, and can cause graphic glitches
                // on the main thread and messes with DirectX.
                _launchTask = Task.Run(() => AsyncLaunchArticad(_articadHostHandle)).ContinueWith(ArticadPostInitialisation);
            } catch (Exception e) {
                lock (_launchReport) {
                    _launchReport.Add("Could not launch ArtiCAD main app.dll initialisation background task: " + e.Message);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on a pool thread after the launch task. It calls each queued check in turn and
        /// invokes the matching failure handler only when the check returns false; the DialogResult
        /// returned is ignored. Entries stay in the dictionary afterwards.
        /// </summary>
        private void ArticadPostInitialisation(Task obj) {
            // The same lock as WhenInitialised, so a registration cannot change the dictionary
            // while it is being enumerated here.
            lock (PostInitialisationMethodsWithOnFailureMethods) {
                foreach (var keyValuePair in PostInitialisationMethodsWithOnFailureMethods) {
                    var postInitialisationMethod = keyValuePair.Key;
                    var onFailureMethod = keyValuePair.Value;
                    if (!postInitialisationMethod.Invoke()) {
                        onFailureMethod.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// True once the continuation has finished, including when it faulted. A completed state
        /// therefore means the launch attempt is over, not that it succeeded. Before
        /// LaunchArticadAsync, after a failed launch call, or after OopsArticadHasDied, the null
        /// task gives false.
        /// </summary>
        public bool IsInitialised() {
            return _launchTask?.IsCompleted ?? false;
        }

        /// <summary>
        /// Nulling the task makes IsInitialised false, so the guarded methods return early and
        /// GetLaunchReport no longer waits. The owner's callback is optional.
        /// </summary>
        private void OopsArticadHasDied(String cause) {
            // called when an exception has been thrown when calling ArticadInterop.ArtiCADInterop
            // - not thread-safe - cancel the ArticadInterop.ArtiCADInterop object
            _launchTask = null;
            // tell the owner that ArtiCAD has failed - avoid a crash
            _onSuddenDeath?.Invoke(cause);
        }

        /// <summary>
        /// Each message is returned once: the report is copied and cleared under the lock, so a
        /// second call returns only messages added since.
        /// </summary>
        public string[] GetLaunchReport() {
            // blocks
            _launchTask?.Wait();
            string[] localLaunchReport;
            lock (_launchReport) {
                localLaunchReport = _launchReport.ToArray();
                _launchReport.Clear();
            }
            return localLaunchReport;
        }

        /// <summary>
        /// Lets catch blocks in the method see corrupted-state exceptions, such as access
        /// violations raised inside native code, under the .NET Framework exception policy. The
        /// same attribute is used on each native-calling method below.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void ChangeToRoomSystem(int roomSystemIndex) {
            try {
                ArticadInterop.ArtiCADInterop.ChangeRoomSystem(roomSystemIndex);
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
            }
        }

        /// <summary>
        /// Throws rather than returning a default, so callers must wait for IsInitialised to be
        /// true.
        /// </summary>
        public string GetRoomWorkingDirectory() {
            if (!IsInitialised()) throw new InvalidOperationException("ArticadClackBox.GetRoomWorkingDirectory() called before initialisation complete.");
            return ArticadInterop.ArtiCADInterop.RoomWorkingDirectory();
        }

        [HandleProcessCorruptedStateExceptions]
        public void UnloadTemporaryCustomDoorArrangements(string filePath) {
            // Does nothing before initialisation or after OopsArticadHasDied.
            if (!IsInitialised()) return;
            try {
                WelsaRixArticadInterop.UnloadTemporaryCustomDoorArrangements(filePath);
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public string SelectOrCustomiseDoorArrangement(int unitTtype, int roomLayer, string propertyOverrides, int doorArrangementIndex, string customDoorArrangementFilePath) {
            if (!IsInitialised()) return null;
            // The native side fills this buffer and is told the same 65536 capacity, so the
            // returned text cannot exceed that many characters.
            var doorArrangementData = new StringBuilder(65536);
            try {
                WelsaRixArticadInterop.SelectOrCreateDoorArrangement(unitTtype, roomLayer, propertyOverrides, doorArrangementIndex, doorArrangementData, 65536, customDoorArrangementFilePath);
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
                return "-4";
            }
            return doorArrangementData.ToString();
        }

        [HandleProcessCorruptedStateExceptions]
        public bool InstallApplianceManufacturer(string applianceFilePath) {
            // The file name without folder or extension becomes the title. For example
            // "C:\data\Ovens.xml" gives "Ovens".
            var title = Path.GetFileNameWithoutExtension(applianceFilePath);
            try {
                return WelsaRixArticadInterop.LoadApplianceManufacturer(title, applianceFilePath);
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
                return false;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public bool InstallApplianceManufacturerData(string title, string data) {
            try {
                var tempXmlFilename = Path.GetTempFileName();
                File.WriteAllText(tempXmlFilename, data);
                // An exception from writing the temporary file lands in the same catch as a native
                // failure, so it also triggers OopsArticadHasDied.
                var result = WelsaRixArticadInterop.LoadApplianceManufacturer(title, tempXmlFilename);
                File.Delete(tempXmlFilename);
                return result;
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
                return false;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public bool SelectDoorManufacturerAndRange() {
            try {
                return WelsaRixArticadInterop.SelectDoorManufacturerAndRange();
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
                return false;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public bool ShowUnitPropertiesDialog() {
            try {
                return WelsaRixArticadInterop.ShowUnitPropertiesDialog();
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns whatever handle the native drawing gives. IntPtr.Zero is returned when the call
        /// threw, so callers should check for zero before using it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public IntPtr DrawCustomObjectPlanAsBitmap(int width, int height) {
            try {
                return WelsaRixArticadInterop.DrawCustomObjectPlanAsBitmap(width, height);
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
                return IntPtr.Zero;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public void SetCustomObject(string code, int id, int roomLayer, string propertyOverridesDefinition) {
            try {
                WelsaRixArticadInterop.SetCustomObject(code, id, roomLayer, propertyOverridesDefinition);
            } catch (Exception e) {
                OopsArticadHasDied(e.Message);
            }
        }

        /// <summary>
        /// Only tears down preview windows when the launch task has completed, so a call during
        /// launch or after OopsArticadHasDied does nothing.
        /// </summary>
        public void CloseDown() {
            if (!IsInitialised()) return;
            ArticadInterop.ArtiCADInterop.CleanupPreviewWindows();
        }

        /// <summary>
        /// Runs on the pool thread. The order matters: room data and strings come first, then the
        /// callback table, then the two managers with their pointers handed to native code, and
        /// only then engine startup. An early return after a licensing or manager failure also
        /// skips the message box at the end, leaving the messages for GetLaunchReport only.
        /// </summary>
        private void AsyncLaunchArticad(IntPtr hostControlHandle) {
            // Launch. Does not block. Reporting=internal only
            // - to obtain report information, use GetLaunchReport() after IsInitialised() is true.
            // initialise base data
            ArticadInterop.ArtiCADInterop.InitRoomSystemData();
            // setup strings stuff
            try {
                // Only a missing native DLL is handled here. It shows a message box on this
                // background thread and the launch continues without localised strings.
                _localisedStringsApi = StringLocaliser.GetLocalisedStringsApi();
                ArticadInterop.ArtiCADInterop.SetLocalisedStringsAPI(_localisedStringsApi);
                StringLocaliser.SetupEnglishStringsToIndexLookupDictionary();
            } catch (DllNotFoundException dllNotFoundException) {
                MessageBox.Show("Could not access text strings: " + dllNotFoundException.Message);
            }
            // Passes the system tool-window caption height so the native side can lay out its tool
            // windows to match.
            ArticadInterop.ArtiCADInterop.SetToolCaptionHeight(SystemInformation.ToolWindowCaptionHeight);
            // native-managed interoperability setup
            try {
                #region AssignAPI
                // Each callback the native side may invoke is pointed at a handler whose signature
                // matches it, so many callbacks share one handler. The delegates made here stay
                // reachable through this field.
                _nativeToManagedApi.Started = ManagedAppTrigger;
                _nativeToManagedApi.Launched = ManagedAppTrigger;
                _nativeToManagedApi.PingIP = ManagedAppTrigger4;
                _nativeToManagedApi.HammondsProcess = ManagedAppTrigger9;
                _nativeToManagedApi.ExternalMessage_SendMessage = ManagedAppTrigger5;
                _nativeToManagedApi.SynchronizeLicenseCache = ManagedAppTrigger6;
                _nativeToManagedApi.PostFile = ManagedAppTrigger7;
                _nativeToManagedApi.IsConnectionAvailable = ManagedAppTrigger10;
                _nativeToManagedApi.ExtendMonthlyRental = ManagedAppTrigger12;
                _nativeToManagedApi.CheckInC2V = ManagedAppTrigger13;
                _nativeToManagedApi.FocusKeyboardEntryWindow = ManagedAppTrigger14;
                _nativeToManagedApi.DeliberateFocusKeyboardEntryWindow = ManagedAppTrigger14;
                _nativeToManagedApi.SetLayerText = ManagedAppTrigger27;
                _nativeToManagedApi.SetPreviousText = ManagedAppTrigger27;
                _nativeToManagedApi.SetNextText = ManagedAppTrigger27;
                _nativeToManagedApi.SetCurrentText = ManagedAppTrigger27;
                _nativeToManagedApi.MakeCurrentUnitText = ManagedAppTrigger16;
                _nativeToManagedApi.SetStatusText = ManagedAppTrigger15;
                _nativeToManagedApi.SetStatusMeasurementText = ManagedAppTrigger15;
                _nativeToManagedApi.SetStatusMeasurementText2 = ManagedAppTrigger27;
                _nativeToManagedApi.SetStatusCustomWorktopDeltaText = ManagedAppTrigger15;
                _nativeToManagedApi.ModeChange = ManagedAppTrigger20;
                _nativeToManagedApi.ToggleMenuOption = ManagedAppTrigger20;
                _nativeToManagedApi.ToggleOrderDirect = ManagedAppTrigger2;
                _nativeToManagedApi.ToggleLegacyPricingMenu = ManagedAppTrigger2;
                _nativeToManagedApi.ToggleWizardMenu = ManagedAppTrigger2;
                _nativeToManagedApi.ToggleButtonsExport = ManagedAppTrigger2;
                _nativeToManagedApi.ToggleResetRenderingSystem = ManagedAppTrigger2;
                _nativeToManagedApi.ToggleGraniteReportMenuOption = ManagedAppTrigger2;
                _nativeToManagedApi.TogglePanoramic = ManagedAppTrigger2;
                _nativeToManagedApi.ToggleXMLImportExport = ManagedAppTrigger2;
                _nativeToManagedApi.SetIsCameraListWindowShown = ManagedAppTrigger2;
                _nativeToManagedApi.CheckMeasurement = ManagedAppTrigger2;
                _nativeToManagedApi.RevertMenu = ManagedAppTrigger14;
                _nativeToManagedApi.RequestForLicensing = ManagedAppTrigger11;
                _nativeToManagedApi.AddMenuItem = ManagedAppTrigger17;
                _nativeToManagedApi.AddUtilitiesButton = ManagedAppTrigger23;
                _nativeToManagedApi.AddPageLayoutButton = ManagedAppTrigger23;
                _nativeToManagedApi.AddReportPricingButton = ManagedAppTrigger23;
                _nativeToManagedApi.AddSketchRenderingStyle = ManagedAppTrigger15;
                _nativeToManagedApi.AddRedwaySketchRenderingStyle = ManagedAppTrigger15;
                _nativeToManagedApi.UploadPanorama = ManagedAppTrigger40;
                _nativeToManagedApi.ChangedRoomSystem = ManagedAppTrigger14;
                _nativeToManagedApi.AllowGrabOutline = ManagedAppTrigger14;
                _nativeToManagedApi.RenderingNotify = ManagedAppTrigger;
                _nativeToManagedApi.SetFOVSlider = ManagedAppTrigger24;
                _nativeToManagedApi.SetClippingPlaneSlider = ManagedAppTrigger24;
                _nativeToManagedApi.GetAttachmentsNumToShow = ManagedAppTrigger19;
                _nativeToManagedApi.IsLiteRestrictingSetNumber = ManagedAppTrigger20;
                _nativeToManagedApi.IsLiteRestrictingID = ManagedAppTrigger20;
                _nativeToManagedApi.DecryptString = ManagedAppTrigger21;
                _nativeToManagedApi.LayerChangeNotify = ManagedAppTrigger;
                _nativeToManagedApi.InitialiseLiveTagsControl = ManagedAppTrigger5;
                _nativeToManagedApi.AllowLiveTagsControlSelectionsButtons = ManagedAppTrigger2;
                _nativeToManagedApi.NotifyLiveTagsControlOfRoomObjectsChange = ManagedAppTrigger5;
                _nativeToManagedApi.NotifyLiveTagsControlOfActiveTagsChange = ManagedAppTrigger5;
                _nativeToManagedApi.SetRenderTypes = ManagedAppTrigger20;
                _nativeToManagedApi.ClearUtilitiesWindow = ManagedAppTrigger14;
                _nativeToManagedApi.ClearReportPricingButtons = ManagedAppTrigger14;
                _nativeToManagedApi.ClearPageLayoutButtons = ManagedAppTrigger14;
                _nativeToManagedApi.EnableChangeMaterial = ManagedAppTrigger;
                _nativeToManagedApi.GenericOperation = ManagedAppTrigger20;
                _nativeToManagedApi.GetGUID = ManagedAppTrigger16;
                _nativeToManagedApi.GetMachineName = ManagedAppTrigger16;
                _nativeToManagedApi.UpdateRecentFiles = ManagedAppTrigger27;
                _nativeToManagedApi.UpdateWindowTitle = ManagedAppTrigger14;
                _nativeToManagedApi.EnableCWTStartNewButton = ManagedAppTrigger2;
                _nativeToManagedApi.UpdateProgress = ManagedAppTrigger10;
                _nativeToManagedApi.LoadPlan = ManagedAppTrigger26;
                _nativeToManagedApi.SetMainWindowEnabled = ManagedAppTrigger2;
                _nativeToManagedApi.FTPSTransferFile = ManagedAppTrigger32;
                _nativeToManagedApi.AddPackage = ManagedAppTrigger4;
                _nativeToManagedApi.RemovePackage = ManagedAppTrigger4;
                _nativeToManagedApi.AddDocument = ManagedAppTrigger31;
                _nativeToManagedApi.AddSigner = ManagedAppTrigger28;
                _nativeToManagedApi.AddSignatureCaptureStamp = ManagedAppTrigger29;
                _nativeToManagedApi.AddFullNameStamp = ManagedAppTrigger30;
                _nativeToManagedApi.AddSigningDateStamp = ManagedAppTrigger30;
                _nativeToManagedApi.SendPackage = ManagedAppTrigger33;
                _nativeToManagedApi.SetLIVE = ManagedAppTrigger14;
                _nativeToManagedApi.SetDEV = ManagedAppTrigger14;
                _nativeToManagedApi.SetAPIKey = ManagedAppTrigger4;
                _nativeToManagedApi.OpenConnection = ManagedAppTrigger33;
                _nativeToManagedApi.CloseConnection = ManagedAppTrigger4;
                _nativeToManagedApi.RunUpdateQuery = ManagedAppTrigger38;
                _nativeToManagedApi.RunSelectQuery = ManagedAppTrigger41;
                _nativeToManagedApi.SetPanoramicStatusText = ManagedAppTrigger39;
                _nativeToManagedApi.ConvertImage = ManagedAppTrigger42;
                _nativeToManagedApi.IsDesignerNotesWindowCreated = ManagedAppTrigger8;
                _nativeToManagedApi.CreateDesignerNotesWindow = ManagedAppTrigger14;
                _nativeToManagedApi.ShowDesignerNotesWindow = ManagedAppTrigger14;
                _nativeToManagedApi.CloseDesignerNotesWindow = ManagedAppTrigger14;
                _nativeToManagedApi.GetDesignerNotesText = ManagedAppTrigger46;
                _nativeToManagedApi.SetDesignerNotesText = ManagedAppTrigger27;
                _nativeToManagedApi.SetDesignerNotesWindowPositionAndSize = ManagedAppTrigger44;
                _nativeToManagedApi.GetDesignerNotesWindowPositionAndSize = ManagedAppTrigger45;
                _nativeToManagedApi.UTF8PostSimplified = ManagedAppTrigger47;
                _nativeToManagedApi.UTF8GetSimplified = ManagedAppTrigger48;
                _nativeToManagedApi.CreateDirectory = ManagedAppTrigger26;
                _nativeToManagedApi.SelectCatalogues = ManagedAppTrigger14;
                _nativeToManagedApi.UTF8HTTPRequest = ManagedAppTrigger49;
                _nativeToManagedApi.GetMainWindowHWnd = ManagedAppTrigger50;
                _nativeToManagedApi.HTMLView = ManagedAppTrigger33;
                _nativeToManagedApi.HTMLViewNavigate = ManagedAppTrigger33;
                #endregion
                // instantiate ArtiQuote catalogue access interop
                try {
                    // Must exist before the engine starts, since its pointer is handed to native
                    // code below.
                    _cataloguePricingManager = new CataloguePricingInteropManager();
                    // check that it's working:
                    if (_cataloguePricingManager.ProcessRemoteMessage("<Request><Command>Test</Command></Request>").Contains("Unlicensed")) {
                        lock (_launchReport) {
                            _launchReport.Add("JALNETIX Reader reports system unlicensed.");
                        }
                        return; // <<<<<< Cancel upon error
                    }
                } catch (Exception exception) {
                    lock (_launchReport) {
                        _launchReport.Add("Could not initialise JALNETIX data handler: " + exception.Message);
                    }
                    return; // <<<<<< Cancel on error
                }
                // instantiate ArtiQuote materials pricing and product details access interop

                var objtrans = GCHandle.Alloc(_cataloguePricingManager);
                // This integer form of the handle is what native code stores.
                var intptr = GCHandle.ToIntPtr(objtrans);
                ArticadInterop.ArtiCADInterop.SetJalnetixManager(intptr);

                try {
                    // Checked the same way as the catalogue manager; an "Unlicensed" reply or an
                    // exception ends the launch here.
                    _materialsManager = new MaterialsInteropManager();
                    // check that it's working:
                    if (_materialsManager.ProcessRemoteMessage("<Request><Command>Test</Command></Request>").Contains("Unlicensed")) {
                        lock (_launchReport) {
                            _launchReport.Add("Materials Manager reports system unlicensed.");
                        }
                        return; // <<<<<< Cancel on error
                    }
                } catch (Exception exception) {
                    lock (_launchReport) {
                        _launchReport.Add("Could not initialise Materials Manager: " + exception.Message);
                    }
                    return; // <<<<<< Cancel on error
                }
                objtrans = GCHandle.Alloc(_materialsManager);
                intptr = GCHandle.ToIntPtr(objtrans);
                ArticadInterop.ArtiCADInterop.SetMaterialsManager(intptr);
                // because of mutual dependency
                _cataloguePricingManager.Init(_materialsManager);
                try {
                    string[] args = null;
                    // Null arguments with a count of 0. The callback table and the host window
                    // handle let the engine draw into the embedding control and call back into
                    // this class.
                    ArticadInterop.ArtiCADInterop.StartupArticad(
                        args,
                        0,
                        50,
                        0,
                        0,
                        0,
                        _nativeToManagedApi,
                        hostControlHandle);
                    // Called straight after startup inside the same try, so it is skipped if
                    // startup throws.
                    ArticadInterop.ArtiCADInterop.SetupStuffPostMainWindowShown();
                } catch (Exception exception) {
                    lock (_launchReport) {
                        _launchReport.Add("Could not initialise ArtiCAD: " + exception.Message);
                    }
                }
            } catch (Exception exception) {
                lock (_launchReport) {
                    _launchReport.Add("Could not launch ArtiCAD: " + exception.Message);
                }
            }
            // Reached only when no early return happened. Any collected messages are shown
            // together through the form's ThreadSafe helper, with the report still locked, and are
            // not cleared, so GetLaunchReport returns them too.
            lock (_launchReport) {
                if (!_launchReport.Any()) return;
                _welsaRixForm.ThreadSafe(() => MessageBox.Show(string.Join(Environment.NewLine, _launchReport), @"Problems Launching ArtiCAD", MessageBoxButtons.OK, MessageBoxIcon.Hand));
            }
        }

        /// <summary>
        /// If the launch is already over, the check runs at once on the caller's thread; otherwise
        /// it is queued for the continuation. Because IsInitialised is also true after a failed
        /// launch, the check should test the state it needs itself.
        /// </summary>
        public void WhenInitialised(Func<bool> postInitialisationMethod, Func<DialogResult> onFailureMethod) {
            lock (PostInitialisationMethodsWithOnFailureMethods) {
                if (IsInitialised()) {
                    if (!postInitialisationMethod.Invoke()) onFailureMethod.Invoke();
                } else {
                    PostInitialisationMethodsWithOnFailureMethods[postInitialisationMethod] = onFailureMethod;
                }
            }
        }

        /// <summary>
        /// The handlers from here on give fixed answers. Void handlers do nothing, bool handlers
        /// return false, string handlers return an empty string, number and pointer handlers return
        /// zero. Native calls bound to them therefore get those answers.
        /// </summary>
        public void ManagedAppTrigger(int a) {
        }

        /// <summary>
        /// U1 marshals the bool as one byte, matching a native one-byte bool rather than the
        /// default four-byte Windows BOOL.
        /// </summary>
        public void ManagedAppTrigger2([MarshalAs(UnmanagedType.U1)] bool a) {
        }

        public bool ManagedAppTrigger4(string a) {
            return false;
        }

        public void ManagedAppTrigger5(string a) {
        }

        public bool ManagedAppTrigger6(string a, string b, string c, [MarshalAs(UnmanagedType.U1)] bool d) {
            return false;
        }

        public string ManagedAppTrigger7(string a, string b, string c) {
            return "";
        }

        public bool ManagedAppTrigger8() {
            return false;
        }

        /// <summary>
        /// Returns a zero pointer whatever its nine arguments are.
        /// </summary>
        public IntPtr ManagedAppTrigger9(IntPtr a, int b, int c, int d, int e, int f, int g, int h, int i) {
            return new IntPtr(0);
        }

        public bool ManagedAppTrigger10(string a, int b) {
            return false;
        }

        public bool ManagedAppTrigger11(string a, string b, string c) {
            return false;
        }

        public string ManagedAppTrigger12(string a, string b) {
            return "";
        }

        public int ManagedAppTrigger13(string a) {
            return 0;
        }

        public void ManagedAppTrigger14() {
        }

        public void ManagedAppTrigger15(string a) {
        }

        public string ManagedAppTrigger16() {
            return "";
        }

        public bool ManagedAppTrigger17(int a, string b, int c) {
            return false;
        }

        public void ManagedAppTrigger18(int a, [MarshalAs(UnmanagedType.U1)] bool b) {
        }

        public int ManagedAppTrigger19(int a) {
            return 0;
        }

        public bool ManagedAppTrigger20(int a, int b) {
            return false;
        }

        public string ManagedAppTrigger21(string a) {
            return "";
        }

        public IntPtr ManagedAppTrigger22(string a) {
            return new IntPtr(0);
        }

        public bool ManagedAppTrigger23(string a, int b, string c) {
            return false;
        }

        public void ManagedAppTrigger24(float a) {
        }

        public string ManagedAppTrigger25(int a, string b) {
            return "";
        }

        /// <summary>
        /// LPWStr marshals the string as a null-terminated UTF-16 pointer.
        /// </summary>
        public bool ManagedAppTrigger26([MarshalAs(UnmanagedType.LPWStr)] string a) {
            return false;
        }

        public void ManagedAppTrigger27([MarshalAs(UnmanagedType.LPWStr)] string a) {
        }

        public bool ManagedAppTrigger28(string a, string b, string c, string d, string e, string f) {
            return false;
        }

        public bool ManagedAppTrigger29(string a, string b, string c, string d, string e, int f, int g, int h, int i, int j, int k) {
            return false;
        }

        public bool ManagedAppTrigger30(string a, string b, string c, string d, int e, int f, int g, int h, int i, int k) {
            return false;
        }

        public bool ManagedAppTrigger31(string a, string b, string c, string d) {
            return false;
        }

        public bool ManagedAppTrigger32(string a, string b, string c, string d, string e, string f, string g) {
            return false;
        }

        public bool ManagedAppTrigger33(string a, string b) {
            return false;
        }

        public string ManagedAppTrigger34(int i, string a) {
            return "";
        }

        /// <summary>
        /// The return value is marshalled as a UTF-16 string pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public string ManagedAppTrigger35([MarshalAs(UnmanagedType.LPWStr)] string a) {
            return "";
        }

        public bool ManagedAppTrigger37(string a, bool b) {
            return false;
        }

        public int ManagedAppTrigger38(string a, string b) {
            return 0;
        }

        public bool ManagedAppTrigger39(string a, int progress, string b, string c) {
            return false;
        }

        public bool ManagedAppTrigger40(string a, string b, [MarshalAs(UnmanagedType.U1)] bool c) {
            return false;
        }

        public int ManagedAppTrigger41(string a, string b, string c) {
            return 0;
        }

        public bool ManagedAppTrigger42(string a, string b, int c, int d) {
            return false;
        }

        public int ManagedAppTrigger43() {
            return 0;
        }

        public void ManagedAppTrigger44(double a, double b, double c, double d) {
        }

        /// <summary>
        /// The four values are passed by reference and are not written here, so the native caller
        /// keeps whatever values it passed in.
        /// </summary>
        public void ManagedAppTrigger45(ref double a, ref double b, ref double c, ref double d) {
        }

        [return: MarshalAs(UnmanagedType.LPWStr)]
        public string ManagedAppTrigger46() {
            return "";
        }

        /// <summary>
        /// The bool is marshalled as one byte, and the result goes back as a UTF-16 string pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public string ManagedAppTrigger47(string a, string b, string c, string d, [MarshalAs(UnmanagedType.U1)] bool bBasicAuthEnabled, string szUserName, string szPassword) {
            return "";
        }

        [return: MarshalAs(UnmanagedType.LPWStr)]
        public string ManagedAppTrigger48(string a, [MarshalAs(UnmanagedType.U1)] bool bBasicAuthEnabled, string szUserName, string szPassword) {
            return "";
        }

        [return: MarshalAs(UnmanagedType.LPWStr)]
        public string ManagedAppTrigger49(string szVerb, string szUrl, string sHeaders, string szUserName, string szPassword) {
            return "";
        }

        /// <summary>
        /// A zero handle is returned where a window handle is requested.
        /// </summary>
        public IntPtr ManagedAppTrigger50() {
            return new IntPtr(0);
        }
    }
}
