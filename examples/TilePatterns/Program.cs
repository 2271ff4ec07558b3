/*
 * Builds a UserParameterSet with fixed brick, grout, stagger, overlap and colour values, and
 * points its texture and profile paths at the given folder. It then loads that folder's blit
 * profiles into the set and builds the named TileArrangement from it, which writes the image.
 * Profiles are handed to the parameter set before any arrangement is built from it. The exit codes
 * are 1 for bad usage or an unknown arrangement, 2 when profile extraction fails, 3 when
 * generation fails, and 0 on success.
 */
using System;
using System.IO;
using TilePatternsFromData;
using TilePatternsFromData.Tile_Arrangements;
using TilePatternsFromData.Tile_Arrangements.OverlappingTiles;

// The host's part: loads a folder of blit profiles, sets the user parameters and
// generates one arrangement into an image file.
// usage: TilePatterns <blit folder> <arrangement> <output.png> [blit name]
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.WriteLine("usage: TilePatterns <blit folder> <arrangement> <output.png> [blit name]");
            return 1;
        }
        // Made absolute once, so both folder settings and the extractor get the same full path.
        string folder = Path.GetFullPath(args[0]);
        // The blit name is the optional fourth argument, or empty when it is absent.
        var parameters = new UserParameterSet
        {
            m_nWorldBrickSizeX = 100, m_nWorldBrickSizeY = 50,
            m_nVisibleWorldBrickSizeX = 100, m_nVisibleWorldBrickSizeY = 50,
            m_nGroutThickness = 6, m_nStaggerOffset = 50, m_nOverlapX = 10, m_nOverlapY = 10,
            m_nGroutColour = System.Windows.Media.Color.FromRgb(200, 200, 200),
            m_nTileColour = System.Windows.Media.Color.FromRgb(150, 40, 30),
            m_szPrependTexturePathWith = folder,
            m_szTilerProfileSetAbsolutePath = folder,
            m_szPatternParam1 = "square",
            m_szBlit1 = args.Length > 3 ? args[3] : ""
        };
        parameters.RandomSeed = 1;
        var profiles = new ExtractBlitProfiles(folder, folder);
        if (!profiles.Extract())
            return 2;
        profiles.GiveProfilesToUserParameterSet(parameters);

        TileArrangement arrangement;
        // Names must match case exactly; SingleTile and HerringBone also take fixed extra values
        // that are passed to their constructors.
        switch (args[1])
        {
            case "Normal": arrangement = new NormalArrangement(parameters); break;
            case "SingleTile": arrangement = new SingleTileArrangement(parameters, 20, 20); break;
            case "Staggered": arrangement = new StaggeredTileArrangement(parameters); break;
            case "StaggeredSolidColour": arrangement = new StaggeredSolidColourArrangement(parameters); break;
            case "StaggeredCut": arrangement = new StaggeredCutTileArrangement(parameters); break;
            case "StaggeredCutGroup6": arrangement = new StaggeredCutTileArrangementGroup6(parameters); break;
            case "CalibratedModular": arrangement = new CalibratedModularArrangement(parameters); break;
            case "HerringBone": arrangement = new HerringBoneArrangement(parameters, 400, 400); break;
            case "StaggeredOverlappingRandomised": arrangement = new StaggeredOverlappingRandomisedTileArrangement(parameters); break;
            case "StaggeredOverlappingRandomisedVertical": arrangement = new StaggeredOverlappingRandomisedTileArrangementVertical(parameters); break;
            case "LocalAnchorPoints": arrangement = new LocalAnchorPointsForModularTileArrangement(parameters); break;
            default: Console.WriteLine("unknown arrangement " + args[1]); return 1;
        }
        // On failure, the arrangement's ErrorMessage is printed with the notice.
        bool done = arrangement.Generate(args[2]);
        Console.WriteLine(done ? "wrote " + args[2] : "not generated " + arrangement.ErrorMessage);
        return done ? 0 : 3;
    }
}
