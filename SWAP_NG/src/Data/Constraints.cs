/*
 * Holds three planning limits (ditch capacity, alfalfa fraction, total acreage) and round-trips
 * them through a ConstraintData XML element.
 */
using IDS;

namespace SWAP_NG.Data
{
    public class Constraints
    {

        public double maxDitchCapacity = 300;
        public double maxFractionAlfalfa = 1.0;
        public double maxTotalAcreage = 1.7976931348623156e+306;

        /// <summary>
        /// The element names written here must match the names LoadState reads, or saved values
        /// will not load.
        /// </summary>
        public void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("ConstraintData");
            writer.SetElementVal("MaxDitchCapacity", maxDitchCapacity);
            writer.SetElementVal("MaxFractionAlfafla", maxFractionAlfalfa);
            writer.SetElementVal("MaxTotalAcreage", maxTotalAcreage);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns false and leaves every field unchanged when no ConstraintData child exists; on
        /// success it moves back to the parent so the caller's position is restored.
        /// </summary>
        public bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("ConstraintData"))
            {
                maxDitchCapacity = nav.GetElementValDouble("MaxDitchCapacity");
                maxFractionAlfalfa = nav.GetElementValDouble("MaxFractionAlfafla");
                maxTotalAcreage = nav.GetElementValDouble("MaxTotalAcreage");
                nav.MoveToParent();
                return true;
            }
            return false;
        }
    }
}
