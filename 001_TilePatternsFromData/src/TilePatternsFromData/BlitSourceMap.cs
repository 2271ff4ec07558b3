/*
 * Holds a named set of alternative blit sources, keyed by string and each with an integer
 * weighting, and picks one at random in proportion to its weighting. DetermineBlitSource must run
 * first. It stores the pick in DeterminedBlitSource, and the variable-expression and blit calls
 * forward to that pick. Those two calls do nothing while no source is picked. Expression
 * evaluation walks every source in the map, not only the picked one.
 */
using System.Collections.Generic;
using TilePatternsFromData.ImageMaps;

namespace TilePatternsFromData
{
    public class BlitSourceMap
    {
        public BlitSourceMap(string szName)
        {
            Name = szName;
            BlitSources = new Dictionary<string, TilePatternsFromData.ImageMaps.BlitSource>();
        }

        /// <summary>
        /// Overwrites any earlier pick, and returns false when the map is empty or the weightings
        /// sum to zero or less.
        /// </summary>
        public bool DetermineBlitSource(UserParameterSet userParameter)
        {
            DeterminedBlitSource = ChooseNextBlitSource(userParameter);
            return DeterminedBlitSource != null;
        }

        /// <summary>
        /// Recomputed on every read. For example, sources weighted 3 and 5 give 8.
        /// </summary>
        public int TotalWeighting
        {
            get
            {
                int nTotalWeighting = 0;

                foreach (KeyValuePair<string, BlitSource> blitSource in BlitSources)
                {
                    nTotalWeighting += blitSource.Value.Weighting;
                }

                return nTotalWeighting;
            }
        }

        /// <summary>
        /// Walks the sources in dictionary order, subtracting each weighting until the draw falls
        /// inside one. With weights A=3 and B=5, a draw of 4 skips A (4 is not below 3), leaves 1,
        /// and picks B. A source weighted zero is never chosen.
        /// </summary>
        BlitSource ChooseNextBlitSource(UserParameterSet userParameter)
        {
            BlitSource RetBlitSource = null;

            int nTotalWeighting = TotalWeighting;

            bool bFoundBlitSource = true;

            //zero check
            if (BlitSources.Count == 0 || nTotalWeighting <= 0)
            {
                return null;
            }

            // A fresh number is drawn whenever a pass over the map matches nothing, for example
            // when the random helper returns nTotalWeighting itself.
            while (bFoundBlitSource)
            {
                int nRandom = userParameter.GetRandomIntegerWithinRange(0, nTotalWeighting);

                foreach (KeyValuePair<string,BlitSource> blitSource in BlitSources)
                {
                    if (nRandom < blitSource.Value.Weighting)
                    {
                        bFoundBlitSource = false;
                        RetBlitSource = blitSource.Value;
                        break;
                    }
                    else
                    {
                        nRandom -= blitSource.Value.Weighting;
                        continue;
                    }
                }
            }


            return RetBlitSource;
        }


        BlitSource BlitSource { get; set; }

        public string Name { get; set; }


        public void AddBlitSourceVariableExpressions(UserParameterSet userParameterSet)

        {
            if (DeterminedBlitSource == null)
            {
                return;
            }
            DeterminedBlitSource.AddVariableExpressions(userParameterSet);
        }

        /// <summary>
        /// These sizes read the pick directly, so reading them before a successful
        /// DetermineBlitSource throws NullReferenceException.
        /// </summary>
        public int SourceImageSizeX
        {
            get { return DeterminedBlitSource.SourceImageSizeX; }
        }

        public int SourceImageSizeY
        {
            get { return DeterminedBlitSource.SourceImageSizeY; }
        }

        public void DoBlit(System.Drawing.Graphics graphics, System.Drawing.Rectangle destRect, UserParameterSet userParameterSet)
        {
            if (DeterminedBlitSource == null)
            {
                return;
            }
            DeterminedBlitSource.DoBlit(graphics, destRect, userParameterSet);
        }

        public BlitSource DeterminedBlitSource { get; set; }

        public Dictionary<string, BlitSource> BlitSources { get; set; }

        public void EvaluateExpression(UserParameterSet userParameterSet)
        {
            foreach (KeyValuePair<string, BlitSource> blitSource in BlitSources)
            {
                //attempt to evaluate expressions 
                blitSource.Value.EvaluateExpression(userParameterSet);
            }
        }
        public void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
        {
            foreach (KeyValuePair<string, BlitSource> blitSource in BlitSources)
            {
                blitSource.Value.EvaluateExpressionIsDirty(userParameterSet);
            }
        }
    }
}
