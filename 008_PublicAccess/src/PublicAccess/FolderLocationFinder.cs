using System.IO;
using System.Linq;
using ArticadInterop;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Finds ArtiCAD's folders for a program that runs beside ArtiCAD: its system folder, the working folder of
    /// a room system and that room system's pricing folder.
    /// </summary>
    public static class FolderLocationFinder
    {
        public enum RoomSystem { Kitchen, Bedroom, Bathroom, ShowerRoom }

        public const string DefaultPricingFactorsFilename = "DefaultPricingFactors.PricingFactors";

        /// <summary>
        /// Starts ArtiCAD's room system data and makes the room system of that name current (the start-up one when ArtiCAD has no such room system).
        /// </summary>
        public static void InitialiseArticadDLL(RoomSystem roomSystem)
        {
            ArtiCADInterop.InitializeArticadDLL();
            ArtiCADInterop.InitRoomSystemData();
            var wanted = roomSystem.ToString().ToLowerInvariant();
            var match = ArtiCADInterop.RoomSystemNames().Where(system => system.Value.Replace(" ", "").ToLowerInvariant() == wanted).ToArray();
            if (match.Any()) ArtiCADInterop.ChangeRoomSystem(match.First().Key);
        }

        public static string GetSystemDirectory()
        {
            return ArtiCADInterop.SystemDirectory();
        }

        public static string GetRoomWorkingDirectory()
        {
            return ArtiCADInterop.RoomWorkingDirectory();
        }

        public static string GetPricingFolderPath()
        {
            if (GetSystemDirectory() == null) ArtiCADInterop.InitRoomSystemData();
            return Path.Combine(GetRoomWorkingDirectory(), "pricing");
        }

        public static string GetDefaultPricingFactorsFilename()
        {
            return DefaultPricingFactorsFilename;
        }
    }
}
