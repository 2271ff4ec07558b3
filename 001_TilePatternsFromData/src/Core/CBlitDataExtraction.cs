/*
 * Loads tile-pattern blit definitions from every XML file under a data folder and keeps them as
 * named Blit objects that draw onto a Graphics surface. ExtractBlitProfiles.Load walks the folder
 * and turns each blits/blit element into a Blit built from rectangle and use drawings, which it
 * stores in a fresh BlitProfiles set. While doing so it collects source maps, image maps and
 * template parameters into dictionaries on the extractor. GiveProfilesToUserParameterSet then
 * hands all of these to a UserParameterSet and marks every blit dirty, so it must run after Load.
 * At draw time a Blit filters its drawings by the current region tag and can render once into a
 * cached bitmap that it reuses. ExpressionEvalRegion holds four integer expressions giving a
 * rectangle's position and size.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows;
using System.Drawing;
using System.Collections.Generic;
using TilePatternsFromData.SourceMap;
using TilePatternsFromData.SourceMap.ImageMaps;
using TilePatternsFromData.Blits;
using TilePatternsFromData.ImageMaps;
using TilePatternsFromData.ExpressionEvaluator;

namespace TilePatternsFromData
{
    /// <summary>
    /// A named drawing made of an ordered list of BlitDraw steps. Each step runs only when its
    /// RegionTagMatch is empty or exactly equals the current region tag.
    /// </summary>
    public class Blit
    {
        /// <summary>
        /// CachedBlit starts as null, so the first DoBlit with caching on will build the bitmap.
        /// </summary>
        public Blit(string szBlitName, string szBackgroundColour, List<BlitDraw> nUseBlits, bool bCacheBlit)
        {
            Name = szBlitName;
            BackgroundColour = new ExpressionEvalColour(szBackgroundColour, false);
            BlitDrawings = nUseBlits;
            CacheBlitForAllDestinationRegions = bCacheBlit;
            CachedBlit = null;
        }
        /// <summary>
        /// When true, DoBlit renders into CachedBlit once and reuses that bitmap on later calls
        /// until DestroyResources clears it.
        /// </summary>
        public bool CacheBlitForAllDestinationRegions { get; set; }
        /// <summary>
        /// Owned by this Blit; DestroyResources disposes it and sets it back to null.
        /// </summary>
        public Bitmap CachedBlit { get; set; }
        public string Name { get; set; }
        private ExpressionEvalColour BackgroundColour { get; set; }
        public List<BlitDraw> BlitDrawings { get; set; }
        public List<BlitDrawUseBlit> UseBlits { get; set; }
        public BlitSourceMap SourceMaps { get; set; }

        /// <summary>
        /// Creates the list on first use and then empties it, so UseBlits is non-null and empty
        /// afterwards.
        /// </summary>
        private void ClearBlits()
        {
            if (UseBlits == null)
            {
                UseBlits = new List<BlitDrawUseBlit>();
            }
            UseBlits.Clear();
        }
        public void EvaluateExpressions(UserParameterSet userParameterSet)
        {
            // An empty RegionTagMatch applies the drawing to every region. A non-empty one applies
            // it only when it equals userParameterSet.CurrentRegionTag under C# string ==, which
            // is ordinal and case-sensitive.
            foreach (var drawBlit in BlitDrawings)
            {
                if ((drawBlit.RegionTagMatch.Length == 0) ||
                    ((drawBlit.RegionTagMatch.Length > 0) &&
                     (userParameterSet.CurrentRegionTag == drawBlit.RegionTagMatch)))
                {
                    drawBlit.EvaluateExpressions(userParameterSet);
                }
            }
        }
        /// <summary>
        /// After the field is nulled, a second call does nothing, and the next cached DoBlit
        /// rebuilds the bitmap.
        /// </summary>
        public void DestroyResources()
        {
            if (CachedBlit != null)
            {
                CachedBlit.Dispose();
                CachedBlit = null;
            }
        }
        /// <summary>
        /// Drops the cached bitmap first, so a parameter change cannot leave an old rendering in
        /// use. Only drawings that match the region tag current at this moment are marked dirty.
        /// </summary>
        public void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
        {
            DestroyResources();
            foreach (var drawBlit in BlitDrawings)
            {
                if ((drawBlit.RegionTagMatch.Length == 0) ||
                    ((drawBlit.RegionTagMatch.Length > 0) &&
                     (userParameterSet.CurrentRegionTag == drawBlit.RegionTagMatch)))
                {
                    drawBlit.EvaluateExpressionIsDirty(userParameterSet);
                }
            }
        }
        /// <summary>
        /// Example with caching on: the first call with 256x128 creates a 256x128 bitmap, draws the
        /// matching steps into it, and draws it at (0,0). Later calls reuse that same bitmap
        /// whatever nWidth, nHeight or region tag they pass. The tag filter is applied only while
        /// the cache is being built.
        /// </summary>
        public void DoBlit(Graphics parentGraphics, UserParameterSet userParameterSet, int nWidth, int nHeight)
        {
            if (CacheBlitForAllDestinationRegions)
            {
                if (CachedBlit == null)
                {
                    CachedBlit = new Bitmap(nWidth, nHeight);
                    // The using block disposes only the Graphics wrapper; the bitmap stays in
                    // CachedBlit for later calls.
                    using (Graphics cacheGraphics = Graphics.FromImage(CachedBlit))
                    {
                        foreach (var drawBlit in BlitDrawings)
                        {
                            if ((drawBlit.RegionTagMatch.Length == 0) ||
                                ((drawBlit.RegionTagMatch.Length > 0) &&
                                 (userParameterSet.CurrentRegionTag == drawBlit.RegionTagMatch)))
                            {
                                drawBlit.DoBlit(cacheGraphics, userParameterSet, nWidth, nHeight);
                            }
                        }
                    }
                }
                parentGraphics.DrawImage(CachedBlit, 0, 0);
            }
            else
            {
                // Without caching, every call redraws the matching steps straight onto the
                // caller's surface.
                foreach (var drawBlit in BlitDrawings)
                {
                    if ((drawBlit.RegionTagMatch.Length == 0) ||
                        ((drawBlit.RegionTagMatch.Length > 0) &&
                         (userParameterSet.CurrentRegionTag == drawBlit.RegionTagMatch)))
                    {
                        drawBlit.DoBlit(parentGraphics, userParameterSet, nWidth, nHeight);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Name-keyed store for loaded blits and the related maps. Only Blits is created by the
    /// constructor, so BlitSourceMaps and ImageMaps must be assigned before AddSourceMap or
    /// AddImageMap is called.
    /// </summary>
    public class BlitProfiles
    {
        string m_szBlitDataPath;
        public BlitProfiles(string szBlitData)
        {
            m_szBlitDataPath = szBlitData;
            Blits = new Dictionary<string, Blit>();
        }
        public Dictionary<string, Blit> Blits { get; set; }
        public Dictionary<string, TemplateParameter> TemplatedParameters { get; set; }
        public Dictionary<string, BlitSourceMap> BlitSourceMaps { get; set; }
        public Dictionary<string, BlitSourceImage> ImageMaps { get; set; }
        /// <summary>
        /// Re-evaluates only the image maps; blits are not touched. It does nothing when ImageMaps
        /// has not been set.
        /// </summary>
        public void EvaluateExpression(UserParameterSet userParameterSet)
        {
            if (ImageMaps != null)
            {
                foreach (var keyValuePair in ImageMaps)
                {
                    var ImageMap = keyValuePair.Value;
                    ImageMap.EvaluateExpression(userParameterSet);
                }
            }
        }
        /// <summary>
        /// Forwards to every blit, which also discards each blit's cached bitmap.
        /// </summary>
        public void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
        {
            foreach (var keyValuePair in Blits)
            {
                Blit blit = keyValuePair.Value;
                blit.EvaluateExpressionIsDirty(userParameterSet);
            }
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing.
        /// </summary>
        public Blit GetBlitProfileByName(string name)
        {
            if (Blits.ContainsKey(name) == true)
            {
                return Blits[name];
            }
            return null;
        }
        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown name, unlike
        /// GetBlitProfileByName.
        /// </summary>
        public BlitSourceMap GetSourceMapByName(string name)
        {
            return BlitSourceMaps[name];
        }
        public BlitSourceImage GetImageMapByName(string name)
        {
            return ImageMaps[name];
        }
        /// <summary>
        /// The first blit with a given name is kept. A later one with the same name is reported in
        /// a message box and dropped, and loading carries on.
        /// </summary>
        public void AddBlit(Blit blit)
        {
            if (!Blits.ContainsKey(blit.Name))
            {
                Blits.Add(blit.Name, blit);
            }
            else
            {
                var result = MessageBox.Show(blit.Name + " has been duplicated in Blits");
            }
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate name.
        /// </summary>
        public void AddSourceMap(BlitSourceMap sourceMap)
        {
            BlitSourceMaps.Add(sourceMap.Name, sourceMap);
        }
        public void AddImageMap(BlitSourceImage imageMap)
        {
            ImageMaps.Add(imageMap.Name, imageMap);
        }
    }
    /// <summary>
    /// Parses the XML blit data. Load builds BlitProfileSet, which stays null until then.
    /// SourceMaps, ImageMaps and TemplatedParameters are never cleared, so they accumulate across
    /// repeated Load calls.
    /// </summary>
    public class ExtractBlitProfiles
    {
        string m_szBlitDataPath;
        /// <summary>
        /// Combined with an image path only when its path element has explicit="yes".
        /// </summary>
        string m_szPrependTexturePath;
        public ExtractBlitProfiles(string szBlitData, string szPrependPath)
        {
            m_szBlitDataPath = szBlitData;
            BlitProfileSet = null;
            SourceMaps = new Dictionary<string, BlitSourceMap>();
            ImageMaps = new Dictionary<string, BlitSourceImage>();
            TemplatedParameters = new Dictionary<string, TemplateParameter>();
            m_szPrependTexturePath = szPrependPath;
        }
        public Dictionary<string, BlitSourceMap> SourceMaps { get; set; }
        public Dictionary<string, BlitSourceImage> ImageMaps { get; set; }
        public Dictionary<string, TemplateParameter> TemplatedParameters { get; set; }
        /// <summary>
        /// Assigns references, so the parameter set shares these dictionaries with the extractor.
        /// It throws NullReferenceException if Load has not yet set BlitProfileSet. The final call
        /// discards every blit's cached bitmap.
        /// </summary>
        public void GiveProfilesToUserParameterSet(UserParameterSet userParameterSet)
        {
            userParameterSet.BlitProfiles = BlitProfileSet;
            userParameterSet.ImageMaps = ImageMaps;
            userParameterSet.SourceMaps = SourceMaps;
            userParameterSet.TemplatedParameters = TemplatedParameters;
            userParameterSet.BlitProfiles.EvaluateExpressionIsDirty(userParameterSet);
        }
        public bool Extract()
        {
            if (Load() == false)
            {
                return false;
            }

            // Done
            return true;
        }
        /// <summary>
        /// Returns null only when no source map has been extracted at all; otherwise an unknown
        /// name throws KeyNotFoundException.
        /// </summary>
        public BlitSourceMap GetPreviouslyExtractedSourceMapByName(string name)
        {
            if (SourceMaps.Count == 0)
            {
                return null;
            }
            return SourceMaps[name];
        }
        /// <summary>
        /// Returns null for an unknown name.
        /// </summary>
        public BlitSourceImage GetPreviouslyExtractedImageMapByPath(string name)
        {
            if (ImageMaps.ContainsKey(name) == false)
            {
                return null;
            }

            return ImageMaps[name];
        }
        /// <summary>
        /// Name defaults to a new GUID and weighting to "1.0". sourceimagesizex and
        /// sourceimagesizey are required: if either is missing, the NullReferenceException reaches
        /// Load's per-blit handler and the whole blit is skipped. The colour expression is the
        /// node's full InnerText, which includes the text of any child elements.
        /// </summary>
        BlitSourceColour ExtractBlitSourceColor(XmlNode nodeBlitSourceColour)
        {
            string szName = Guid.NewGuid().ToString();
            if (nodeBlitSourceColour.Attributes.GetNamedItem("name") != null)
            {
                szName = nodeBlitSourceColour.Attributes["name"].Value;
            }
            string szWeighting = "1.0";
            if (nodeBlitSourceColour.Attributes.GetNamedItem("weighting") != null)
            {
                szWeighting = nodeBlitSourceColour.Attributes["weighting"].Value;
            }

            string szSourceImageWidth = nodeBlitSourceColour.Attributes["sourceimagesizex"].Value;
            string szSourceImageHeight = nodeBlitSourceColour.Attributes["sourceimagesizey"].Value;
            XmlNode nodeColour = nodeBlitSourceColour.SelectSingleNode("colour");
            if (nodeColour != null)
            {
                string szColour = nodeColour.InnerText;
            }
            return new BlitSourceColour(szName, nodeBlitSourceColour.InnerText, szSourceImageWidth, szSourceImageHeight, szWeighting);
        }

        /// <summary>
        /// Same defaults as a colour source, plus an empty rotation and target name. src_rect is
        /// optional, and without it the source region is null.
        /// </summary>
        BlitSourceBlit ExtractBlitSourceBlit(XmlNode nodeBlitSourceBlit)
        {
            string szRotation = "";
            XmlNode nodeRotation = nodeBlitSourceBlit.Attributes.GetNamedItem("rotation");
            if (nodeRotation != null)
            {
                szRotation = nodeRotation.Value;
            }

            ExpressionEvalRegion sourceRegion = null;
            XmlNode nodeRegion = nodeBlitSourceBlit.SelectSingleNode("src_rect");
            if (nodeRegion != null)
            {
                sourceRegion = ExtractRegion(nodeRegion);
            }

            string szTargetName = "";
            if (nodeBlitSourceBlit.Attributes.GetNamedItem("targetname") != null)
            {
                szTargetName = nodeBlitSourceBlit.Attributes["targetname"].Value;
            }

            string szName = Guid.NewGuid().ToString();
            if (nodeBlitSourceBlit.Attributes.GetNamedItem("name") != null)
            {
                szName = nodeBlitSourceBlit.Attributes["name"].Value;
            }
            string szWeighting = "1.0";
            if (nodeBlitSourceBlit.Attributes.GetNamedItem("weighting") != null)
            {
                szWeighting = nodeBlitSourceBlit.Attributes["weighting"].Value;
            }
            string szSourceImageWidth = nodeBlitSourceBlit.Attributes["sourceimagesizex"].Value;
            string szSourceImageHeight = nodeBlitSourceBlit.Attributes["sourceimagesizey"].Value;
            XmlNode nodeColour = nodeBlitSourceBlit.SelectSingleNode("colour");
            if (nodeColour != null)
            {
                string szColour = nodeColour.InnerText;
            }

            return new BlitSourceBlit(szName, szTargetName, szRotation, szWeighting, sourceRegion, szSourceImageWidth, szSourceImageHeight);
        }
        /// <summary>
        /// Image maps are shared by name across all loaded files. The first definition of a name is
        /// built and stored, and later elements with that name get the same object; their own type,
        /// weighting, region and path are ignored. An unnamed element gets a GUID, so it always
        /// produces a new map.
        /// </summary>
        BlitSourceImage ExtractBlitSourceImage(XmlNode nodeBlitSourceImage)
        {
            string szRotation = "";
            XmlNode nodeRotation = nodeBlitSourceImage.Attributes.GetNamedItem("rotation");
            if (nodeRotation != null)
            {
                szRotation = nodeRotation.Value;
            }

            string szNameOfBlitSource = "";
            XmlNode nodeName = nodeBlitSourceImage.Attributes.GetNamedItem("name");
            if (nodeName != null)
            {
                szNameOfBlitSource = nodeName.Value;
            }

            string szImageSourceType = "";
            // The default weighting here is "1", while colour and blit sources use "1.0".
            string szWeighting = "1";
            if (szNameOfBlitSource.Length == 0)
            {
                szNameOfBlitSource = Guid.NewGuid().ToString();
            }

            BlitSourceImage blitSourceImageMap = GetPreviouslyExtractedImageMapByPath(szNameOfBlitSource);

            // If we already have created a blit source image with this name, just use it, don't create another one
            if (blitSourceImageMap == null)
            {
                if (nodeBlitSourceImage.Attributes.GetNamedItem("type") != null)
                {
                    szImageSourceType = nodeBlitSourceImage.Attributes["type"].Value.ToString();
                }
                if (nodeBlitSourceImage.Attributes.GetNamedItem("weighting") != null)
                {
                    szWeighting = nodeBlitSourceImage.Attributes["weighting"].Value.ToString();
                }
                ExpressionEvalRegion sourceRegion = null;
                XmlNode nodeRegion = nodeBlitSourceImage.SelectSingleNode("src_rect");
                if (nodeRegion != null)
                {
                    sourceRegion = ExtractRegion(nodeRegion);
                }

                string szImageSourcePath = "";
                string explicitPath = "no";
                XmlNode nodePath = nodeBlitSourceImage.SelectSingleNode("path");
                XmlNode nodeExplicitPath = nodePath != null ? nodePath.Attributes.GetNamedItem("explicit") : null;
                if (nodeExplicitPath != null)
                {
                    explicitPath = nodeExplicitPath.Value;

                }
                // With explicit="yes" the prefix is joined by Path.Combine. If the written path is
                // already rooted, Path.Combine returns it unchanged. Any other value keeps the
                // path exactly as written.
                if (nodePath != null)
                {
                    szImageSourcePath = nodePath.InnerText;
                    if (explicitPath == "yes")
                    {
                        szImageSourcePath = System.IO.Path.Combine(m_szPrependTexturePath, szImageSourcePath);
                    }
                }
                blitSourceImageMap = new BlitSourceImage(szNameOfBlitSource, szImageSourcePath, szImageSourceType, szRotation, szWeighting, sourceRegion);
                // If the name key is already taken, the map is stored under a fresh GUID key while
                // the object keeps its original Name.
                try
                {
                    ImageMaps.Add(szNameOfBlitSource, blitSourceImageMap);
                }
                catch
                {
                    szNameOfBlitSource = Guid.NewGuid().ToString();
                    ImageMaps.Add(szNameOfBlitSource, blitSourceImageMap);
                }
            }
            return blitSourceImageMap;
        }
        /// <summary>
        /// Reads only the first sourcemap child, and returns null when there is none. A missing or
        /// empty name becomes a GUID. A duplicate name is registered under a new GUID key, but the
        /// BlitSourceMap object still carries the name it was created with.
        /// </summary>
        BlitSourceMap ExtractSourceMap(XmlNode parentNode)
        {
            BlitSourceMap thisBlitSourceMap = null;
            XmlNode nodeBlitSourceMap = parentNode.SelectSingleNode("sourcemap");
            if (nodeBlitSourceMap != null)
            {
                string szTheMapName = Guid.NewGuid().ToString();
                XmlNode nodeOriginalMapName = nodeBlitSourceMap.Attributes.GetNamedItem("name");
                if (nodeOriginalMapName != null)
                {
                    szTheMapName = nodeOriginalMapName.Value;
                }
                if (szTheMapName == "")
                {
                    szTheMapName = Guid.NewGuid().ToString();
                }

                thisBlitSourceMap = new BlitSourceMap(szTheMapName);
                if (!SourceMaps.ContainsKey(szTheMapName))
                {
                    SourceMaps.Add(szTheMapName, thisBlitSourceMap);
                }
                else
                {
                    szTheMapName = Guid.NewGuid().ToString();
                    SourceMaps.Add(szTheMapName, thisBlitSourceMap);
                }

                // Sources are added in a fixed order, colours then blits then images, whatever
                // their order in the XML. Each is keyed by its Name, and on a collision it is
                // stored under a fresh GUID.
                var nodesBlitSourceColour = nodeBlitSourceMap.SelectNodes("blitsourcecolour");
                foreach (XmlNode nodeBlitSourceColour in nodesBlitSourceColour)
                {
                    BlitSource blitSource = ExtractBlitSourceColor(nodeBlitSourceColour);
                    string szKey = blitSource.Name;
                    try
                    {
                        if (!thisBlitSourceMap.BlitSources.ContainsKey(szKey))
                        {
                            thisBlitSourceMap.BlitSources.Add(szKey, (BlitSourceColour)blitSource);
                        }
                        else
                        {
                            szKey = Guid.NewGuid().ToString();
                            thisBlitSourceMap.BlitSources.Add(szKey, (BlitSourceColour)blitSource);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                var nodesBlitSourceBlit = nodeBlitSourceMap.SelectNodes("blitsourceblit");
                foreach (XmlNode nodeBlitSourceBlit in nodesBlitSourceBlit)
                {
                    BlitSource blitSource = ExtractBlitSourceBlit(nodeBlitSourceBlit);
                    string szKey = blitSource.Name;
                    try
                    {
                        thisBlitSourceMap.BlitSources.Add(szKey, (BlitSourceBlit)blitSource);
                    }
                    catch (Exception)
                    {
                        szKey = Guid.NewGuid().ToString();
                        thisBlitSourceMap.BlitSources.Add(szKey, (BlitSourceBlit)blitSource);
                    }
                }

                var nodesBlitSourceImage = nodeBlitSourceMap.SelectNodes("blitsourceimage");
                foreach (XmlNode nodeBlitSourceImage in nodesBlitSourceImage)
                {
                    BlitSource blitSource = ExtractBlitSourceImage(nodeBlitSourceImage);
                    string szKey = blitSource.Name;
                    try
                    {
                        if (!thisBlitSourceMap.BlitSources.ContainsKey(blitSource.Name))
                        {
                            thisBlitSourceMap.BlitSources.Add(blitSource.Name, (BlitSourceImage)blitSource);
                        }
                        else
                        {
                            szKey = Guid.NewGuid().ToString();
                            thisBlitSourceMap.BlitSources.Add(szKey, (BlitSourceImage)blitSource);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return thisBlitSourceMap;
        }
        /// <summary>
        /// A missing top, left, width or height child leaves an empty expression string. Both
        /// evaluate-once flags are false, and the region carries no tag.
        /// </summary>
        ExpressionEvalRegion ExtractRegion(XmlNode parentNode)
        {
            string szTop = "";
            string szLeft = "";
            string szWidth = "";
            string szHeight = "";

            XmlNode nodeTop = parentNode.SelectSingleNode("top");
            if (nodeTop != null)
            {
                szTop = nodeTop.InnerText;
            }
            XmlNode nodeLeft = parentNode.SelectSingleNode("left");
            if (nodeLeft != null)
            {
                szLeft = nodeLeft.InnerText;
            }
            XmlNode nodeWidth = parentNode.SelectSingleNode("width");
            if (nodeWidth != null)
            {
                szWidth = nodeWidth.InnerText;
            }
            XmlNode nodeHeight = parentNode.SelectSingleNode("height");
            if (nodeHeight != null)
            {
                szHeight = nodeHeight.InnerText;
            }
            ExpressionEvalRegion sourceRegion = new ExpressionEvalRegion(szTop, szLeft, szWidth, szHeight, false, false, "");
            return sourceRegion;
        }
        /// <summary>
        /// A missing child gives "0". For example,
        /// &lt;dest_rect&gt;&lt;left&gt;5&lt;/left&gt;&lt;/dest_rect&gt; yields top "0", left "5",
        /// width "0" and height "0".
        /// </summary>
        void ExtractRect(XmlNode parentNode, out string szTop, out string szLeft, out string szWidth, out string szHeight)
        {
            szTop = szLeft = szWidth = szHeight = "0";

            XmlNode nodeTop = parentNode.SelectSingleNode("top");
            if (nodeTop != null)
            {
                szTop = nodeTop.InnerText;
            }
            XmlNode nodeLeft = parentNode.SelectSingleNode("left");
            if (nodeLeft != null)
            {
                szLeft = nodeLeft.InnerText;
            }
            XmlNode nodeWidth = parentNode.SelectSingleNode("width");
            if (nodeWidth != null)
            {
                szWidth = nodeWidth.InnerText;
            }
            XmlNode nodeHeight = parentNode.SelectSingleNode("height");
            if (nodeHeight != null)
            {
                szHeight = nodeHeight.InnerText;
            }
        }
        /// <summary>
        /// The name attribute names the blit to draw, and an unnamed use gets a GUID. The rectangle
        /// is read from children of the use element itself, with missing values defaulting to "0".
        /// </summary>
        BlitDrawUseBlit ExtractBlitDrawUseBlit(XmlNode parentNode)
        {
            string szTop, szLeft, szWidth, szHeight;
            string szBlitToUse = "";
            XmlNode nodeName = parentNode.Attributes.GetNamedItem("name");
            if (nodeName != null)
            {
                szBlitToUse = nodeName.Value.ToString();
            }
            else
            {
                szBlitToUse = Guid.NewGuid().ToString();
            }
            ExtractRect(parentNode, out szTop, out szLeft, out szWidth, out szHeight);
            return new BlitDrawUseBlit(szBlitToUse, szTop, szLeft, szWidth, szHeight);
        }

        /// <summary>
        /// The name defaults to a GUID and regiontagmatch to "". With no dest_rect, the background
        /// stays "GroutColour", rotation stays "none", and all four rectangle strings stay null.
        /// With a dest_rect, a missing backgroundcolour attribute becomes "#00ffff00".
        /// </summary>
        BlitDrawRectangle ExtractBlitDrawRectangle(XmlNode blitRectangleNode)
        {
            string szBlitName = ExtractStringAttribute(blitRectangleNode, "name");
            string szTag = ExtractStringAttribute2(blitRectangleNode, "regiontagmatch");
            string szTop = null, szLeft = null, szWidth = null, szHeight = null;
            string blackgroundColour = null;

            string szRotation = "none";
            string szBackgroundColour = "GroutColour";

            XmlNode nodeRegion = blitRectangleNode.SelectSingleNode("dest_rect");
            if (nodeRegion != null)
            {
                XmlNode nodeBackgroundColour = nodeRegion.Attributes.GetNamedItem("backgroundcolour");
                if (nodeBackgroundColour != null)
                {
                    szBackgroundColour = nodeBackgroundColour.Value.ToString();
                }
                else
                {
                    szBackgroundColour = "#00ffff00";
                }

                XmlNode nodeRotation = nodeRegion.Attributes.GetNamedItem("rotation");
                if (nodeRotation != null)
                {
                    szRotation = nodeRotation.Value;
                }

                // The fourth out value is the text of the height element and is passed as the
                // region height below.
                ExtractRect(nodeRegion, out szTop, out szLeft, out szWidth, out blackgroundColour);
            }

            BlitSourceMap sourceMap = ExtractSourceMap(blitRectangleNode);

            // Position is re-evaluated on each evaluation and size is evaluated once (the flags
            // false, true). The region tag travels with the region.
            var backgroundBlitRegion = new ExpressionEvalRegion(
                szTop,
                szLeft,
                szWidth,
                blackgroundColour, false, true, szTag);
            return new BlitDrawRectangle(szBlitName, szBackgroundColour, sourceMap,
                backgroundBlitRegion, szRotation, szTag);

        }
        /// <summary>
        /// Used for optional settings: a missing attribute gives "", so callers can compare the
        /// result against a literal.
        /// </summary>
        string ExtractStringAttribute2(XmlNode node, string szKey)
        {
            string szRet = "";
            XmlNode nodeName = node.Attributes.GetNamedItem(szKey);
            if (nodeName == null)
            {
                szRet = "";
            }
            else
            {
                szRet = nodeName.Value.ToString();
            }

            return szRet;
        }
        /// <summary>
        /// Used where a missing attribute needs a unique value: it returns a new GUID string. On a
        /// blit without backgroundcolour, that GUID text is passed on as the colour expression.
        /// </summary>
        string ExtractStringAttribute(XmlNode node, string szKey)
        {
            string szRet = "";
            XmlNode nodeName = node.Attributes.GetNamedItem(szKey);
            if (nodeName == null)
            {
                szRet = Guid.NewGuid().ToString();
            }
            else
            {
                szRet = nodeName.Value.ToString();
            }

            return szRet;
        }
        /// <summary>
        /// Draw order is all rectangle children first, then all use children, whatever their
        /// interleaving in the XML. Caching is enabled only by the exact value "yes".
        /// </summary>
        Blit ExtractBlit(XmlNode blitExtractNode)
        {
            List<BlitDraw> blitDrawList = new List<BlitDraw>();

            var nodesRectangles = blitExtractNode.SelectNodes("rectangle");
            foreach (XmlNode nodeRectangle in nodesRectangles)
            {
                BlitDraw blitDraw = ExtractBlitDrawRectangle(nodeRectangle);
                if (blitDraw != null)
                {
                    blitDrawList.Add(blitDraw);
                }
            }

            var nodesUses = blitExtractNode.SelectNodes("use");
            foreach (XmlNode nodeUse in nodesUses)
            {
                BlitDraw blitDraw = ExtractBlitDrawUseBlit(nodeUse);
                if (blitDraw != null)
                {
                    blitDrawList.Add(blitDraw);
                }
            }

            var blit = new Blit(
                ExtractStringAttribute(blitExtractNode, "name"),
                ExtractStringAttribute(blitExtractNode, "backgroundcolour"),
                blitDrawList,
                ExtractStringAttribute2(blitExtractNode, "cache_for_all_destination_regions") == "yes"
                );

            return blit;
        }
        /// <summary>
        /// Requires Load to have created BlitProfileSet; duplicate names are handled by
        /// BlitProfiles.AddBlit.
        /// </summary>
        void AddBlit(Blit blit)
        {
            BlitProfileSet.AddBlit(blit);
        }
        /// <summary>
        /// A duplicate template parameter name throws ArgumentException. This is outside the
        /// per-blit try, so it ends the whole Load with false.
        /// </summary>
        void AddTemplatedParameter(TemplateParameter templatedParameter)
        {
            TemplatedParameters.Add(templatedParameter.Name, templatedParameter);
        }
        /// <summary>
        /// The name attribute is required; without it, this throws NullReferenceException.
        /// </summary>
        public TemplateParameter ExtractTemplateParameter(XmlNode parentNode)
        {
            return new TemplateParameter(parentNode.Attributes["name"].Value, parentNode.InnerText);
        }
        /// <summary>
        /// Every call builds a new BlitProfiles. All *.xml files are read, including those in
        /// subfolders, in the order the file system lists them. An error in one blit is reported
        /// and only that blit is skipped. Any other failure (missing folder, malformed XML, bad
        /// template parameter) shows a message and returns false. Files after the failure are not
        /// read, while blits added before it remain in BlitProfileSet.
        /// </summary>
        public bool Load()
        {
            BlitProfileSet = new BlitProfiles(m_szBlitDataPath);

            try
            {
                foreach (var file in Directory.EnumerateFiles(m_szBlitDataPath, "*.xml", SearchOption.AllDirectories))
                {
                    var tilePatternDoc = new XmlDocument();
                    // A null resolver stops XmlDocument from fetching external DTDs or entities
                    // while the file loads.
                    tilePatternDoc.XmlResolver = null;
                    tilePatternDoc.Load(file);

                    // The path is relative to the document node, so only files whose root element
                    // is blits contribute anything.
                    var nodeBlits = tilePatternDoc.SelectNodes("blits/blit");
                    foreach (XmlNode nodeBlit in nodeBlits)
                    {
                        try
                        {
                            Blit theBlit = ExtractBlit(nodeBlit);
                            AddBlit(theBlit);
                        }
                        catch (Exception)
                        {
                            var result = MessageBox.Show("Error Loading Blit Profile: " + nodeBlit.ToString());
                        }
                    }

                    var nodeTemplatedParameters = tilePatternDoc.SelectNodes("blits/template_parameters/template_parameter");
                    foreach (XmlNode nodeTemplatedParameter in nodeTemplatedParameters)
                    {
                        TemplateParameter templateParameter = ExtractTemplateParameter(nodeTemplatedParameter);
                        AddTemplatedParameter(templateParameter);
                    }
                }
            }
            catch (Exception e)
            {
                var result = MessageBox.Show("Error Loading Blit Profiles: " + e.Message);
                return false;
            }

            return true;
        }
        public BlitProfiles BlitProfileSet { get; set; }
    }

    /// <summary>
    /// A rectangle whose top, left, width and height are separate integer expressions. They must be
    /// evaluated before the properties return meaningful values.
    /// </summary>
    public class ExpressionEvalRegion : ExpressionEval
    {
        ExpressionEvalInteger mTop;
        ExpressionEvalInteger mLeft;
        ExpressionEvalInteger mWidth;
        ExpressionEvalInteger mHeight;
        string m_szTag;

        /// <summary>
        /// Builds a fixed region: each number becomes an evaluate-once expression and is evaluated
        /// at once with no parameter set. For example, (10, 20, 30, 40) gives Top 10, Left 20,
        /// Width 30 and Height 40. This constructor leaves the tag null.
        /// </summary>
        public ExpressionEvalRegion(int nTop, int nLeft, int nWidth, int nHeight) :
            base(true)
        {
            mTop = new ExpressionEvalInteger(nTop.ToString(), true);
            mLeft = new ExpressionEvalInteger(nLeft.ToString(), true);
            mWidth = new ExpressionEvalInteger(nWidth.ToString(), true);
            mHeight = new ExpressionEvalInteger(nHeight.ToString(), true);
            EvaluateExpression(null);
        }
        /// <summary>
        /// Nothing is evaluated here, so EvaluateExpression must run before Top, Left, Width,
        /// Height or SourceRect are read.
        /// </summary>
        public ExpressionEvalRegion(string szTopExpression, string szLeftExpression, string szWidthExpression, string szHeightExpression, bool bEvaluatePositionOnce, bool bEvaluateSizeOnce, string regiontag) :
            base(false)
        {
            mTop = new ExpressionEvalInteger(szTopExpression, bEvaluatePositionOnce);
            mLeft = new ExpressionEvalInteger(szLeftExpression, bEvaluatePositionOnce);
            mWidth = new ExpressionEvalInteger(szWidthExpression, bEvaluateSizeOnce);
            mHeight = new ExpressionEvalInteger(szHeightExpression, bEvaluateSizeOnce);
            m_szTag = regiontag;
        }

        public override void EvaluateExpression(UserParameterSet userParameterSet)
        {
            mTop.EvaluateExpression(userParameterSet);
            mLeft.EvaluateExpression(userParameterSet);
            mWidth.EvaluateExpression(userParameterSet);
            mHeight.EvaluateExpression(userParameterSet);
        }
        /// <summary>
        /// The base class is marked first, then each of the four coordinates.
        /// </summary>
        public override void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
        {
            base.EvaluateExpressionIsDirty(userParameterSet);
            mTop.EvaluateExpressionIsDirty(userParameterSet);
            mLeft.EvaluateExpressionIsDirty(userParameterSet);
            mWidth.EvaluateExpressionIsDirty(userParameterSet);
            mHeight.EvaluateExpressionIsDirty(userParameterSet);
        }
        /// <summary>
        /// Rectangle takes x, y, width, height, so Left comes first. Top 10, Left 20, Width 30,
        /// Height 40 gives X 20, Y 10, 30 wide and 40 high.
        /// </summary>
        public Rectangle SourceRect { get { return new Rectangle(Left, Top, Width, Height); } }
        public string Tag { get { return m_szTag; } }

        public int Top { get { return mTop.IntegerValue; } }
        public int Left { get { return mLeft.IntegerValue; } }
        public int Width { get { return mWidth.IntegerValue; } }
        public int Height { get { return mHeight.IntegerValue; } }
    }

}
