/*
 * Wraps a CVTimeUnits value, allowing only four units and turning each into a display string such
 * as "1.6 us". Equality and hashing depend only on the wrapped unit, so two instances holding the
 * same unit compare equal and match as dictionary keys.
 */
using System;
using ObsaTo;
using ObsaTo.Types;

namespace VelteNia
{
    public class TimeUnits
    {
        public CVTimeUnits m_time_units;

        public TimeUnits(CVTimeUnits time_units)
        {
            switch (time_units)
            {
                case CVTimeUnits.cvUnit25ns:
                case CVTimeUnits.cvUnit1_6us:
                case CVTimeUnits.cvUnit410us:
                case CVTimeUnits.cvUnit104ms:
                    m_time_units = time_units;
                    break;
                default:
                    { throw new Exception(String.Format("Unsupported time units type {0}", time_units)); }
            }
        }

        public override String ToString()
        {
            switch (m_time_units)
            {
                case CVTimeUnits.cvUnit25ns:
                    return "25 ns";
                case CVTimeUnits.cvUnit1_6us:
                    return "1.6 us";
                case CVTimeUnits.cvUnit410us:
                    return "410 us";
                case CVTimeUnits.cvUnit104ms:
                    return "104 ms";
                // Reachable only when the public field was set directly to a unit outside the four
                // listed.
                default:
                    { throw new Exception(String.Format("Unsupported time units type {0}", m_time_units)); }
            }
        }

        public override bool Equals(object obj)
        {
            // Exact type comparison, so an instance of a derived class never equals a TimeUnits,
            // even with the same unit.
            if (obj == null || obj.GetType() != typeof(TimeUnits))
            {
                return false;
            }

            if (m_time_units == ((TimeUnits)obj).m_time_units)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Hashes the same field that Equals compares, so equal instances always get equal hash
            // codes.
            return m_time_units.GetHashCode();
        }
    }
}
