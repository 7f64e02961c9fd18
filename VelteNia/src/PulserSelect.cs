/*
 * Wraps a CVPulserSelect value, allowing only the A and B selections and giving each a display
 * name. The constructor throws for any other value, so a freshly built instance always holds one
 * of the two cases that ToString maps.
 */
using System;
using ObsaTo;
using ObsaTo.Types;

namespace VelteNia
{
    public class PulserSelect
    {
        public CVPulserSelect m_pulser_select;

        public PulserSelect(CVPulserSelect pulser_select)
        {
            switch (pulser_select)
            {
                case CVPulserSelect.pulSelectA:
                case CVPulserSelect.pulSelectB:
                    m_pulser_select = pulser_select;
                    break;
                default:
                    { throw new Exception(String.Format("Unsupported pulser select type {0}", pulser_select)); }
            }
        }

        public override String ToString()
        {
            switch (m_pulser_select)
            {
                case CVPulserSelect.pulSelectA:
                    return "Pulser_A";
                case CVPulserSelect.pulSelectB:
                    return "Pulser_B";
                // Reached only if m_pulser_select was assigned directly, after construction, with
                // a value other than A or B.
                default:
                    { throw new Exception(String.Format("Unsupported pulser select type {0}", m_pulser_select)); }
            }
        }
    }
}
