/*
 * Builds one appliance list file per catalogue from the catalogue folder's article file and, when
 * asked, converted graphics and plan images for each appliance. BuildApplianceCatalogues first
 * reads and filters the appliances of every selected catalogue, so that the progress total is
 * known. It then writes one list line per appliance hand and, when converting, calls
 * BuildGraphics. BuildGraphics runs ConvertGraphics, which reads the drawing and its recursive
 * includes, then shifts, scales and mirrors it, and writes the result through WriteGraphicsFile
 * and WritePlan. Missing files, short article lines and graphics failures become lines in the
 * caller's report list; BuildApplianceFile has no such catch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using CatalogueBasedPricing.DataEncryption;

namespace CatalogueBasedPricing.CatalogueProcessing
{
    /// <summary>
    /// Turns appliance catalogues into ArtiCAD appliance files (.APP) and appliance graphics.
    /// A catalogue is a folder holding an article file (17_Artikel.txt: a header line, then one tab-separated line per
    /// appliance: type code, description, width, height, depth, appliance group, article, graphics group, hinging) and
    /// the article's graphics, Graphics\&lt;graphics group&gt;\&lt;article&gt;.grd.
    /// An .APP file has one line per appliance, "description, appliance group"; the line number is the appliance's id.
    /// A graphics file (.grd) is text, one item a line: "BOX x y z width depth height [material]",
    /// "INCLUDE group\name x y z" (a graphics file of the catalogue's graphics folder, moved by x y z) and
    /// "TAP x y z"; x runs along the width, y from the front to the back, z up, in mm; ";" starts a comment.
    /// </summary>
    public class ApplianceCatalogueCreator
    {
        public const string ArticleFileName = "17_Artikel.txt";
        public const string GraphicsFolderName = "Graphics";
        /// <summary>
        /// This cap applies to each catalogue separately when limitRun is set. It keeps the first
        /// 150 appliances in article-file order, counted after the filter.
        /// </summary>
        public const int LimitedRunCount = 150;
        /// <summary>
        /// This is the distance in mm in front of the back edge where the added tap point goes.
        /// ConvertGraphics clamps it to 0, so an appliance 60 deep gets its tap point at y 0.
        /// </summary>
        private const int TapPointInsetFromBack = 75;
        /// <summary>
        /// This is the longest side of a plan image in pixels, including a 5-pixel margin on each
        /// side, so the drawing itself spans at most 190 pixels.
        /// </summary>
        private const int PlanImageSize = 200;

        /// <summary>
        /// Maps each catalogue title to its folder. A title missing from this map is reported and
        /// skipped.
        /// </summary>
        private readonly IDictionary<string, string> _catalogueFolders;

        /// <param name="catalogueFolders">The folder of each catalogue, by its title.</param>
        public ApplianceCatalogueCreator(IDictionary<string, string> catalogueFolders)
        {
            _catalogueFolders = catalogueFolders;
        }

        /// <summary>
        /// Holds one article-file line. Sizes are rounded to whole mm and are 0 when the field
        /// doesn't parse.
        /// </summary>
        private class Appliance
        {
            public string Code;
            public string Description;
            public int Width;
            public int Height;
            public int Depth;
            public string Group;
            public string Article;
            public string GraphicsGroup;
            public bool LeftAndRight;
        }

        /// <summary>
        /// X, Y and Z give the corner with the smallest coordinates. The box extends by Width along
        /// x, Depth along y and Height along z. Material is null when the BOX line named none.
        /// </summary>
        private class GraphicsBox
        {
            public double X, Y, Z, Width, Depth, Height;
            public string Material;
        }

        /// <summary>
        /// Holds a drawing and all its includes flattened into one coordinate space. Each tap point
        /// is an x, y, z triple.
        /// </summary>
        private class ApplianceGraphics
        {
            public readonly List<GraphicsBox> Boxes = new List<GraphicsBox>();
            public readonly List<double[]> TapPoints = new List<double[]>();
        }

        /// <summary>
        /// Writes &lt;catalogue&gt;.APP in the working room folder for each catalogue, and, when converting, each appliance's
        /// graphics (.grd) and plan graphics (.png) into &lt;working room&gt;\&lt;graphics folder&gt;\&lt;catalogue&gt;.
        /// </summary>
        /// <returns>Whether the .APP file of every catalogue was written.</returns>
        public bool BuildApplianceCatalogues(string workingRoomPath, string graphicsFolder, string[] catalogues, bool copyOver, bool doConversion,
            bool includeUnitName, bool generateGraphics, bool generatePlan, bool generateLeftAndRight, bool generateTapPoints, bool limitRun,
            bool encryption, string key, string filter, IProgress<int> progress, List<string> report)
        {
            // An empty selection returns false at once, with a report line saying why.
            if (catalogues.Length == 0)
            {
                report.Add("No catalogues selected");
                return false;
            }

            // The appliances of each catalogue first, to know how much there is to do
            var appliancesByCatalogue = new Dictionary<string, List<Appliance>>();
            foreach (string catalogue in catalogues)
            {
                // An unknown title is skipped. It later makes allBuilt false, because the
                // dictionary then holds fewer entries than catalogues. Duplicate titles, which
                // share one entry, have the same effect.
                if (!_catalogueFolders.TryGetValue(catalogue, out string catalogueFolder))
                {
                    report.Add($"Catalogue {catalogue} not found");
                    continue;
                }
                // The filter is a case-insensitive substring match on either code or description;
                // null or empty keeps every appliance. For example, "oven" keeps code "OV60"
                // described as "Built-in Oven".
                List<Appliance> appliances = ReadAppliances(Path.Combine(catalogueFolder, ArticleFileName), report)
                    .Where(a => string.IsNullOrEmpty(filter)
                                || a.Code.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0
                                || a.Description.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    .ToList();
                // The report keeps the count before trimming, so the user can see how many
                // appliances were left out.
                if (limitRun && appliances.Count > LimitedRunCount)
                {
                    report.Add($"Catalogue {catalogue}: limited to {LimitedRunCount} of {appliances.Count} appliances");
                    appliances = appliances.Take(LimitedRunCount).ToList();
                }
                appliancesByCatalogue[catalogue] = appliances;
            }

            // Progress counts appliances, not hands. Max(1, …) prevents division by zero when
            // filtering leaves nothing. For example, catalogues of 30 and 70 appliances give a
            // total of 100, so each appliance adds 1 percent.
            int total = Math.Max(1, appliancesByCatalogue.Values.Sum(a => a.Count));
            int done = 0;
            bool allBuilt = appliancesByCatalogue.Count == catalogues.Length;
            // The graphics folder setting may use backslashes, which become the platform separator
            // here. A null setting means the working room itself.
            string graphicsRoot = Path.Combine(workingRoomPath, (graphicsFolder ?? "").Replace('\\', Path.DirectorySeparatorChar));

            foreach (KeyValuePair<string, List<Appliance>> entry in appliancesByCatalogue)
            {
                string catalogue = entry.Key;
                // Source drawings and their includes are read from the catalogue's own Graphics
                // folder. Output goes to a per-catalogue subfolder of the graphics root.
                string catalogueGraphicsFolder = Path.Combine(_catalogueFolders[catalogue], GraphicsFolderName);
                string outputGraphicsFolder = Path.Combine(graphicsRoot, catalogue);
                report.Add($"Processing catalogue {catalogue}: {entry.Value.Count} appliances");
                // A catalogue left empty after filtering gets no .APP file and makes the overall
                // result false.
                if (entry.Value.Count == 0)
                {
                    report.Add($"Catalogue {catalogue} has no appliances, no appliance file written");
                    allBuilt = false;
                    continue;
                }

                var lines = new List<string>();
                foreach (Appliance appliance in entry.Value)
                {
                    // A handed appliance gives two list lines and two drawings when
                    // generateLeftAndRight is on. Otherwise there is a single pass with an empty
                    // hand, which adds nothing to the description or file name.
                    string[] hands = generateLeftAndRight && appliance.LeftAndRight ? new[] { "Left", "Right" } : new[] { "" };
                    foreach (string hand in hands)
                    {
                        // Example: code "K60", description "Hob, 4 zone", hand Left, with
                        // includeUnitName on, gives "K60 Hob  4 zone Left". Commas are replaced
                        // because a comma separates the description from the group on the list
                        // line.
                        string description = (includeUnitName ? appliance.Code + " " : "") + appliance.Description + (hand == "" ? "" : " " + hand);
                        description = description.Replace(',', ' ');
                        // With no group the line is the description alone; otherwise ", group"
                        // follows it.
                        lines.Add(string.IsNullOrEmpty(appliance.Group) ? description : $"{description}, {appliance.Group}");

                        // No drawing is read at all unless conversion is on and graphics or plan
                        // output is wanted.
                        if (doConversion && (generateGraphics || generatePlan))
                        {
                            // The code with invalid file-name characters and spaces turned into
                            // underscores, plus _L or _R for a hand. For example, "K 60/B" Left
                            // becomes "K_60_B_L".
                            string name = GetGraphicsName(appliance.Code) + (hand == "" ? "" : "_" + hand.Substring(0, 1));
                            BuildGraphics(appliance, catalogueGraphicsFolder, outputGraphicsFolder, name, hand == "Left",
                                copyOver, generateGraphics, generatePlan, generateTapPoints, report);
                        }
                    }
                    // Counted once per appliance after all its hands, so a two-hand appliance
                    // still advances progress by one.
                    done++;
                    // Integer division, so 1 done of 3 reports 33.
                    progress?.Report(done * 100 / total);
                }

                string appFilePath = Path.Combine(workingRoomPath, catalogue + ".APP");
                // Only the encrypted path can return false here. A failure marks the result false,
                // but the remaining catalogues are still processed.
                if (WriteApplianceFile(appFilePath, lines, encryption, key, report))
                    report.Add($"Written {appFilePath}: {lines.Count} appliances{(encryption ? $", encrypted with {key}" : "")}");
                else
                    allBuilt = false;
            }

            // True only when every requested title was found, had appliances and had its .APP
            // written; graphics failures don't count.
            return allBuilt;
        }

        /// <summary>
        /// Converts one graphics file: its includes resolved against <paramref name="catalogueFolder"/> (the catalogue's graphics
        /// folder), sized to the appliance (a size of 0 keeps that of the drawing) and placed at the origin, mirrored for a
        /// left-hand version, and a tap point added at the back of the top when asked.
        /// </summary>
        public bool BuildApplianceFile(string inputFilePath, string outputFilePath, string catalogueFolder, int width, int height, int depth,
            bool mirror = false, bool addTapPoint = false)
        {
            // Unlike BuildGraphics, this lets read and format errors in the drawing reach the
            // caller.
            ApplianceGraphics graphics = ConvertGraphics(inputFilePath, catalogueFolder, width, height, depth, mirror, addTapPoint);
            WriteGraphicsFile(outputFilePath, graphics, $"{Path.GetFileName(inputFilePath)} at {width} x {height} x {depth}");
            // The output file is written even when it holds no boxes; false then means the drawing
            // was empty.
            return graphics.Boxes.Count > 0;
        }

        private void BuildGraphics(Appliance appliance, string catalogueGraphicsFolder, string outputFolder, string name, bool mirror,
            bool copyOver, bool generateGraphics, bool generatePlan, bool generateTapPoints, List<string> report)
        {
            // The source drawing is found by graphics group and article, not by code. For example,
            // group "Ovens" and article "A123" give Graphics\Ovens\A123.grd.
            string sourcePath = Path.Combine(catalogueGraphicsFolder, appliance.GraphicsGroup, appliance.Article + ".grd");
            if (!File.Exists(sourcePath))
            {
                report.Add($"No graphics for {appliance.Code}: {sourcePath} not found");
                return;
            }

            string graphicsPath = Path.Combine(outputFolder, name + ".grd");
            string planPath = Path.Combine(outputFolder, name + ".png");
            // An existing output is replaced only when copyOver is set. The graphics file and the
            // plan are decided separately, so one can be written while the other is skipped.
            bool writeGraphics = generateGraphics && (copyOver || !File.Exists(graphicsPath));
            bool writePlan = generatePlan && (copyOver || !File.Exists(planPath));
            if (generateGraphics && !writeGraphics)
                report.Add($"Skipping existing {graphicsPath}");
            if (generatePlan && !writePlan)
                report.Add($"Skipping existing {planPath}");
            // Returning here avoids reading and converting a drawing whose outputs would all be
            // skipped.
            if (!writeGraphics && !writePlan)
                return;

            // A failure while converting or writing this hand is reported, and the run moves on to
            // the next hand or appliance.
            try
            {
                Directory.CreateDirectory(outputFolder);
                // One conversion feeds both outputs, so the plan shows exactly the scaled,
                // mirrored boxes and tap points written to the .grd file.
                ApplianceGraphics graphics = ConvertGraphics(sourcePath, catalogueGraphicsFolder, appliance.Width, appliance.Height, appliance.Depth, mirror, generateTapPoints);
                if (writeGraphics)
                {
                    WriteGraphicsFile(graphicsPath, graphics, $"{appliance.Code} {appliance.Description}");
                    report.Add($"Graphics {graphicsPath}");
                }
                if (writePlan)
                {
                    WritePlan(planPath, graphics);
                    report.Add($"Plan graphics {planPath}");
                }
            }
            catch (Exception ex)
            {
                report.Add($"Failed to convert graphics {sourcePath}: {ex.Message}");
            }
        }

        private static List<Appliance> ReadAppliances(string articleFilePath, List<string> report)
        {
            var appliances = new List<Appliance>();
            // A missing article file gives an empty list, which later leads to "no appliances" and
            // a false result.
            if (!File.Exists(articleFilePath))
            {
                report.Add($"Article file {articleFilePath} not found");
                return appliances;
            }

            string[] lines = File.ReadAllLines(articleFilePath);
            // Starts at 1 to skip the header line. Blank lines are skipped silently, and short
            // lines are reported with their 1-based line number.
            for (int l = 1; l < lines.Length; l++)
            {
                if (lines[l].Trim().Length == 0)
                    continue;
                string[] parts = lines[l].Split('\t').Select(p => p.Trim()).ToArray();
                // The first eight fields are required; the ninth, hinging, is optional.
                if (parts.Length < 8)
                {
                    report.Add($"{articleFilePath} line {l + 1}: {parts.Length} fields, 8 needed");
                    continue;
                }
                // Hinging text that holds both L and R in any case, such as "L/R" or "lr", marks
                // the appliance as handed; "L" alone does not.
                appliances.Add(new Appliance
                {
                    Code = parts[0],
                    Description = parts[1],
                    Width = ParseSize(parts[2]),
                    Height = ParseSize(parts[3]),
                    Depth = ParseSize(parts[4]),
                    Group = parts[5],
                    Article = parts[6],
                    GraphicsGroup = parts[7],
                    LeftAndRight = parts.Length > 8 && parts[8].ToUpperInvariant().Contains("L") && parts[8].ToUpperInvariant().Contains("R")
                });
            }
            return appliances;
        }

        /// <summary>
        /// Invariant culture makes "599.6" read the same on any machine, rounding to 600.
        /// Unparsable text becomes 0, which ConvertGraphics treats as "keep the drawing's size".
        /// </summary>
        private static int ParseSize(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double size) ? (int)Math.Round(size) : 0;
        }

        /// <summary>
        /// Invalid file-name characters and spaces become underscores, so a code can name both the
        /// .grd and the .png file.
        /// </summary>
        private static string GetGraphicsName(string code)
        {
            return string.Concat(code.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == ' ' ? '_' : c));
        }

        /// <summary>
        /// The encrypted path goes through a temporary plain file because EncryptTextFile reads its
        /// input from a path. The finally deletes it whether encryption succeeds, fails or throws.
        /// </summary>
        private static bool WriteApplianceFile(string appFilePath, List<string> lines, bool encryption, string key, List<string> report)
        {
            if (!encryption)
            {
                File.WriteAllLines(appFilePath, lines);
                return true;
            }

            string plainFilePath = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(plainFilePath, lines);
                return FileEncryptionProcessor.EncryptTextFile(plainFilePath, appFilePath, key, report);
            }
            finally
            {
                File.Delete(plainFilePath);
            }
        }

        /// <summary>
        /// Reads the drawing at offset zero, then moves its bounding box to the origin and scales
        /// each axis separately to the appliance size. For example, boxes spanning x 100 to 700
        /// with a width of 600 give scale 1 and a shift of -100, while a width of 300 gives scale
        /// 0.5. A size of 0, or a flat axis, keeps scale 1 for that axis.
        /// </summary>
        private static ApplianceGraphics ConvertGraphics(string filePath, string catalogueFolder, int width, int height, int depth, bool mirror, bool addTapPoint)
        {
            var graphics = new ApplianceGraphics();
            ReadGraphicsFile(filePath, catalogueFolder, 0, 0, 0, graphics, 0);
            // An empty drawing comes back unchanged and without the added tap point, since it has
            // no extent to place one on.
            if (graphics.Boxes.Count == 0)
                return graphics;

            double minX = graphics.Boxes.Min(b => b.X), maxX = graphics.Boxes.Max(b => b.X + b.Width);
            double minY = graphics.Boxes.Min(b => b.Y), maxY = graphics.Boxes.Max(b => b.Y + b.Depth);
            double minZ = graphics.Boxes.Min(b => b.Z), maxZ = graphics.Boxes.Max(b => b.Z + b.Height);
            double scaleX = width > 0 && maxX > minX ? width / (maxX - minX) : 1;
            double scaleY = depth > 0 && maxY > minY ? depth / (maxY - minY) : 1;
            double scaleZ = height > 0 && maxZ > minZ ? height / (maxZ - minZ) : 1;
            // This is the final width, which mirroring reflects across.
            double sizeX = (maxX - minX) * scaleX;

            foreach (GraphicsBox box in graphics.Boxes)
            {
                box.X = (box.X - minX) * scaleX;
                box.Y = (box.Y - minY) * scaleY;
                box.Z = (box.Z - minZ) * scaleZ;
                box.Width *= scaleX;
                box.Depth *= scaleY;
                box.Height *= scaleZ;
                // A box at x 0 and 100 wide in a 600-wide appliance moves to x 500.
                if (mirror)
                    box.X = sizeX - box.X - box.Width;
            }
            // Tap points from the drawing get the same shift and scale. Being points, they mirror
            // without a width term.
            foreach (double[] tap in graphics.TapPoints)
            {
                tap[0] = (tap[0] - minX) * scaleX;
                tap[1] = (tap[1] - minY) * scaleY;
                tap[2] = (tap[2] - minZ) * scaleZ;
                if (mirror)
                    tap[0] = sizeX - tap[0];
            }

            // Mid-width, 75 mm in from the back, on the top. For example, width 600, height 850
            // and depth 560 give 300, 485, 850. Mirroring doesn't change the mid-width.
            if (addTapPoint)
            {
                double sizeY = (maxY - minY) * scaleY;
                graphics.TapPoints.Add(new[] { sizeX / 2, Math.Max(0, sizeY - TapPointInsetFromBack), (maxZ - minZ) * scaleZ });
            }
            return graphics;
        }

        /// <summary>
        /// Appends to the shared lists instead of returning, so includes add into the same drawing.
        /// Offsets add up through nested includes.
        /// </summary>
        private static void ReadGraphicsFile(string filePath, string catalogueFolder, double offsetX, double offsetY, double offsetZ, ApplianceGraphics graphics, int depth)
        {
            // The top file is depth 0, so at most eight nested include levels are read. A ninth
            // level, such as a file that includes itself, throws.
            if (depth > 8)
                throw new InvalidDataException($"{filePath}: includes nested too deeply");

            string[] lines = File.ReadAllLines(filePath);
            for (int l = 0; l < lines.Length; l++)
            {
                string line = lines[l].Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                // Any run of spaces or tabs separates fields, and the keyword matches in any case.
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string keyword = parts[0].ToUpperInvariant();
                try
                {
                    switch (keyword)
                    {
                        // Only the position is offset; sizes are taken as written. Everything
                        // after the sixth number is joined back as the material, so a material
                        // name may contain spaces.
                        case "BOX":
                            graphics.Boxes.Add(new GraphicsBox
                            {
                                X = offsetX + ParseNumber(parts[1]),
                                Y = offsetY + ParseNumber(parts[2]),
                                Z = offsetZ + ParseNumber(parts[3]),
                                Width = ParseNumber(parts[4]),
                                Depth = ParseNumber(parts[5]),
                                Height = ParseNumber(parts[6]),
                                Material = parts.Length > 7 ? string.Join(" ", parts.Skip(7)) : null
                            });
                            break;

                        // The path is relative to the catalogue's graphics folder, not to the
                        // including file, and a name without an extension gets .grd. The include's
                        // numbers add to the current offset, so nested parts are placed relative
                        // to their parent's placement.
                        case "INCLUDE":
                            string includePath = Path.Combine(catalogueFolder, parts[1].Replace('\\', Path.DirectorySeparatorChar));
                            if (Path.GetExtension(includePath) == "")
                                includePath += ".grd";
                            ReadGraphicsFile(includePath, catalogueFolder, offsetX + ParseNumber(parts[2]), offsetY + ParseNumber(parts[3]),
                                offsetZ + ParseNumber(parts[4]), graphics, depth + 1);
                            break;

                        // A tap point is moved by the current offset like a box corner.
                        case "TAP":
                            graphics.TapPoints.Add(new[] { offsetX + ParseNumber(parts[1]), offsetY + ParseNumber(parts[2]), offsetZ + ParseNumber(parts[3]) });
                            break;

                        default:
                            throw new InvalidDataException($"unknown item {parts[0]}");
                    }
                }
                catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException || ex is InvalidDataException)
                {
                    // Missing fields, bad numbers and unknown keywords are rethrown with this
                    // file's path and 1-based line number. An error coming from a nested include
                    // is wrapped again, so the message reads outer file and line, then inner. A
                    // missing include file isn't caught here.
                    throw new InvalidDataException($"{filePath} line {l + 1}: {(ex is InvalidDataException ? ex.Message : "bad item " + line)}");
                }
            }
        }

        /// <summary>
        /// Throws FormatException on bad text, which the caller turns into a line-numbered error.
        /// </summary>
        private static double ParseNumber(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One decimal place in invariant culture, so 12.36 is written as 12.4 and 600.0 as 600.
        /// </summary>
        private static string Format(double value)
        {
            return Math.Round(value, 1).ToString(CultureInfo.InvariantCulture);
        }

        private static void WriteGraphicsFile(string filePath, ApplianceGraphics graphics, string title)
        {
            // The title goes on a ";" line, which the reader skips as a comment.
            var lines = new List<string> { "; " + title };
            // Same BOX and TAP syntax as the input, but with no INCLUDE lines, since includes were
            // flattened.
            foreach (GraphicsBox box in graphics.Boxes)
                lines.Add($"BOX {Format(box.X)} {Format(box.Y)} {Format(box.Z)} {Format(box.Width)} {Format(box.Depth)} {Format(box.Height)}{(box.Material == null ? "" : " " + box.Material)}");
            foreach (double[] tap in graphics.TapPoints)
                lines.Add($"TAP {Format(tap[0])} {Format(tap[1])} {Format(tap[2])}");
            File.WriteAllLines(filePath, lines);
        }

        /// <summary>
        /// The plan view: the outline of each box seen from above (the front at the bottom), the tap points as circles.
        /// </summary>
        private static void WritePlan(string filePath, ApplianceGraphics graphics)
        {
            // The extent is measured from 0, which holds after ConvertGraphics moved the drawing
            // to the origin. Max(1, …) keeps the divisor below from being zero.
            double sizeX = graphics.Boxes.Count == 0 ? 1 : Math.Max(1, graphics.Boxes.Max(b => b.X + b.Width));
            double sizeY = graphics.Boxes.Count == 0 ? 1 : Math.Max(1, graphics.Boxes.Max(b => b.Y + b.Depth));
            // One scale for both axes keeps proportions. For example, a 600 by 560 plan gives
            // scale 190/600 and a 200 by 188 image.
            double scale = (PlanImageSize - 10) / Math.Max(sizeX, sizeY);
            int imageWidth = (int)Math.Ceiling(sizeX * scale) + 10, imageHeight = (int)Math.Ceiling(sizeY * scale) + 10;

            using (var bitmap = new Bitmap(imageWidth, imageHeight))
            using (Graphics drawing = Graphics.FromImage(bitmap))
            using (var pen = new Pen(Color.Black, 1))
            {
                drawing.Clear(Color.White);
                drawing.SmoothingMode = SmoothingMode.AntiAlias;
                // Boxes are drawn in order of their top height, so higher boxes paint over lower
                // ones.
                foreach (GraphicsBox box in graphics.Boxes.OrderBy(b => b.Z + b.Height))
                {
                    // y is flipped so the front, y 0, sits at the bottom of the image above a
                    // 5-pixel margin.
                    var rectangle = new RectangleF(5 + (float)(box.X * scale), imageHeight - 5 - (float)((box.Y + box.Depth) * scale),
                        (float)(box.Width * scale), (float)(box.Depth * scale));
                    drawing.FillRectangle(Brushes.Gainsboro, rectangle);
                    drawing.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                }
                // Each tap point is an 8-pixel circle centred on the point.
                foreach (double[] tap in graphics.TapPoints)
                    drawing.DrawEllipse(Pens.Blue, 5 + (float)(tap[0] * scale) - 4, imageHeight - 5 - (float)(tap[1] * scale) - 4, 8, 8);
                bitmap.Save(filePath, ImageFormat.Png);
            }
        }
    }
}
