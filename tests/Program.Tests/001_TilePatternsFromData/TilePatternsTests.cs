/*
 * Runs the tile-pattern generator end to end in a throw-away folder. Each test instance gets a
 * fresh folder from the constructor, holding blits.xml, a square anchor file and a 160 by 80 brick
 * texture of one flat colour, and Dispose deletes it. Parameters loads the profiles from that
 * folder into a fixed setup: 100 by 50 bricks, 6 pixels of grout, seed 7. Generate renders an
 * arrangement to a PNG and reads it back. The assertions then probe single pixels whose colour
 * follows from those sizes.
 */
using System;
using System.Drawing;
using System.IO;
using TilePatternsFromData;
using TilePatternsFromData.Tile_Arrangements;
using TilePatternsFromData.Tile_Arrangements.OverlappingTiles;
using Xunit;

namespace Program.Tests.TilePatterns
{
    public class TilePatternsTests : IDisposable
    {
        /// <summary>
        /// Every brick face is cut from this one colour, so a pixel equal to it proves a face was
        /// drawn there; grout comes out as the 200,200,200 set in Parameters.
        /// </summary>
        static readonly Color Texture = Color.FromArgb(255, 180, 30, 20);
        /// <summary>
        /// A new folder name per instance keeps tests that rewrite blits.xml or brick.png apart
        /// from each other's files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "blits-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Brick places its face HalfGrout in from its region and takes a brick-sized piece of the
        /// red texture at the offset named by RandomSourceImageX and RandomSourceImageY; six more
        /// names only reuse brick, and solidcolourbrick fills the same rectangle with TileColour.
        /// </summary>
        const string Blits = @"<blits>
  <template_parameters><template_parameter name='HalfGrout'>GroutThickness / 2</template_parameter></template_parameters>
  <blit name='brick'>
    <rectangle name='face'>
      <dest_rect backgroundcolour='#00000000'><top>HalfGrout</top><left>HalfGrout</left><width>VisibleWorldBrickSizeX</width><height>VisibleWorldBrickSizeY</height></dest_rect>
      <sourcemap name='textures'>
        <blitsourceimage name='red'><path>brick.png</path>
          <src_rect><top>RandomSourceImageY</top><left>RandomSourceImageX</left><width>VisibleWorldBrickSizeX</width><height>VisibleWorldBrickSizeY</height></src_rect>
        </blitsourceimage>
      </sourcemap>
    </rectangle>
  </blit>
  <blit name='normal'><use name='brick' /></blit>
  <blit name='tilebrick'><use name='brick' /></blit>
  <blit name='tilecutbrick'><use name='brick' /></blit>
  <blit name='Cut Tile Brick Overlapping'><use name='brick' /></blit>
  <blit name='Cut Tile Brick Overlapping Vertical'><use name='brick' /></blit>
  <blit name='Local Anchor Positions'><use name='brick' /></blit>
  <blit name='solidcolourbrick'>
    <rectangle name='colour'>
      <dest_rect backgroundcolour='#00000000'><top>HalfGrout</top><left>HalfGrout</left><width>VisibleWorldBrickSizeX</width><height>VisibleWorldBrickSizeY</height></dest_rect>
      <sourcemap name='colours'><blitsourcecolour name='c' sourceimagesizex='10' sourceimagesizey='10'>TileColour</blitsourcecolour></sourcemap>
    </rectangle>
  </blit>
</blits>";

        public TilePatternsTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "local_anchors"));
            File.WriteAllText(Path.Combine(folder, "blits.xml"), Blits);
            // Parameters selects this anchor set through m_szPatternParam1 = "square"; any other
            // name has no file under local_anchors.
            File.WriteAllText(Path.Combine(folder, "local_anchors", "square.xml"),
                "<local_destination_positions><local_destination_position x='106' y='0' /><local_destination_position x='53' y='56' /></local_destination_positions>");
            // The texture is larger than a brick, so a 100 by 50 source rectangle fits with room
            // for an offset; it is saved under the path the red source image names.
            using (var bitmap = new Bitmap(160, 80))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.Clear(Texture);
                bitmap.Save(Path.Combine(folder, "brick.png"));
            }
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Fixed sizes make every expected pixel computable: a cell is 100 + 6 = 106 wide and 50 +
        /// 6 = 56 high. Blit names a single blit for the arrangements that draw one and stays empty
        /// otherwise.
        /// </summary>
        UserParameterSet Parameters(string blit = "")
        {
            var parameters = new UserParameterSet
            {
                m_nWorldBrickSizeX = 100, m_nWorldBrickSizeY = 50,
                m_nVisibleWorldBrickSizeX = 100, m_nVisibleWorldBrickSizeY = 50,
                m_nGroutThickness = 6, m_nStaggerOffset = 50, m_nOverlapX = 10,
                m_nGroutColour = System.Windows.Media.Color.FromRgb(200, 200, 200),
                m_nTileColour = System.Windows.Media.Color.FromRgb(10, 120, 10),
                m_szPrependTexturePathWith = folder, m_szTilerProfileSetAbsolutePath = folder,
                m_szPatternParam1 = "square", m_szBlit1 = blit
            };
            // A fixed seed makes whatever the generator randomises repeat from run to run, so
            // pixel and ratio assertions stay stable.
            parameters.RandomSeed = 7;
            // Profiles are read from disk on each call, so a test that rewrites blits.xml before
            // calling Parameters gets its own version.
            var profiles = new ExtractBlitProfiles(folder, folder);
            Assert.True(profiles.Extract());
            profiles.GiveProfilesToUserParameterSet(parameters);
            return parameters;
        }

        Bitmap Generate(TileArrangement arrangement)
        {
            // Each call writes a unique output name, since one test may generate several images in
            // the same folder.
            string output = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".png");
            Assert.True(arrangement.Generate(output));
            // The loaded bitmap is copied and disposed at once, because a Bitmap opened from a
            // file keeps that file in use and Dispose could not then delete the folder.
            using (var saved = new Bitmap(output))
                return new Bitmap(saved);
        }

        /// <summary>
        /// Compares ARGB values only, because System.Drawing.Color equality also checks how a
        /// colour was made, so a known colour such as Color.Blue never equals a pixel with the same
        /// channels.
        /// </summary>
        static void AssertColour(Color expected, Color actual)
        {
            Assert.Equal(expected.ToArgb(), actual.ToArgb());
        }

        [Fact]
        public void LoadsBlitProfilesAndTemplateParametersFromTheFolder()
        {
            var profiles = new ExtractBlitProfiles(folder, folder);
            Assert.True(profiles.Extract());
            // brick, the six names that reuse it and solidcolourbrick make eight.
            Assert.Equal(8, profiles.BlitProfileSet.Blits.Count);
            Assert.NotNull(profiles.BlitProfileSet.GetBlitProfileByName("tilecutbrick"));
            Assert.Equal("GroutThickness / 2", profiles.TemplatedParameters["HalfGrout"].Expression);
            Assert.True(profiles.ImageMaps.ContainsKey("red"));
        }

        [Fact]
        public void StaggeredPatternHasGroutOnTheGroutLineAndTextureInsideABrick()
        {
            using (var image = Generate(new StaggeredTileArrangement(Parameters())))
            {
                // 106 by 112 is one cell across and two rows down.
                Assert.Equal(new Size(106, 112), image.Size);
                // the brick sits HalfGrout (3) in from its region
                AssertColour(Texture, image.GetPixel(3, 3));
                // The first face spans x 3 to 102 and y 3 to 52, so this is its last pixel; the
                // next three probes fall just outside it, to the right, below and to the left.
                AssertColour(Texture, image.GetPixel(102, 52));
                AssertColour(Color.FromArgb(200, 200, 200), image.GetPixel(104, 20));
                AssertColour(Color.FromArgb(200, 200, 200), image.GetPixel(50, 54));
                AssertColour(Color.FromArgb(200, 200, 200), image.GetPixel(2, 20));
            }
        }

        [Fact]
        public void StaggeredRowThatStartsLeftOfTheImageWrapsToItsRightEdge()
        {
            // Shifted left by 50, the second-row cell runs from -50 to 56; its wrapped copy starts
            // at -50 + 106 = 56 with its face at 59, so x 55 is grout while 60 and 105 are face,
            // and y 80 lies inside that row's face (59 to 108).
            using (var image = Generate(new StaggeredTileArrangement(Parameters())))
            {
                // row 2 starts at x = -50: its left part is drawn at the right edge, after a grout line
                AssertColour(Color.FromArgb(200, 200, 200), image.GetPixel(55, 80));
                AssertColour(Texture, image.GetPixel(60, 80));
                AssertColour(Texture, image.GetPixel(105, 80));
            }
        }

        [Fact]
        public void TexturesAreChosenByTheirWeighting()
        {
            using (var bitmap = new Bitmap(160, 80))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.Clear(Color.Blue);
                bitmap.Save(Path.Combine(folder, "blue.png"));
            }
            // The blue image is appended after the red one in the same sourcemap with weighting 3
            // and a fixed source rectangle; red has no weighting attribute, and the expected split
            // below treats it as 1.
            File.WriteAllText(Path.Combine(folder, "blits.xml"), Blits.Replace("</blitsourceimage>",
                "</blitsourceimage><blitsourceimage name='blue' weighting='3'><path>blue.png</path>" +
                "<src_rect><top>0</top><left>0</left><width>100</width><height>50</height></src_rect></blitsourceimage>"));
            // Only exact red or blue pixels are counted, so grout stays out of the ratio.
            int red = 0, blue = 0;
            // StaggeredCut gives a 1272 by 1232 image with many bricks; with a 1 : 3 weighting
            // blue should be near 75%, and the 65 to 85 band allows for how the seeded choices
            // fall.
            using (var image = Generate(new StaggeredCutTileArrangement(Parameters())))
                for (int x = 0; x < image.Width; x += 7)
                    for (int y = 0; y < image.Height; y += 7)
                    {
                        int colour = image.GetPixel(x, y).ToArgb();
                        red += colour == Texture.ToArgb() ? 1 : 0;
                        blue += colour == Color.Blue.ToArgb() ? 1 : 0;
                    }
            // weights 1 : 3
            Assert.InRange(blue * 100 / (red + blue), 65, 85);
        }

        [Fact]
        public void TexturesAllWeightedZeroLeaveTheBrickAsGrout()
        {
            // With the only texture weighted 0, there is no texture left to choose.
            File.WriteAllText(Path.Combine(folder, "blits.xml"), Blits.Replace("<blitsourceimage name='red'>", "<blitsourceimage name='red' weighting='0'>"));
            // Generation runs on a task with a 60-second wait, so a generator that never finishes
            // fails this test instead of blocking the whole run; (50, 25) inside the first face
            // must stay grout.
            var generating = System.Threading.Tasks.Task.Run(() => Generate(new StaggeredTileArrangement(Parameters())));
            Assert.True(generating.Wait(TimeSpan.FromSeconds(60)), "the pattern was not generated");
            using (var image = generating.Result)
                AssertColour(Color.FromArgb(200, 200, 200), image.GetPixel(50, 25));
        }

        [Fact]
        public void SolidColourArrangementFillsBricksWithTheTileColour()
        {
            // (50, 25) lies inside the first face, so it must take TileColour rather than grout.
            using (var image = Generate(new StaggeredSolidColourArrangement(Parameters())))
                AssertColour(Color.FromArgb(10, 120, 10), image.GetPixel(50, 25));
        }

        [Theory]
        [InlineData("Normal", 100, 50)]
        [InlineData("SingleTile", 200, 200)]
        [InlineData("StaggeredCut", 1272, 1232)]
        [InlineData("StaggeredCutGroup6", 1272, 1232)]
        [InlineData("CalibratedModular", 106, 165)]
        [InlineData("HerringBone", 1200, 1200)]
        [InlineData("StaggeredOverlappingRandomised", 1362, 1200)]
        [InlineData("StaggeredOverlappingRandomisedVertical", 1362, 1200)]
        [InlineData("LocalAnchorPoints", 1200, 1200)]
        public void EachArrangementGeneratesItsImage(string name, int width, int height)
        {
            // Only SingleTile and CalibratedModular get the brick blit by name; the others get an
            // empty name.
            var parameters = Parameters(name == "SingleTile" || name == "CalibratedModular" ? "brick" : "");
            // The one cast gives the nested conditional a common type, TileArrangement, which
            // every outer branch then converts to.
            TileArrangement arrangement =
                name == "Normal" ? new NormalArrangement(parameters) :
                name == "SingleTile" ? new SingleTileArrangement(parameters, 20, 30) :
                name == "StaggeredCut" ? new StaggeredCutTileArrangement(parameters) :
                name == "StaggeredCutGroup6" ? new StaggeredCutTileArrangementGroup6(parameters) :
                name == "CalibratedModular" ? new CalibratedModularArrangement(parameters) :
                name == "HerringBone" ? new HerringBoneArrangement(parameters, 400, 400) :
                name == "StaggeredOverlappingRandomised" ? new StaggeredOverlappingRandomisedTileArrangement(parameters) :
                name == "StaggeredOverlappingRandomisedVertical" ? (TileArrangement)new StaggeredOverlappingRandomisedTileArrangementVertical(parameters) :
                new LocalAnchorPointsForModularTileArrangement(parameters);
            using (var image = Generate(arrangement))
            {
                Assert.Equal(new Size(width, height), image.Size);
                int texture = 0;
                // Sampling every seventh pixel is enough to find some face pixel; beyond the image
                // size, only the fact that a brick was drawn is checked.
                for (int x = 0; x < width; x += 7)
                    for (int y = 0; y < height; y += 7)
                        if (image.GetPixel(x, y).ToArgb() == Texture.ToArgb())
                            texture++;
                Assert.True(texture > 0, name + " drew no brick");
            }
        }

        [Fact]
        public void SingleTileDrawsTheNamedBlitAtItsPosition()
        {
            // At (20, 30) the face starts HalfGrout further in, at (23, 33); (21, 31) is in the
            // grout margin, and (150, 150) is past the one tile in the 200 by 200 image.
            using (var image = Generate(new SingleTileArrangement(Parameters("brick"), 20, 30)))
            {
                AssertColour(Texture, image.GetPixel(23, 33));
                AssertColour(Color.FromArgb(200, 200, 200), image.GetPixel(21, 31));
                AssertColour(Color.FromArgb(200, 200, 200), image.GetPixel(150, 150));
            }
        }

        [Fact]
        public void LocalAnchorArrangementNeedsItsAnchorFile()
        {
            var parameters = Parameters();
            // Only square.xml exists under local_anchors, so Generate must return false instead of
            // drawing.
            parameters.m_szPatternParam1 = "missing";
            Assert.False(new LocalAnchorPointsForModularTileArrangement(parameters).Generate(Path.Combine(folder, "x.png")));
        }

        [Fact]
        public void AnUnreadableTextureLeavesTheBrickAsGrout()
        {
            // Text in place of the PNG cannot be loaded as an image; Generate must still succeed,
            // and the face area keeps the grout colour.
            File.WriteAllText(Path.Combine(folder, "brick.png"), "not an image");
            using (var image = Generate(new StaggeredTileArrangement(Parameters())))
                AssertColour(Color.FromArgb(200, 200, 200), image.GetPixel(50, 25));
        }

        [Fact]
        public void GetPositionAndSizeFindsTheStaggeredBrickAtAPoint()
        {
            // (10, 10) and (10, 70) fall in the first and second brick rows; their y locations, 6
            // and 62, are one 56-pixel row pitch apart, and the reported size is the brick's own,
            // without grout.
            var arrangement = new StaggeredCutTileArrangement(Parameters());
            BrickBounds first = arrangement.GetPositionAndSize(10, 10, 0, 0);
            BrickBounds second = arrangement.GetPositionAndSize(10, 70, 0, 0);
            Assert.Equal(100, first.nSizeX);
            Assert.Equal(50, first.nSizeY);
            // even rows are staggered by 50: the brick that holds x = 10 starts left of the edge
            Assert.Equal(-53, first.nLocationX);
            Assert.Equal(6, first.nLocationY);
            Assert.Equal(3, second.nLocationX);
            Assert.Equal(62, second.nLocationY);
        }
    }
}
