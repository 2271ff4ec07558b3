/*
 * Shifts an angle by minus 270 degrees, adding 360 once if negative: 90 becomes 180, 270 becomes
 * 0.
 */
namespace EDIGraphImportExport.Helpers
{
    public static class EDIOrderHelper
    {
        public static int ZenbeRelToEDIAngle(int angle)
        {
            int newAngle = angle - 270;
            if (newAngle < 0)
            {
                newAngle += 360;
            }

            return newAngle;
        }
    }
}
