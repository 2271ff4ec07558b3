


/*
 * Defines an empty type with only a parameterless constructor and no state.
 */
namespace TilePatternsFromData.Tile_Arrangements.CalibratedModular
{
	class UserParametersCalibratedModularArrangement
	{
        public UserParametersCalibratedModularArrangement()
        {
        }
	}
}
