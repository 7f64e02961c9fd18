/*
 * Wraps three enum values from ObsaTo.Types in small classes that check the value when the object
 * is built and give it a display string. Each constructor allows only a listed set of enum values
 * and throws for anything else, so an instance never holds an unlisted value. OutputSelect also
 * turns its output into the matching register bit mask. IOSource can carry an optional label. Its
 * equality and hash use only the source value, so sources with different labels still match in
 * lookups.
 */
using ObsaTo.Types;
using System;

namespace VelteNia
{
    public class InputSelect
    {
        /// <summary>
        /// Holds only cvInput0 or cvInput1, because the constructor throws for every other value.
        /// </summary>
        public CVInputSelect m_input_select;

        public InputSelect(CVInputSelect input_select)
        {
            switch (input_select)
            {
                case CVInputSelect.cvInput0:
                case CVInputSelect.cvInput1:
                    m_input_select = input_select;
                    break;
                default: throw new Exception(String.Format("Unsupported input select type {0}", input_select));
                
            }
        }
        public override string ToString()
        {
    	    // Formats the enum's underlying integer, not its name, so the text follows the enum's
    	    // numeric values.
    	    return String.Format("ld_{0}", (int)m_input_select);
        }
    }
 
    public class OutputSelect
    {

        public CVOutputSelect  m_output_select;
        /// <summary>
        /// Each allowed case in the constructor overwrites this start value, and the default case
        /// throws, so the start value is never kept.
        /// </summary>
        public CVOutputRegisterBits m_output_register_bit = CVOutputRegisterBits.cvOut0_Mask; 

        public OutputSelect(CVOutputSelect output_select)
        {
            // Maps each output to the mask with the same index, so OutputSelect(cvOut3) ends with
            // cvOut3_Mask.
            switch (output_select)
            {
                case CVOutputSelect.cvOut0:
                    {
                        m_output_register_bit = CVOutputRegisterBits.cvOut0_Mask;
                        break;
                    }
                case CVOutputSelect.cvOut1:
                    {
                        m_output_register_bit = CVOutputRegisterBits.cvOut1_Mask;
                        break;
                    }
                case CVOutputSelect.cvOut2:
                    {
                        m_output_register_bit = CVOutputRegisterBits.cvOut2_Mask;
                        break;
                    }
                case CVOutputSelect.cvOut3:
                    {
                        m_output_register_bit = CVOutputRegisterBits.cvOut3_Mask;
                        break;
                    }
                case CVOutputSelect.cvOut4:
                    {
                        m_output_register_bit = CVOutputRegisterBits.cvOut4_Mask;
                        break;
                    }
                default: throw new Exception(String.Format("Unsupported output select type {0}", output_select));
            }
            // Assigned only after the switch succeeds, so an unsupported output throws before this
            // field is set.
            m_output_select = output_select;
        }
        public override string ToString()
        {
            return String.Format("Out_{0}", (int)m_output_select);
        }
    }
 
    public class IOSource
    {

        public CVIOSources m_io_source = CVIOSources.cvCoincMode;
        /// <summary>
        /// An empty label makes ToString fall back to the fixed name for the source.
        /// </summary>
        public string m_text = "";

        public IOSource(CVIOSources io_source, string text)
        {
            switch (io_source)
            {
                case CVIOSources.cvCoincMode:
                case CVIOSources.cvInput0:
                case CVIOSources.cvInput1:
                case CVIOSources.cvSoftware:
                case CVIOSources.cvVMETriggers:
                case CVIOSources.cvMiscSignals:
                    {
                        m_io_source = io_source;
                        break;
                    }
                default:
                    {
                        throw new Exception(String.Format("Unsupported output source type {0}", io_source));
                    }
            }
            m_text = text;
        }

      
        /// <summary>
        /// Leaves m_text empty, so ToString returns the built-in name, such as "Input_1" for
        /// cvInput1.
        /// </summary>
        public IOSource(CVIOSources io_source)
        {
            switch (io_source)
            {
                case CVIOSources.cvCoincMode:
                case CVIOSources.cvInput0:
                case CVIOSources.cvInput1:
                case CVIOSources.cvSoftware:
                case CVIOSources.cvVMETriggers:
                case CVIOSources.cvMiscSignals:
                    {
                        m_io_source = io_source;
                        break;
                    }
                default:
                    {
                        throw new Exception(String.Format("Unsupported output source type {0}", io_source));
                    }
            }
        }
        public override string ToString()
        {
            // A label given to the constructor takes precedence over the source's built-in name.
            if (m_text.Length != 0)
            {
                return m_text;
            }
            switch (m_io_source)
            {
                case CVIOSources.cvCoincMode: return "Coincidence";
                case CVIOSources.cvInput0: return "Input_0";
                case CVIOSources.cvInput1: return "Input_1";
                case CVIOSources.cvSoftware: return "Software";
                case CVIOSources.cvMiscSignals: return "Misc.Signals";
                case CVIOSources.cvVMETriggers: return "VME Signals";
                default: throw new Exception(String.Format("Unsupported output source type {0}", m_io_source));
            }
        }
        public override bool Equals(Object obj)
        {

            // Requires the exact IOSource type, so an instance of a derived class never compares
            // equal.
            if (obj == null || obj.GetType() != typeof(IOSource))
            {
                return false;
            }
            else {
                // The label is ignored, so IOSource(cvInput0, "A") equals IOSource(cvInput0).
                return m_io_source == ((IOSource)obj).m_io_source;
            }
        }

        public override int GetHashCode()
        {
            // Hashes the same single field that Equals compares, so equal objects always produce
            // equal hash codes.
            return m_io_source.GetHashCode();
        }
    }

}
