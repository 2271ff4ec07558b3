/*
 * Draws by delegating to another blit, looked up by name in the parameter set. Both expression
 * evaluation and drawing silently do nothing when no blit by that name exists.
 */
using System.Drawing;
using TilePatternsFromData.Blits;

namespace TilePatternsFromData
{
	public class BlitDrawUseBlit: BlitDraw
	{
		public BlitDrawUseBlit(string szBlitName,
		                       string szTopExpression,
		                       string szLeftExpression,
		                       string szWidthExpression,
		                       string szHeightExpression)
		: base (szBlitName,"")
		{
			Name = szBlitName;
		}

		public string RotateAtDestination { get; set; }
		public string TopExpression { get; set; }
		public string LeftExpression { get; set; }
		public string WidthExpression { get; set; }
		public string HeightExpression { get; set; }
		
		/// <summary>
		/// Evaluates the referenced blit's expressions, not this object's own properties.
		/// </summary>
		public override void EvaluateExpressions(UserParameterSet userParameterSet)
		{
			Blit referenceBlit = userParameterSet.GetBlitByName(this.Name);
			if (referenceBlit == null)
				return;
			
			referenceBlit.EvaluateExpressions(userParameterSet);
		}
		
		/// <summary>
		/// A temporary bitmap of the requested size is created and disposed at the end of the using
		/// block. The named blit draws straight onto parentGraphics, and then the temporary bitmap
		/// is drawn unscaled at the origin.
		/// </summary>
		public override void DoBlit(Graphics parentGraphics, UserParameterSet userParameterSet, int nWidth, int nHeight)
		{
			using (Bitmap blitTarget = userParameterSet.CreateTemporaryBitmap(nWidth, nHeight))
			{
				if (blitTarget == null)
					return;
				
				Blit referenceBlit = userParameterSet.GetBlitByName(this.Name);
				if (referenceBlit == null)
					return;
				
				referenceBlit.DoBlit( parentGraphics, userParameterSet, nWidth, nHeight);
				
				parentGraphics.DrawImageUnscaled( blitTarget, new Rectangle(0, 0, nWidth , nHeight));
			}
		}
	}
}
