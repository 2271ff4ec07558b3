/*
 * Declares functions exported by the native app.dll, called with the cdecl convention. Under
 * default P/Invoke marshalling, strings are passed as ANSI and bool as a 4-byte Win32 BOOL, so the
 * native signatures must match that.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace WelsaRix.ArticadEmbedded {
    public static class WelsaRixArticadInterop {
        [DllImport("app.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern nint DrawCustomObjectPlanAsBitmap(int width, int height);

        [DllImport("app.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SelectDoorManufacturerAndRange();

        [DllImport("app.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ShowUnitPropertiesDialog();

        [DllImport("app.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void UnloadTemporaryCustomDoorArrangements(string filePath);

        /// <summary>
        /// arrangementDefinition is an output buffer that the native side writes into; maxDefLength
        /// should not exceed the builder's capacity, so that the native write stays within the
        /// buffer.
        /// </summary>
        [DllImport("app.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SelectOrCreateDoorArrangement(int unitTtype, int roomLayer, string propertyOverrides, int doorArrangmentInstance, StringBuilder arrangementDefinition, int maxDefLength, string projectDoorArrangementsFilePath);

        [DllImport("app.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LoadApplianceManufacturer(string title, string filePath);
        
        [DllImport("app.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustomObject(string code, int id, int roomLayer,
            string propertyOverridesDefinition);
    }
}
