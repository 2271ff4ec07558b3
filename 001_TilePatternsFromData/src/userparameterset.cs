/*
 * Holds one set of tiling settings, binds them as variables for NCalc expressions, loads and
 * caches source bitmaps, and supplies a seeded random number source. To evaluate an expression, a
 * new NCalc Expression is created and SetUpArguments binds the fixed fields, then the blit,
 * blit-source and destination-region dictionaries, then the templated parameters; the
 * Evaluate*Expression methods wrap that sequence and convert the result. The parameter
 * dictionaries are shared, mutable state: callers clear them before adding entries, because each
 * Clear* method creates its dictionary when it is null, while the Add* methods do nothing on a
 * null dictionary. Bitmaps loaded by CreateBitmap stay in CachedSourceBitmaps until
 * DestroyResources disposes them.
 */
using NCalc;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using TilePatternsFromData.ImageMaps;

namespace TilePatternsFromData
{
    public class UserParameterSet
    {
        /// <summary>
        /// Only the bitmap cache and m_szBlit1 are initialised here. The parameter dictionaries,
        /// BlitProfiles, ImageMaps, SourceMaps and Randomiser stay null until a caller or a Clear*
        /// method assigns them.
        /// </summary>
        public UserParameterSet()
        {
            m_szBlit1 = "";
            CachedSourceBitmaps = new Dictionary<string, Bitmap>();
        }

        /// <summary>
        /// Replaces Randomiser with a generator seeded from nSeed, so the same seed repeats the
        /// same sequence from GetRandomIntegerWithinRange. Unlike the RandomSeed setter, this
        /// leaves m_nCutTileRandomSeed unchanged, so the seed bound into expressions and compared
        /// for equivalence is not updated.
        /// </summary>
        public void CreateRandomiser(int nSeed)
        {
            Randomiser = new Random(nSeed);
        }

        /// <summary>
        /// Null until CreateRandomiser is called or RandomSeed is set; GetRandomIntegerWithinRange
        /// depends on it.
        /// </summary>
        public Random Randomiser { get; set; }
        public string CurrentRegionTag { get; set; }

        /// <summary>
        /// Returns true only when every field checked below matches; the first mismatch returns
        /// false. Colours compare by value through Color.Equals, and strings compare by
        /// case-sensitive ordinal string.Equals called on the other set's field. Fields not checked
        /// here (diffuse textures 11–25, bump textures, slot weightings, overlap, visible brick
        /// size, name and output paths) do not affect the result. Two sets that differ only in
        /// those fields therefore count as equivalent.
        /// </summary>
        public bool ParameterSetIsEquivalent(UserParameterSet userParameter)
        {
            if (userParameter == null)
                return false;

            if (userParameter.m_nStaggerOffset != m_nStaggerOffset)
                return false;

            if (userParameter.m_nGroutThickness != m_nGroutThickness)
                return false;

            if (!userParameter.m_nGroutColour.Equals(m_nGroutColour))
                return false;

            if (!userParameter.m_nTileColour.Equals(m_nTileColour))
                return false;

            if (userParameter.m_nWorldBrickSizeX != m_nWorldBrickSizeX)
                return false;

            if (userParameter.m_nWorldBrickSizeY != m_nWorldBrickSizeY)
                return false;

            if (userParameter.m_nSourceImageSizeX != m_nSourceImageSizeX)
                return false;

            if (userParameter.m_nSourceImageSizeY != m_nSourceImageSizeY)
                return false;

            if (userParameter.m_nDestinationImagePixelsSizeX != m_nDestinationImagePixelsSizeX)
                return false;

            if (userParameter.m_nDestinationImagePixelsSizeY != m_nDestinationImagePixelsSizeY)
                return false;

            if (userParameter.m_nDestinationImageMMSizeX != m_nDestinationImageMMSizeX)
                return false;

            if (userParameter.m_nDestinationImageMMSizeY != m_nDestinationImageMMSizeY)
                return false;

            if (userParameter.m_nCutTileRandomSeed != m_nCutTileRandomSeed)
                return false;

            if (userParameter.m_nStaggerOffset != m_nStaggerOffset)
                return false;


            if (!userParameter.m_szInputDiffuseTexture1.Equals(m_szInputDiffuseTexture1))
                return false;

            if (!userParameter.m_szInputDiffuseTexture2.Equals(m_szInputDiffuseTexture2))
                return false;

            if (!userParameter.m_szInputDiffuseTexture3.Equals(m_szInputDiffuseTexture3))
                return false;

            if (!userParameter.m_szInputDiffuseTexture4.Equals(m_szInputDiffuseTexture4))
                return false;

            if (!userParameter.m_szInputDiffuseTexture5.Equals(m_szInputDiffuseTexture5))
                return false;

            if (!userParameter.m_szInputDiffuseTexture6.Equals(m_szInputDiffuseTexture6))
                return false;

            if (!userParameter.m_szInputDiffuseTexture7.Equals(m_szInputDiffuseTexture7))
                return false;

            if (!userParameter.m_szInputDiffuseTexture8.Equals(m_szInputDiffuseTexture8))
                return false;

            if (!userParameter.m_szInputDiffuseTexture9.Equals(m_szInputDiffuseTexture9))
                return false;

            if (!userParameter.m_szInputDiffuseTexture10.Equals(m_szInputDiffuseTexture10))
                return false;

            if (!userParameter.m_szBlit1.Equals(m_szBlit1))
                return false;

            if (!userParameter.m_szPrependTexturePathWith.Equals(m_szPrependTexturePathWith))
                return false;

            if (userParameter.m_nModuloY != m_nModuloY)
                return false;

            if (userParameter.m_nIncrementY != m_nIncrementY)
                return false;


            return true;
        }

        /// <summary>
        /// Removes the entries without disposing the bitmaps. Disposal is handled separately, as in
        /// DestroyResources.
        /// </summary>
        public void ClearCachedBitmaps()
        {
            CachedSourceBitmaps.Clear();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the path is already cached. CreateBitmap
        /// looks entries up by the path as the caller passed it, before any prefix is joined, so
        /// use that same form as the key.
        /// </summary>
        public void AddCachedBitmap(string path, Bitmap bitmap)
        {
            CachedSourceBitmaps.Add(path, bitmap);
        }

        /// <summary>
        /// Produces a new bitmap scaled to nWidth by nHeight from the source image. It is not added
        /// to the cache, so the caller owns and disposes it.
        /// </summary>
        public Bitmap CreateTemporaryBitmap(Bitmap bitmap, int nWidth, int nHeight)
        {
            Bitmap clone = new Bitmap(bitmap, nWidth, nHeight);
            return clone;
        }

        /// <summary>
        /// Creates a blank bitmap of the given size in the default 32-bit ARGB format. It is not
        /// cached.
        /// </summary>
        public Bitmap CreateTemporaryBitmap(int nWidth, int nHeight)
        {
            Bitmap clone = new Bitmap(nWidth, nHeight);
            return clone;
        }

        /// <summary>
        /// Returns the cached instance when one exists, so every caller for the same path shares
        /// one Bitmap, and disposing it invalidates the cache entry. Otherwise the file is loaded
        /// from the prefixed path and cached. Any failure gives null instead of an exception: a
        /// missing file, an image that cannot be decoded, a null path, or a null prefix rejected by
        /// Path.Combine.
        /// </summary>
        public Bitmap CreateBitmap(string path)
        {
            try
            {
                if (CachedSourceBitmaps.ContainsKey(path))
                    return CachedSourceBitmaps[path];

                // Path.Combine joins the prefix and the path, so "tex" and "a.png" become
                // tex\a.png on Windows. When path is already absolute, Path.Combine returns it and
                // ignores the prefix.
                string localPath = Path.Combine(m_szPrependTexturePathWith, path);
                if (File.Exists(localPath))
                {
                    try
                    {
                        Bitmap bitmap = new Bitmap(localPath);
                        // Cached under the caller's path, not localPath, matching the lookup at
                        // the top of this method.
                        CachedSourceBitmaps.Add(path, bitmap);
                        return bitmap;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Owns every bitmap loaded by CreateBitmap or added by AddCachedBitmap; DestroyResources
        /// disposes them.
        /// </summary>
        public Dictionary<string, Bitmap> CachedSourceBitmaps { get; set; }

        /// <summary>
        /// Each entry's expression is evaluated again every time SetUpArguments runs, and its
        /// result is bound under the entry's key.
        /// </summary>
        public Dictionary<string, TemplateParameter> TemplatedParameters { get; set; }

        /// <summary>
        /// Name/value pairs bound into expressions as string values, not numbers.
        /// </summary>
        public Dictionary<string, string> BlitParameters { get; set; }

        public Dictionary<string, string> BlitSourceParameters { get; set; }

        public Dictionary<string, string> DestinationRegionParameters { get; set; }

        /// <summary>
        /// Unlike the blit, blit-source and destination-region dictionaries, SetUpArguments does
        /// not bind these entries into expressions.
        /// </summary>
        public Dictionary<string, string> ArrangementParameters { get; set; }

        public BlitProfiles BlitProfiles { get; set; }

        public Dictionary<string, BlitSourceImage> ImageMaps { get; set; }

        public Dictionary<string, BlitSourceMap> SourceMaps { get; set; }

        /// <summary>
        /// Throws NullReferenceException if BlitProfiles has not been assigned.
        /// </summary>
        public Blit GetBlitByName(string name)
        {
            return BlitProfiles.GetBlitProfileByName(name);
        }

        /// <summary>
        /// Each template is evaluated in its own Expression that has only the normal parameters
        /// bound, so one template cannot refer to another. Its result overwrites any normal
        /// parameter or dictionary entry with the same key in e.
        /// </summary>
        void AddTemplatedParameters(Expression e)
        {
            if (TemplatedParameters == null)
                return;

            foreach (KeyValuePair<string, TemplateParameter> keyPair in TemplatedParameters)
            {
                Expression ee = new Expression(keyPair.Value.Expression);
                AddNormalUserParameters(ee);
                e.Parameters[keyPair.Key] = ee.Evaluate();
            }
        }

        /// <summary>
        /// Values are bound as strings. Because the three dictionaries are applied in order (blit,
        /// blit source, destination region), a key that appears in more than one takes the last
        /// dictionary's value.
        /// </summary>
        void SetBlitParameters(Expression e)
        {
            if (BlitParameters == null)
                return;

            foreach (KeyValuePair<string, string> keyPair in BlitParameters)
            {
                e.Parameters[keyPair.Key] = keyPair.Value;
            }
        }

        void SetBlitSourceParameters(Expression e)
        {
            if (BlitSourceParameters == null)
                return;

            foreach (KeyValuePair<string, string> keyPair in BlitSourceParameters)
            {
                e.Parameters[keyPair.Key] = keyPair.Value;
            }
        }

        void SetDestinationRegionParameters(Expression e)
        {
            if (DestinationRegionParameters == null)
                return;

            foreach (KeyValuePair<string, string> keyPair in DestinationRegionParameters)
            {
                e.Parameters[keyPair.Key] = keyPair.Value;
            }
        }

        /// <summary>
        /// Binds the fixed fields under fixed variable names, then the three string dictionaries,
        /// whose keys can overwrite these names. Enable flags exist only for slots 1–5, so
        /// Slot6WeightEnabled and higher are left unbound.
        /// </summary>
        void AddNormalUserParameters(Expression e)
        {
            e.Parameters["Name"] = m_szName;
            e.Parameters["InputTexture1"] = m_szInputDiffuseTexture1;
            e.Parameters["InputTexture2"] = m_szInputDiffuseTexture2;
            e.Parameters["InputTexture3"] = m_szInputDiffuseTexture3;
            e.Parameters["InputTexture4"] = m_szInputDiffuseTexture4;
            e.Parameters["InputTexture5"] = m_szInputDiffuseTexture5;
            e.Parameters["InputTexture6"] = m_szInputDiffuseTexture6;
            e.Parameters["InputTexture7"] = m_szInputDiffuseTexture7;
            e.Parameters["InputTexture8"] = m_szInputDiffuseTexture8;
            e.Parameters["InputTexture9"] = m_szInputDiffuseTexture9;
            e.Parameters["InputTexture10"] = m_szInputDiffuseTexture10;
            e.Parameters["InputTexture11"] = m_szInputDiffuseTexture11;
            e.Parameters["InputTexture12"] = m_szInputDiffuseTexture12;
            e.Parameters["InputTexture13"] = m_szInputDiffuseTexture13;
            e.Parameters["InputTexture14"] = m_szInputDiffuseTexture14;
            e.Parameters["InputTexture15"] = m_szInputDiffuseTexture15;
            e.Parameters["InputTexture16"] = m_szInputDiffuseTexture16;
            e.Parameters["InputTexture17"] = m_szInputDiffuseTexture17;
            e.Parameters["InputTexture18"] = m_szInputDiffuseTexture18;
            e.Parameters["InputTexture19"] = m_szInputDiffuseTexture19;
            e.Parameters["InputTexture20"] = m_szInputDiffuseTexture20;
            e.Parameters["InputTexture21"] = m_szInputDiffuseTexture21;
            e.Parameters["InputTexture22"] = m_szInputDiffuseTexture22;
            e.Parameters["InputTexture23"] = m_szInputDiffuseTexture23;
            e.Parameters["InputTexture24"] = m_szInputDiffuseTexture24;
            e.Parameters["InputTexture25"] = m_szInputDiffuseTexture25;

            e.Parameters["InputBumpTexture1"] = m_szInputBumpTexture1;
            e.Parameters["InputBumpTexture2"] = m_szInputBumpTexture2;
            e.Parameters["InputBumpTexture3"] = m_szInputBumpTexture3;
            e.Parameters["InputBumpTexture4"] = m_szInputBumpTexture4;
            e.Parameters["InputBumpTexture5"] = m_szInputBumpTexture5;
            e.Parameters["InputBumpTexture6"] = m_szInputBumpTexture6;
            e.Parameters["InputBumpTexture7"] = m_szInputBumpTexture7;
            e.Parameters["InputBumpTexture8"] = m_szInputBumpTexture8;
            e.Parameters["InputBumpTexture9"] = m_szInputBumpTexture9;
            e.Parameters["InputBumpTexture10"] = m_szInputBumpTexture10;
            e.Parameters["InputBumpTexture11"] = m_szInputBumpTexture11;
            e.Parameters["InputBumpTexture12"] = m_szInputBumpTexture12;
            e.Parameters["InputBumpTexture13"] = m_szInputBumpTexture13;
            e.Parameters["InputBumpTexture14"] = m_szInputBumpTexture14;
            e.Parameters["InputBumpTexture15"] = m_szInputBumpTexture15;
            e.Parameters["InputBumpTexture16"] = m_szInputBumpTexture16;
            e.Parameters["InputBumpTexture17"] = m_szInputBumpTexture17;
            e.Parameters["InputBumpTexture18"] = m_szInputBumpTexture18;
            e.Parameters["InputBumpTexture19"] = m_szInputBumpTexture19;
            e.Parameters["InputBumpTexture20"] = m_szInputBumpTexture20;
            e.Parameters["InputBumpTexture21"] = m_szInputBumpTexture21;
            e.Parameters["InputBumpTexture22"] = m_szInputBumpTexture22;
            e.Parameters["InputBumpTexture23"] = m_szInputBumpTexture23;
            e.Parameters["InputBumpTexture24"] = m_szInputBumpTexture24;
            e.Parameters["InputBumpTexture25"] = m_szInputBumpTexture25;

            // Sizes are bound as int, so expressions that divide them use NCalc's arithmetic on
            // integer operands.
            e.Parameters["DestinationImagePixelsSizeX"] = m_nDestinationImagePixelsSizeX;
            e.Parameters["DestinationImagePixelsSizeY"] = m_nDestinationImagePixelsSizeY;
            e.Parameters["DestinationImageMMSizeX"] = m_nDestinationImageMMSizeX;
            e.Parameters["DestinationImageMMSizeY"] = m_nDestinationImageMMSizeY;
            e.Parameters["WorldBrickSizeX"] = m_nWorldBrickSizeX;
            e.Parameters["WorldBrickSizeY"] = m_nWorldBrickSizeY;
            e.Parameters["VisibleWorldBrickSizeX"] = m_nVisibleWorldBrickSizeX;
            e.Parameters["VisibleWorldBrickSizeY"] = m_nVisibleWorldBrickSizeY;
            e.Parameters["Slot1Weight"] = m_fSlotWeighting1;
            e.Parameters["Slot2Weight"] = m_fSlotWeighting2;
            e.Parameters["Slot3Weight"] = m_fSlotWeighting3;
            e.Parameters["Slot4Weight"] = m_fSlotWeighting4;
            e.Parameters["Slot5Weight"] = m_fSlotWeighting5;
            e.Parameters["Slot6Weight"] = m_fSlotWeighting6;
            e.Parameters["Slot7Weight"] = m_fSlotWeighting7;
            e.Parameters["Slot8Weight"] = m_fSlotWeighting8;
            e.Parameters["Slot9Weight"] = m_fSlotWeighting9;
            e.Parameters["Slot10Weight"] = m_fSlotWeighting10;
            e.Parameters["Slot11Weight"] = m_fSlotWeighting11;
            e.Parameters["Slot12Weight"] = m_fSlotWeighting12;
            e.Parameters["Slot13Weight"] = m_fSlotWeighting13;
            e.Parameters["Slot14Weight"] = m_fSlotWeighting14;
            e.Parameters["Slot15Weight"] = m_fSlotWeighting15;
            e.Parameters["Slot16Weight"] = m_fSlotWeighting16;
            e.Parameters["Slot17Weight"] = m_fSlotWeighting17;
            e.Parameters["Slot18Weight"] = m_fSlotWeighting18;
            e.Parameters["Slot19Weight"] = m_fSlotWeighting19;
            e.Parameters["Slot20Weight"] = m_fSlotWeighting20;
            e.Parameters["Slot21Weight"] = m_fSlotWeighting21;
            e.Parameters["Slot22Weight"] = m_fSlotWeighting22;
            e.Parameters["Slot23Weight"] = m_fSlotWeighting23;
            e.Parameters["Slot24Weight"] = m_fSlotWeighting24;
            e.Parameters["Slot25Weight"] = m_fSlotWeighting25;
            e.Parameters["Slot1WeightEnabled"] = m_nSlotWeighting1Enabled;
            e.Parameters["Slot2WeightEnabled"] = m_nSlotWeighting2Enabled;
            e.Parameters["Slot3WeightEnabled"] = m_nSlotWeighting3Enabled;
            e.Parameters["Slot4WeightEnabled"] = m_nSlotWeighting4Enabled;
            e.Parameters["Slot5WeightEnabled"] = m_nSlotWeighting5Enabled;
            e.Parameters["CutTileRandomSeed"] = m_nCutTileRandomSeed;
            e.Parameters["StaggerOffset"] = m_nStaggerOffset;
            e.Parameters["GroutThickness"] = m_nGroutThickness;
            // WPF Color.ToString gives the #AARRGGBB hex form, which EvaluateStringExpression
            // passes through unchanged because it starts with '#'.
            e.Parameters["GroutColour"] = m_nGroutColour.ToString();
            // Binds the literal text so expressions can refer to Transparent by name as a string
            // value.
            e.Parameters["Transparent"] = "Transparent";
            e.Parameters["TileColour"] = m_nTileColour.ToString();

            // Applied after the fixed names, so dictionary entries overwrite any fixed parameter
            // that has the same key.
            SetBlitParameters(e);
            SetBlitSourceParameters(e);
            SetDestinationRegionParameters(e);
        }

        /// <summary>
        /// Call this once on a new Expression before Evaluate. Templated parameters are bound last,
        /// so on a clash they win over the fixed fields and the dictionaries.
        /// </summary>
        public void SetUpArguments(Expression e)
        {
            AddNormalUserParameters(e);
            AddTemplatedParameters(e);
        }

        /// <summary>
        /// Returns null for null input; otherwise returns whatever type NCalc produces (for example
        /// int, double, bool or string). Evaluation exceptions propagate to the caller.
        /// </summary>
        public object EvaluateExpression(string szExpression)
        {
            if (szExpression == null)
                return null;

            Expression e = new Expression(szExpression);
            SetUpArguments(e);
            return e.Evaluate();
        }

        /// <summary>
        /// Same sequence as EvaluateExpression but without the null check. The object returned is
        /// whatever NCalc produces; it is not converted to double.
        /// </summary>
        public object EvaluateDoubleExpression(string szExpression)
        {
            Expression e = new Expression(szExpression);
            SetUpArguments(e);
            return e.Evaluate();
        }

        /// <summary>
        /// Converts the result to int. Null gives 0, a double is rounded, an int is returned as is,
        /// and a string is parsed. Any other type (bool, long, decimal) leaves s null, so TryParse
        /// fails and 0 is returned.
        /// </summary>
        public int EvaluateIntegerExpression(string szExpression)
        {
            Expression e = new Expression(szExpression);
            SetUpArguments(e);
            object obj = e.Evaluate();
            if (obj == null)
                return 0;

            string s = e.Evaluate() as string;
            if (s == null)
            {
                // Math.Round uses banker's rounding by default: 2.5 gives 2, 3.5 gives 4, and -1.5
                // gives -2.
                if (obj is double)
                    return (int)Math.Round((double)obj);

                if (obj is int)
                    return (int)obj;
            }

            // int.TryParse leaves 0 on failure, so "12" gives 12, while "1.5" or "abc" gives 0.
            int nResult = 0;
            int.TryParse(s, out nResult);
            return nResult;
        }

        /// <summary>
        /// Text that already looks like a colour is returned unevaluated. That covers text
        /// beginning with '#', and exactly four comma-separated integers such as "1,2,3,4".
        /// Anything else is evaluated, and a string result is returned. An empty szExpression
        /// throws IndexOutOfRangeException at the first-character check.
        /// </summary>
        public string EvaluateStringExpression(string szExpression)
        {
            Expression e = new Expression(szExpression);
            SetUpArguments(e);

            // Starting from the raw text means an evaluation exception returns the input
            // unchanged.
            string result = szExpression;

            if (result[0] == '#')
                return result;

            string[] split = result.Split(',');
            // int.TryParse accepts surrounding whitespace by default, so "1, 2, 3, 4" also passes;
            // nCheck is reused only as a dummy output.
            if (split.Length == 4)
            {
                int nCheck = 0;
                if (int.TryParse(split[0], out nCheck) && int.TryParse(split[1], out nCheck) && int.TryParse(split[2], out nCheck) && int.TryParse(split[3], out nCheck))
                    return result;
            }
                
            try
            {
                // "as string" turns a non-string result into null. For example, "2+3" evaluates to
                // an int, so the method returns null rather than "5".
                result = e.Evaluate() as string;
            }
            catch
            {

            }
            return result;
        }

        /// <summary>
        /// Hands the given set, which can be this one, to BlitProfiles; this requires BlitProfiles
        /// to be assigned.
        /// </summary>
        public void EvaluateExpressions(UserParameterSet userParameterSet)
        {
            BlitProfiles.EvaluateExpression(userParameterSet);
        }

        /// <summary>
        /// Creating the dictionary when null is what lets later AddBlitSourceParameter calls take
        /// effect, since the Add methods ignore a null dictionary.
        /// </summary>
        public void ClearBlitSourceParameters()
        {
            if (BlitSourceParameters == null)
            {
                BlitSourceParameters = new Dictionary<string, string>();
                return;
            }
            BlitSourceParameters.Clear();
        }

        public void ClearBlitParameters()
        {
            if (BlitParameters == null)
            {
                BlitParameters = new Dictionary<string, string>();
                return;
            }
            BlitParameters.Clear();
        }

        /// <summary>
        /// Does nothing until ClearBlitParameters has created the dictionary. A repeated name
        /// throws ArgumentException from Dictionary.Add.
        /// </summary>
        public void AddBlitParameter(string szName, string szValue)
        {
            if (BlitParameters == null)
                return;
            BlitParameters.Add(szName, szValue);
        }

        /// <summary>
        /// Does nothing while the dictionary is null. A repeated name throws ArgumentException.
        /// </summary>
        public void AddBlitSourceParameter(string szName, string szValue)
        {
            if (BlitSourceParameters == null)
                return;
            BlitSourceParameters.Add(szName, szValue);
        }

        /// <summary>
        /// These entries are stored but, unlike the other dictionaries, never bound into
        /// expressions by SetUpArguments.
        /// </summary>
        public void ClearArrangementParameters()
        {
            if (ArrangementParameters == null)
            {
                ArrangementParameters = new Dictionary<string, string>();
                return;
            }
            ArrangementParameters.Clear();
        }

        /// <summary>
        /// Does nothing while the dictionary is null. A repeated name throws ArgumentException.
        /// </summary>
        public void AddArrangementParameter(string szName, string szValue)
        {
            if (ArrangementParameters == null)
                return;
            ArrangementParameters.Add(szName, szValue);
        }

        /// <summary>
        /// Destination-region entries are bound last among the three string dictionaries, so on a
        /// key clash they take precedence.
        /// </summary>
        public void ClearDestinationRegionParameters()
        {
            if (DestinationRegionParameters == null)
            {
                DestinationRegionParameters = new Dictionary<string, string>();
                return;
            }
            DestinationRegionParameters.Clear();
        }

        /// <summary>
        /// Does nothing while the dictionary is null. A repeated name throws ArgumentException.
        /// </summary>
        public void AddDestinationRegionParameter(string szName, string szValue)
        {
            if (DestinationRegionParameters == null)
                return;
            DestinationRegionParameters.Add(szName, szValue);
        }

        /// <summary>
        /// Setting the seed also rebuilds Randomiser, so the random sequence restarts from the new
        /// seed each time it is assigned, even with an unchanged value.
        /// </summary>
        public int RandomSeed
        {
            get {  return m_nCutTileRandomSeed; }
            set { m_nCutTileRandomSeed = value; Randomiser = new Random(m_nCutTileRandomSeed); }
        }

        /// <summary>
        /// The upper bound is exclusive: (0, 4) yields 0 to 3. Equal bounds return nMin, and nMin
        /// greater than nMax throws ArgumentOutOfRangeException. Throws NullReferenceException if
        /// no Randomiser has been created.
        /// </summary>
        public int GetRandomIntegerWithinRange(int nMin, int nMax)
        {
            return Randomiser.Next(nMin, nMax);
        }

        /// <summary>
        /// Disposes every cached bitmap, including instances already returned by CreateBitmap, then
        /// drops the dictionary. Afterwards ClearCachedBitmaps and AddCachedBitmap throw
        /// NullReferenceException, and CreateBitmap returns null.
        /// </summary>
        public void DestroyResources()
        {
            foreach (KeyValuePair<string,Bitmap> keyValueBitmap in CachedSourceBitmaps)
            {
                keyValueBitmap.Value.Dispose();
            }

            CachedSourceBitmaps = null;
        }

        /// <summary>
        /// Returns null only when the map is empty. A missing name in a non-empty map throws
        /// KeyNotFoundException, and an unassigned ImageMaps throws NullReferenceException.
        /// </summary>
        public BlitSourceImage GetImageMapByName(string name)
        {
            if (ImageMaps.Count == 0)
                return null;

            return ImageMaps[name];
        }

        public string m_szName;
        public int m_nSourceImageSizeX;
        public int m_nSourceImageSizeY;
        public int m_nDestinationImagePixelsSizeX;
        public int m_nDestinationImagePixelsSizeY;
        public int m_nDestinationImageMMSizeX;
        public int m_nDestinationImageMMSizeY;
        public int m_nVisibleWorldBrickSizeX;
        public int m_nVisibleWorldBrickSizeY;
        public int m_nWorldBrickSizeX;
        public int m_nWorldBrickSizeY;
        /// <summary>
        /// Backing field for RandomSeed; assigning it through the property keeps Randomiser in step
        /// with the seed.
        /// </summary>
        int m_nCutTileRandomSeed;
        public int m_nStaggerOffset;
        public int m_nOverlapX;
        public int m_nOverlapY;
        public int m_nModuloY;
        public int m_nIncrementY;
        public int m_nGroutThickness;
        /// <summary>
        /// WPF colour type, separate from the System.Drawing types used for bitmaps. It is compared
        /// by value for equivalence and bound into expressions as hex text.
        /// </summary>
        public System.Windows.Media.Color m_nGroutColour;
        public System.Windows.Media.Color m_nTileColour;
        /// <summary>
        /// Bound as InputTexture1 to InputTexture25, but only slots 1–10 are compared in
        /// ParameterSetIsEquivalent.
        /// </summary>
        public string m_szInputDiffuseTexture1;
        public string m_szInputDiffuseTexture2;
        public string m_szInputDiffuseTexture3;
        public string m_szInputDiffuseTexture4;
        public string m_szInputDiffuseTexture5;
        public string m_szInputDiffuseTexture6;
        public string m_szInputDiffuseTexture7;
        public string m_szInputDiffuseTexture8;
        public string m_szInputDiffuseTexture9;
        public string m_szInputDiffuseTexture10;
        public string m_szInputDiffuseTexture11;
        public string m_szInputDiffuseTexture12;
        public string m_szInputDiffuseTexture13;
        public string m_szInputDiffuseTexture14;
        public string m_szInputDiffuseTexture15;
        public string m_szInputDiffuseTexture16;
        public string m_szInputDiffuseTexture17;
        public string m_szInputDiffuseTexture18;
        public string m_szInputDiffuseTexture19;
        public string m_szInputDiffuseTexture20;
        public string m_szInputDiffuseTexture21;
        public string m_szInputDiffuseTexture22;
        public string m_szInputDiffuseTexture23;
        public string m_szInputDiffuseTexture24;
        public string m_szInputDiffuseTexture25;
        public float m_fBumpAmplitude;
        /// <summary>
        /// Bound as InputBumpTexture1 to InputBumpTexture25; none are compared in
        /// ParameterSetIsEquivalent.
        /// </summary>
        public string m_szInputBumpTexture1;
        public string m_szInputBumpTexture2;
        public string m_szInputBumpTexture3;
        public string m_szInputBumpTexture4;
        public string m_szInputBumpTexture5;
        public string m_szInputBumpTexture6;
        public string m_szInputBumpTexture7;
        public string m_szInputBumpTexture8;
        public string m_szInputBumpTexture9;
        public string m_szInputBumpTexture10;
        public string m_szInputBumpTexture11;
        public string m_szInputBumpTexture12;
        public string m_szInputBumpTexture13;
        public string m_szInputBumpTexture14;
        public string m_szInputBumpTexture15;
        public string m_szInputBumpTexture16;
        public string m_szInputBumpTexture17;
        public string m_szInputBumpTexture18;
        public string m_szInputBumpTexture19;
        public string m_szInputBumpTexture20;
        public string m_szInputBumpTexture21;
        public string m_szInputBumpTexture22;
        public string m_szInputBumpTexture23;
        public string m_szInputBumpTexture24;
        public string m_szInputBumpTexture25;
        public string m_szPatternParam1;
        /// <summary>
        /// Bound as Slot1Weight to Slot25Weight.
        /// </summary>
        public float m_fSlotWeighting1;
        public float m_fSlotWeighting2;
        public float m_fSlotWeighting3;
        public float m_fSlotWeighting4;
        public float m_fSlotWeighting5;
        public float m_fSlotWeighting6;
        public float m_fSlotWeighting7;
        public float m_fSlotWeighting8;
        public float m_fSlotWeighting9;
        public float m_fSlotWeighting10;
        public float m_fSlotWeighting11;
        public float m_fSlotWeighting12;
        public float m_fSlotWeighting13;
        public float m_fSlotWeighting14;
        public float m_fSlotWeighting15;
        public float m_fSlotWeighting16;
        public float m_fSlotWeighting17;
        public float m_fSlotWeighting18;
        public float m_fSlotWeighting19;
        public float m_fSlotWeighting20;
        public float m_fSlotWeighting21;
        public float m_fSlotWeighting22;
        public float m_fSlotWeighting23;
        public float m_fSlotWeighting24;
        public float m_fSlotWeighting25;
        /// <summary>
        /// Enable flags exist only for slots 1–5 and are bound as SlotNWeightEnabled.
        /// </summary>
        public int m_nSlotWeighting1Enabled;
        public int m_nSlotWeighting2Enabled;
        public int m_nSlotWeighting3Enabled;
        public int m_nSlotWeighting4Enabled;
        public int m_nSlotWeighting5Enabled;
        public string m_szBlit1;
        public string m_szBlit2;
        /// <summary>
        /// Joined in front of relative texture paths by CreateBitmap. It must be non-null for
        /// loading to succeed and for the equivalence check to run.
        /// </summary>
        public string m_szPrependTexturePathWith;

        public string m_szOutputPath1;
        public string m_szOutputPath2;
        public string m_szTilerProfileSetAbsolutePath;
    }
}
