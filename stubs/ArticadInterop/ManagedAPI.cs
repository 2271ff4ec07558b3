// Stands in for the ArtiCAD CAD system's managed API (ArticadInterop.dll): the table of
// callbacks through which the native ArtiCAD application talks back to its host program.
using System;
using System.Runtime.InteropServices;

namespace ArticadInterop
{
    public delegate void ManagedCallback1(int a);
    public delegate void ManagedCallback2([MarshalAs(UnmanagedType.U1)] bool a);
    public delegate bool ManagedCallback4(string a);
    public delegate void ManagedCallback5(string a);
    public delegate bool ManagedCallback6(string a, string b, string c, [MarshalAs(UnmanagedType.U1)] bool d);
    public delegate string ManagedCallback7(string a, string b, string c);
    public delegate bool ManagedCallback8();
    public delegate IntPtr ManagedCallback9(IntPtr a, int b, int c, int d, int e, int f, int g, int h, int i);
    public delegate bool ManagedCallback10(string a, int b);
    public delegate bool ManagedCallback11(string a, string b, string c);
    public delegate string ManagedCallback12(string a, string b);
    public delegate int ManagedCallback13(string a);
    public delegate void ManagedCallback14();
    public delegate void ManagedCallback15(string a);
    public delegate string ManagedCallback16();
    public delegate bool ManagedCallback17(int a, string b, int c);
    public delegate int ManagedCallback19(int a);
    public delegate bool ManagedCallback20(int a, int b);
    public delegate string ManagedCallback21(string a);
    public delegate bool ManagedCallback23(string a, int b, string c);
    public delegate void ManagedCallback24(float a);
    public delegate bool ManagedCallback26([MarshalAs(UnmanagedType.LPWStr)] string a);
    public delegate void ManagedCallback27([MarshalAs(UnmanagedType.LPWStr)] string a);
    public delegate bool ManagedCallback28(string a, string b, string c, string d, string e, string f);
    public delegate bool ManagedCallback29(string a, string b, string c, string d, string e, int f, int g, int h, int i, int j, int k);
    public delegate bool ManagedCallback30(string a, string b, string c, string d, int e, int f, int g, int h, int i, int k);
    public delegate bool ManagedCallback31(string a, string b, string c, string d);
    public delegate bool ManagedCallback32(string a, string b, string c, string d, string e, string f, string g);
    public delegate bool ManagedCallback33(string a, string b);
    public delegate int ManagedCallback38(string a, string b);
    public delegate bool ManagedCallback39(string a, int progress, string b, string c);
    public delegate bool ManagedCallback40(string a, string b, [MarshalAs(UnmanagedType.U1)] bool c);
    public delegate int ManagedCallback41(string a, string b, string c);
    public delegate bool ManagedCallback42(string a, string b, int c, int d);
    public delegate void ManagedCallback44(double a, double b, double c, double d);
    public delegate void ManagedCallback45(ref double a, ref double b, ref double c, ref double d);
    [return: MarshalAs(UnmanagedType.LPWStr)]
    public delegate string ManagedCallback46();
    [return: MarshalAs(UnmanagedType.LPWStr)]
    public delegate string ManagedCallback47(string a, string b, string c, string d, [MarshalAs(UnmanagedType.U1)] bool bBasicAuthEnabled, string szUserName, string szPassword);
    [return: MarshalAs(UnmanagedType.LPWStr)]
    public delegate string ManagedCallback48(string a, [MarshalAs(UnmanagedType.U1)] bool bBasicAuthEnabled, string szUserName, string szPassword);
    [return: MarshalAs(UnmanagedType.LPWStr)]
    public delegate string ManagedCallback49(string szVerb, string szUrl, string sHeaders, string szUserName, string szPassword);
    public delegate IntPtr ManagedCallback50();

    /// <summary>
    /// The callbacks handed to ArtiCADInterop.StartupArticad. A value type: a host fills it in field by field.
    /// </summary>
    public struct ManagedAPI
    {
        public ManagedCallback1 Started;
        public ManagedCallback1 Launched;
        public ManagedCallback4 PingIP;
        public ManagedCallback9 HammondsProcess;
        public ManagedCallback5 ExternalMessage_SendMessage;
        public ManagedCallback6 SynchronizeLicenseCache;
        public ManagedCallback7 PostFile;
        public ManagedCallback10 IsConnectionAvailable;
        public ManagedCallback12 ExtendMonthlyRental;
        public ManagedCallback13 CheckInC2V;
        public ManagedCallback14 FocusKeyboardEntryWindow;
        public ManagedCallback14 DeliberateFocusKeyboardEntryWindow;
        public ManagedCallback27 SetLayerText;
        public ManagedCallback27 SetPreviousText;
        public ManagedCallback27 SetNextText;
        public ManagedCallback27 SetCurrentText;
        public ManagedCallback16 MakeCurrentUnitText;
        public ManagedCallback15 SetStatusText;
        public ManagedCallback15 SetStatusMeasurementText;
        public ManagedCallback27 SetStatusMeasurementText2;
        public ManagedCallback15 SetStatusCustomWorktopDeltaText;
        public ManagedCallback20 ModeChange;
        public ManagedCallback20 ToggleMenuOption;
        public ManagedCallback2 ToggleOrderDirect;
        public ManagedCallback2 ToggleLegacyPricingMenu;
        public ManagedCallback2 ToggleWizardMenu;
        public ManagedCallback2 ToggleButtonsExport;
        public ManagedCallback2 ToggleResetRenderingSystem;
        public ManagedCallback2 ToggleGraniteReportMenuOption;
        public ManagedCallback2 TogglePanoramic;
        public ManagedCallback2 ToggleXMLImportExport;
        public ManagedCallback2 SetIsCameraListWindowShown;
        public ManagedCallback2 CheckMeasurement;
        public ManagedCallback14 RevertMenu;
        public ManagedCallback11 RequestForLicensing;
        public ManagedCallback17 AddMenuItem;
        public ManagedCallback23 AddUtilitiesButton;
        public ManagedCallback23 AddPageLayoutButton;
        public ManagedCallback23 AddReportPricingButton;
        public ManagedCallback15 AddSketchRenderingStyle;
        public ManagedCallback15 AddRedwaySketchRenderingStyle;
        public ManagedCallback40 UploadPanorama;
        public ManagedCallback14 ChangedRoomSystem;
        public ManagedCallback14 AllowGrabOutline;
        public ManagedCallback1 RenderingNotify;
        public ManagedCallback24 SetFOVSlider;
        public ManagedCallback24 SetClippingPlaneSlider;
        public ManagedCallback19 GetAttachmentsNumToShow;
        public ManagedCallback20 IsLiteRestrictingSetNumber;
        public ManagedCallback20 IsLiteRestrictingID;
        public ManagedCallback21 DecryptString;
        public ManagedCallback1 LayerChangeNotify;
        public ManagedCallback5 InitialiseLiveTagsControl;
        public ManagedCallback2 AllowLiveTagsControlSelectionsButtons;
        public ManagedCallback5 NotifyLiveTagsControlOfRoomObjectsChange;
        public ManagedCallback5 NotifyLiveTagsControlOfActiveTagsChange;
        public ManagedCallback20 SetRenderTypes;
        public ManagedCallback14 ClearUtilitiesWindow;
        public ManagedCallback14 ClearReportPricingButtons;
        public ManagedCallback14 ClearPageLayoutButtons;
        public ManagedCallback1 EnableChangeMaterial;
        public ManagedCallback20 GenericOperation;
        public ManagedCallback16 GetGUID;
        public ManagedCallback16 GetMachineName;
        public ManagedCallback27 UpdateRecentFiles;
        public ManagedCallback14 UpdateWindowTitle;
        public ManagedCallback2 EnableCWTStartNewButton;
        public ManagedCallback10 UpdateProgress;
        public ManagedCallback26 LoadPlan;
        public ManagedCallback2 SetMainWindowEnabled;
        public ManagedCallback32 FTPSTransferFile;
        public ManagedCallback4 AddPackage;
        public ManagedCallback4 RemovePackage;
        public ManagedCallback31 AddDocument;
        public ManagedCallback28 AddSigner;
        public ManagedCallback29 AddSignatureCaptureStamp;
        public ManagedCallback30 AddFullNameStamp;
        public ManagedCallback30 AddSigningDateStamp;
        public ManagedCallback33 SendPackage;
        public ManagedCallback14 SetLIVE;
        public ManagedCallback14 SetDEV;
        public ManagedCallback4 SetAPIKey;
        public ManagedCallback33 OpenConnection;
        public ManagedCallback4 CloseConnection;
        public ManagedCallback38 RunUpdateQuery;
        public ManagedCallback41 RunSelectQuery;
        public ManagedCallback39 SetPanoramicStatusText;
        public ManagedCallback42 ConvertImage;
        public ManagedCallback8 IsDesignerNotesWindowCreated;
        public ManagedCallback14 CreateDesignerNotesWindow;
        public ManagedCallback14 ShowDesignerNotesWindow;
        public ManagedCallback14 CloseDesignerNotesWindow;
        public ManagedCallback46 GetDesignerNotesText;
        public ManagedCallback27 SetDesignerNotesText;
        public ManagedCallback44 SetDesignerNotesWindowPositionAndSize;
        public ManagedCallback45 GetDesignerNotesWindowPositionAndSize;
        public ManagedCallback47 UTF8PostSimplified;
        public ManagedCallback48 UTF8GetSimplified;
        public ManagedCallback26 CreateDirectory;
        public ManagedCallback14 SelectCatalogues;
        public ManagedCallback49 UTF8HTTPRequest;
        public ManagedCallback50 GetMainWindowHWnd;
        public ManagedCallback33 HTMLView;
        public ManagedCallback33 HTMLViewNavigate;
    }
}
