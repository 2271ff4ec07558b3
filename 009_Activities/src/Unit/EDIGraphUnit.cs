/*
 * Holds one placed element read from an EDIGraphUnit XML node: its Code, a numeric Type, position,
 * size, hinge and opening flags, and orientation. The exporter writes Types 0, 1 and 2 as walls,
 * windows and doors. Id is never set here and starts null, which FindUnitByCode reads as
 * unclaimed.
 */
using EDIGraphImportExport.Helpers;
using System;
using System.Collections.Generic;
using System.Xml;

namespace EDIGraphImportExport.Units
{
    public class EDIGraphUnit
    {
        public string Code;
        public string Id;
        public int Type;
        public int PositionX;
        public int PositionY;
        public int PositionZ;
        public int Width;
        public int Depth;
        public int Height;
        public int Hinged;
        public int Opening;
        public int Orientation;

        /// <summary>
        /// The protected constructor leaves GetEDIGraphUnit as the way to create units outside the
        /// class hierarchy.
        /// </summary>
        protected EDIGraphUnit()
        {
        }

        /// <summary>
        /// Each field comes from the child element of the same name. A missing or non-integer value
        /// becomes 0, and a missing Code becomes empty.
        /// </summary>
        public static EDIGraphUnit GetEDIGraphUnit(XmlNode node, List<string> report)
        {
            int type = node.GetNodeInt("Type");
            string code = node.GetNodeText("Code", "");
            int positionX = node.GetNodeInt("PositionX");
            int positionY = node.GetNodeInt("PositionY");
            int positionZ = node.GetNodeInt("PositionZ");

            int width = node.GetNodeInt("Width");
            int depth = node.GetNodeInt("Depth"); 
            int height = node.GetNodeInt("Height");
            int hinged = node.GetNodeInt("Hinged");
            int opening = node.GetNodeInt("Opening");
            int orientation = node.GetNodeInt("Orientation");

            EDIGraphUnit unit = new EDIGraphUnit
            {
                Type = type,
                Code = code,
                PositionX = positionX,
                PositionY = positionY,
                PositionZ = positionZ,
                Width = width,
                Depth = depth,
                Height = height,
                Hinged = hinged,
                Opening = opening,
                Orientation = orientation
            };

            return unit;
        }
    }
}
